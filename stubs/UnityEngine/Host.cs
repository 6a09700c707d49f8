// The engine's host for the stand-in (Unity's player is not available here): registers the
// scene builders, runs frames and ends the run when Application.Quit is called. Not a Unity API.
using System;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		public static bool quit;
		public static float quitTime;

		public static void RegisterScene(string name, Action build) => SceneManager.builders[name] = build;

		public static void Frame(float step = 1f / 60f) => Engine.Frame(step);

		// Runs frames until the condition holds, the application quits or the time runs out.
		public static void Run(float seconds, Func<bool> until = null, float step = 1f / 60f)
		{
			float end = Time.unscaledTime + seconds;
			while (!quit && Time.unscaledTime < end && !(until?.Invoke() ?? false)) Engine.Frame(step);
		}

		// Destroys every object and scene and sets the clock back, so that each test starts afresh.
		public static void Reset()
		{
			foreach (GameObject go in Engine.objects.ToArray()) Engine.DestroyNow(go);
			Engine.coroutines.Clear();
			Engine.pendingDestroy.Clear();
			SceneManager.operations.Clear();
			SceneManager.loaded.Clear();
			SceneManager.builders.Clear();
			SceneManager.active = new SceneData { name = "", loaded = true };
			Time.Reset();
			Input.Reset();
			quit = false;
			quitTime = 0f;
		}
	}
}
