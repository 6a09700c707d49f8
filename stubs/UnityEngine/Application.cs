// Stand-in for UnityEngine.Time, Application, Screen, Input, Debug and Resources (Unity's engine
// is not available here). The devices are fed by the host or a test through settable members.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float step)
		{
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			unscaledTime += step;
			time += deltaTime;
			frameCount++;
		}
		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>
		/// In this stub the path can be set and lies under the system temp folder; Unity's is
		/// read-only and chosen per platform.
		/// </summary>
		public static string persistentDataPath { get; set; } =
			Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "persistentData")).FullName;

		public static void Quit()
		{
			if (Host.quit) return;
			Host.quit = true;
			Host.quitTime = Time.unscaledTime;
			foreach (MonoBehaviour b in Engine.behaviours.ToArray()) Engine.Send(b, "OnApplicationQuit");
		}
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		public static Resolution currentResolution => new Resolution { width = width, height = height };
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// Touches and button presses last one frame; axes stay as set.
	public static class Input
	{
		public static Touch[] touches { get; set; } = new Touch[0];
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> buttonsDown = new HashSet<string>();
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
		/// <summary>
		/// In this stub this gives only -1, 0 or 1; Unity's gives the unsmoothed axis value, which
		/// for a joystick can lie in between.
		/// </summary>
		public static float GetAxisRaw(string name) => Math.Sign(GetAxis(name));
		public static bool GetButtonDown(string name) => buttonsDown.Contains(name);
		internal static void EndFrame()
		{
			touches = new Touch[0];
			buttonsDown.Clear();
		}
		internal static void Reset()
		{
			EndFrame();
			axes.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogException(Exception e) => Console.Error.WriteLine(e);
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; }
		public string text => System.Text.Encoding.UTF8.GetString(bytes);
		public TextAsset(byte[] bytes) { this.bytes = bytes; }
	}

	// Reads Resources/<name>.bytes from the program's folder.
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".bytes");
			return File.Exists(file) ? new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) } : null;
		}
	}

	public struct LayerMask
	{
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
		/// <summary>
		/// In this stub only the built-in layer names are known, so a project-defined layer gives
		/// -1; Unity also knows the project's own layers.
		/// </summary>
		public static int NameToLayer(string layerName) => Array.IndexOf(builtIn, layerName);
	}

	// Editor-only drawing: nothing is drawn in a player.
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
	}
}
