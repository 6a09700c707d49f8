// Stand-in for Unity's Animator, AudioSource, ParticleSystem, Collider, CanvasGroup and Canvas
// (Unity's engine is not available here): each keeps what is asked of it; an AudioSource's time
// advances while it plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string name;
		public float normalizedTime;
		public bool IsName(string n) => name == n;
	}

	// Keeps its parameters (a trigger reads as a set bool), speed and the state played; no state machine.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		AnimatorStateInfo state;
		public float speed { get; set; } = 1f;

		public void SetTrigger(string name) => parameters[name] = true;
		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0f;
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) =>
			state = new AnimatorStateInfo { name = stateName, normalizedTime = normalizedTime };
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => state;
	}

	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public int channels { get; private set; }
		public float length => (float)samples / frequency;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
	}

	public class AudioSource : Behaviour
	{
		float _time;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public float time { get => _time; set => _time = Mathf.Clamp(value, 0f, clip ? clip.length : 0f); }

		public void Play() { isPlaying = clip; }
		public void Pause() => isPlaying = false;
		public void UnPause() { isPlaying = clip && _time < clip.length; }
		public void Stop() { isPlaying = false; _time = 0f; }

		internal void Advance(float step)
		{
			if (!isPlaying || !isActiveAndEnabled) return;
			_time += step;
			if (_time < clip.length) return;
			if (loop) _time %= clip.length;
			else Stop();
		}
	}

	public class ParticleSystem : Component
	{
		float rate = 10f;
		public float startLifetime { get; set; } = 5f;

		public EmissionModule emission => new EmissionModule(this);

		public struct MinMaxCurve
		{
			public float constant;
			public MinMaxCurve(float constant) { this.constant = constant; }
		}

		// Like Unity's, a view onto its system: setting it on a copy changes the system.
		public struct EmissionModule
		{
			readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem system) { this.system = system; }
			public MinMaxCurve rate { get => new MinMaxCurve(system.rate); set => system.rate = value.constant; }
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
	}

	public class Canvas : Behaviour { }
}
