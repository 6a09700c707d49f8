// Stand-in for UnityEngine.Object (Unity's engine is not available here): a destroyed object
// compares equal to null, Destroy takes effect at the end of the frame, Instantiate clones a
// GameObject with its children and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }
		internal Object MemberwiseCopy() => (Object)MemberwiseClone();

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool x = a, y = b;
			return x && y ? ReferenceEquals(a, b) : x == y;
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && !this;
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Gives the type's short name, such as "Cube (GameObject)"; Unity includes the namespace,
		/// as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static void Destroy(Object o)
		{
			if (o) Engine.pendingDestroy.Add(o);
		}
		public static void DestroyImmediate(Object o) => Engine.DestroyNow(o);
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			// Moves the root of any object, so a child takes its whole hierarchy along. Unity only
			// accepts a root object or a component on one, and otherwise warns and does nothing.
			if (go) go.transform.root.gameObject.ownScene = SceneManager.dontDestroyOnLoad;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object[] FindObjectsOfType(Type type)
		{
			if (type == typeof(GameObject)) return Engine.objects.Where(g => g.activeInHierarchy).ToArray();
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	// The engine's inner workings: objects, messages, coroutines and the frame.
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static List<Component> deferredAwake;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo FindMessage(Type type, string name)
		{
			if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && !m.IsGenericMethod);
			return messages[(type, name)] = found;
		}

		// Calls a message by name, as the engine does; an exception is logged and the frame goes on.
		internal static bool Send(Component c, string name, params object[] args)
		{
			MethodInfo m = c is MonoBehaviour ? FindMessage(c.GetType(), name) : null;
			if (m == null || m.GetParameters().Length != args.Length) return false;
			try
			{
				object result = m.Invoke(c, args);
				if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		internal static void AwakeAndEnable(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
		}

		internal static void Activate(Component c)
		{
			if (deferredAwake != null) deferredAwake.Add(c);
			else if (c.gameObject.activeInHierarchy) AwakeAndEnable(c);
		}

		// Sends OnEnable/OnDisable down a hierarchy whose activeInHierarchy has just changed.
		internal static void HierarchyChanged(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (active) { if (deferredAwake == null || !deferredAwake.Contains(c)) AwakeAndEnable(c); }
				else if (c.awoken && c is Behaviour b && b.enabled) Send(c, "OnDisable");
			}
			if (!active) StopCoroutines(go, null);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) HierarchyChanged(child.gameObject, active);
		}

		internal static void StopCoroutines(GameObject go, MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if (owner == null ? c.owner.gameObject == go : c.owner == owner) c.done = true;
		}

		/// <summary>
		/// A Transform is destroyed by destroying its whole GameObject; Unity refuses to destroy a
		/// Transform and logs an error instead.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy) HierarchyChanged(go, false);
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.transform.parent?.children.Remove(go.transform);
				objects.Remove(go);
				go.destroyed = true;
			}
			else if (o is Transform t) DestroyNow(t.gameObject);
			else if (o is Component c)
			{
				if (c.awoken && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.awoken) Send(c, "OnDestroy");
			if (c is MonoBehaviour mb) { StopCoroutines(null, mb); behaviours.Remove(mb); }
			c.destroyed = true;
		}

		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return CloneAsset(original);
			var map = new Dictionary<Object, Object>();
			var previous = deferredAwake;
			deferredAwake = new List<Component>();
			GameObject copy = CloneHierarchy(source, map);
			foreach (Component c in copy.GetComponentsInChildren<Component>(true)) Remap(c, map);
			copy.name = source.name + "(Clone)";
			var awaken = deferredAwake;
			deferredAwake = previous;
			foreach (Component c in awaken) Activate(c);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { layer = source.layer, tag = source.tag };
			copy._active = source._active;
			map[source] = copy;
			Transform s = source.transform, t = copy.transform;
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			map[s] = t;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				// Copies every field, private and non-serialized ones too, and shares lists and
				// other reference fields with the source. Unity copies only serialized fields and
				// gives the clone its own lists, with references inside them remapped. Remap here
				// only redirects plain Object fields and arrays.
				var clone = (Component)c.MemberwiseCopy();
				clone.Reset(copy);
				copy.components.Add(clone);
				if (clone is MonoBehaviour mb) behaviours.Add(mb);
				map[c] = clone;
				deferredAwake.Add(clone);
			}
			foreach (Transform child in s.children)
			{
				GameObject childCopy = CloneHierarchy(child.gameObject, map);
				childCopy.transform._parent = t;
				t.children.Add(childCopy.transform);
				objects.Remove(childCopy);
				objects.Add(childCopy);
			}
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
						f.SetValue(c, copy);
					}
				}
		}

		static Object CloneAsset(Object original)
		{
			// A shallow copy, so reference fields are shared: a cloned Material shares its
			// property table with the original. In Unity, the clone's properties are its own.
			Object copy = original.MemberwiseCopy();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		internal static void Frame(float step)
		{
			Time.Advance(step);
			SceneManager.ProcessLoads();
			foreach (AudioSource a in FindLive<AudioSource>()) a.Advance(Time.unscaledDeltaTime);
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b && !b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b && b.started && b.isActiveAndEnabled) Send(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.Ready) c.Step();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b && b.started && b.isActiveAndEnabled) Send(b, "LateUpdate");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.endOfFrame) { c.endOfFrame = false; c.Step(); }
			coroutines.RemoveAll(c => c.done);
			for (; pendingDestroy.Count > 0; pendingDestroy.RemoveAt(0)) DestroyNow(pendingDestroy[0]);
			Input.EndFrame();
		}

		static IEnumerable<T> FindLive<T>() where T : Component =>
			objects.ToArray().SelectMany(g => g.components.OfType<T>().ToArray());
	}
}
