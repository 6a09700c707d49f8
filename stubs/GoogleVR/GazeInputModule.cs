// Stand-in for the Google VR SDK's gaze input module (the SDK is not available here): the host or
// a test sets the object the gaze points at; each frame, while enabled, the module sends pointer
// enter/exit and IGvrGazeResponder enter/exit when it changes, and select and gaze trigger to it
// when the Cardboard trigger is pulled.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public interface IGvrGazeResponder
{
	void OnGazeEnter();
	void OnGazeExit();
	void OnGazeTrigger();
}

public class GazeInputModule : BaseInputModule
{
	public GameObject gazeObject;
	public GameObject currentObject { get; private set; }

	public override void Process()
	{
		if (!isActiveAndEnabled) return;
		if (gazeObject != currentObject)
		{
			Exit();
			currentObject = gazeObject;
			var data = new PointerEventData(EventSystem.current) { pointerEnter = currentObject };
			Send<IPointerEnterHandler>(h => h.OnPointerEnter(data));
			Send<IGvrGazeResponder>(h => h.OnGazeEnter());
		}
		GvrViewer viewer = GvrViewer.Live;
		if (currentObject && viewer && viewer.Triggered)
		{
			if (EventSystem.current) EventSystem.current.currentSelectedGameObject = currentObject;
			Send<ISelectHandler>(h => h.OnSelect(new BaseEventData(EventSystem.current)));
			Send<IGvrGazeResponder>(h => h.OnGazeTrigger());
		}
	}

	public override bool IsPointerOverGameObject(int pointerId) => currentObject;

	void OnDisable() => Exit();

	void Exit()
	{
		var data = new PointerEventData(EventSystem.current);
		Send<IPointerExitHandler>(h => h.OnPointerExit(data));
		Send<IGvrGazeResponder>(h => h.OnGazeExit());
		currentObject = null;
	}

	void Send<T>(Action<T> call)
	{
		if (!currentObject) return;
		foreach (T h in currentObject.GetComponents<T>())
			if (!(h is Behaviour b) || b.isActiveAndEnabled) call(h);
	}
}
