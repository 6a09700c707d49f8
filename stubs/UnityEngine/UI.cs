// Stand-in for UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events and UnityEngine.Audio
// (Unity's engine is not available here): UI components keep what is set on them; the event
// system hands each frame to its input module.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object { }
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }

	public class BaseEventData
	{
		readonly EventSystem eventSystem;
		public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }
		public GameObject selectedObject
		{
			get => eventSystem ? eventSystem.currentSelectedGameObject : null;
			set { if (eventSystem) eventSystem.currentSelectedGameObject = value; }
		}
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public GameObject pointerEnter { get; set; }
		public Vector2 position { get; set; }
	}

	public abstract class BaseInputModule : UIBehaviour
	{
		public abstract void Process();
		public virtual bool IsPointerOverGameObject(int pointerId) => false;
		protected EventSystem eventSystem => GetComponent<EventSystem>();
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject { get; set; }

		void OnEnable() => current = this;
		void OnDisable() { if (current == this) current = null; }
		BaseInputModule module => Array.Find(GetComponents<BaseInputModule>(), m => m.isActiveAndEnabled);
		void Update() => module?.Process();
		public bool IsPointerOverGameObject() => module != null && module.IsPointerOverGameObject(-1);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
	}

	public class Image : Graphic
	{
		float fill = 1f;
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Type type { get; set; }
		public Sprite sprite { get; set; }
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Button : UIBehaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		/// <summary>
		/// Nothing here fires onClick: listeners run only when a caller invokes the event, whereas
		/// Unity's Button invokes it on pointer click and submit.
		/// </summary>
		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
	}

	public class Slider : UIBehaviour
	{
		/// <summary>
		/// Any value is kept as given here; Unity clamps a Slider's value to its minimum and
		/// maximum, 0 to 1 by default.
		/// </summary>
		public float value { get; set; }
	}
}
