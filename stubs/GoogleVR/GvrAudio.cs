// Stand-in for the Google VR SDK's spatial audio (the SDK is not available here): a soundfield
// plays, pauses and stops at its volume, and its time advances while it plays; the listener only
// marks the object that hears it.
using UnityEngine;

public class GvrAudioSoundfield : MonoBehaviour
{
	public float volume = 1f;
	public float time;
	public bool isPlaying { get; private set; }
	public bool isPaused { get; private set; }

	public void Play() { time = 0f; isPlaying = true; isPaused = false; }
	public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
	public void UnPause() { if (isPaused) { isPlaying = true; isPaused = false; } }
	public void Stop() { time = 0f; isPlaying = isPaused = false; }
	void Update() { if (isPlaying) time += Time.unscaledDeltaTime; }
}

public class CardboardAudioSoundfield : GvrAudioSoundfield { }

public class GvrAudioListener : MonoBehaviour { }
