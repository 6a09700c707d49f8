// Stand-in for UnityEngine.SceneManagement (Unity's engine is not available here): a scene is
// built by the builder that the host registered under its name (Host.RegisterScene), else empty.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
	internal sealed class SceneData
	{
		internal string name;
		internal bool loaded;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal SceneManagement.LoadSceneMode mode;
		public bool allowSceneActivation = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal readonly SceneData data;
		internal Scene(SceneData data) { this.data = data; }
		public string name => data?.name;
		public bool isLoaded => data != null && data.loaded;
		public GameObject[] GetRootGameObjects()
		{
			SceneData d = data;
			return Engine.objects.Where(g => g.transform.parent == null && g.ownScene == d).ToArray();
		}
	}

	public static class SceneManager
	{
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly List<SceneData> loaded = new List<SceneData>();
		internal static readonly SceneData dontDestroyOnLoad = new SceneData { name = "DontDestroyOnLoad", loaded = true };
		internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
		internal static SceneData active = new SceneData { name = "", loaded = true }, building;
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static int sceneCount => loaded.Count;
		public static Scene GetActiveScene() => new Scene(active);
		public static Scene GetSceneByName(string name) => new Scene(loaded.FirstOrDefault(s => s.name == name));
		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.isLoaded) return false;
			active = scene.data;
			return true;
		}

		public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) =>
			operations.Add(new AsyncOperation { scene = name, mode = mode, progress = 0.9f });

		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single)
		{
			var op = new AsyncOperation { scene = name, mode = mode };
			operations.Add(op);
			return op;
		}

		[Obsolete("Use SceneManager.UnloadSceneAsync.")]
		public static bool UnloadScene(string name)
		{
			SceneData scene = loaded.FirstOrDefault(s => s.name == name);
			if (scene == null) return false;
			foreach (GameObject root in new Scene(scene).GetRootGameObjects()) Engine.DestroyNow(root);
			scene.loaded = false;
			loaded.Remove(scene);
			// Unlike Unity, which refuses to unload the last loaded scene, this stub unloads it
			// too and the active scene then becomes null.
			if (active == scene) active = loaded.FirstOrDefault();
			return true;
		}

		// At the start of each frame: an operation reaches 0.9, then loads once activation is allowed.
		internal static void ProcessLoads()
		{
			foreach (AsyncOperation op in operations.ToArray())
			{
				if (op.progress < 0.9f) op.progress = 0.9f;
				else if (op.allowSceneActivation)
				{
					operations.Remove(op);
					Load(op.scene, op.mode);
					op.progress = 1f;
					op.isDone = true;
				}
			}
		}

		static void Load(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in Engine.objects.ToArray())
					if (go.transform.parent == null && go.ownScene != dontDestroyOnLoad) Engine.DestroyNow(go);
				foreach (SceneData s in loaded) s.loaded = false;
				loaded.Clear();
			}
			var scene = new SceneData { name = name, loaded = true };
			loaded.Add(scene);
			if (mode == LoadSceneMode.Single || !loaded.Contains(active)) active = scene;
			var awaken = Engine.deferredAwake = new List<Component>();
			building = scene;
			// A name with no registered builder still loads here as an empty scene, where Unity
			// logs an error and loads nothing for a scene not in the build.
			try { if (builders.TryGetValue(name, out Action build)) build(); }
			finally { building = null; Engine.deferredAwake = null; }
			foreach (Component c in awaken) Engine.Activate(c);
			sceneLoaded?.Invoke(new Scene(scene), mode);
		}
	}
}
