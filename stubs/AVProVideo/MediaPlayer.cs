// Stand-in for the AVPro Video plug-in (RenderHeads.Media.AVProVideo; the plug-in is not available
// here): a media player holds an open video that plays, pauses and seeks (in milliseconds) through
// its Control, and advances in real time while playing; CloseVideo closes it. ApplyToMesh only
// marks the object that shows the video.
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
	public class MediaControl
	{
		public bool isOpen = true;
		bool playing, paused;
		float timeMs;

		public bool CanPlay() => isOpen;
		public void Play() { if (isOpen) { playing = true; paused = false; } }
		public void Pause() { if (playing) { playing = false; paused = true; } }
		public bool IsPlaying() => playing;
		public bool IsPaused() => paused;
		public void Seek(float ms) { if (isOpen) timeMs = ms; }
		public float GetCurrentTimeMs() => timeMs;
		internal void Close() { isOpen = playing = paused = false; timeMs = 0f; }
		internal void Advance(float seconds) { if (playing) timeMs += seconds * 1000f; }
	}

	public class MediaPlayer : MonoBehaviour
	{
		public MediaControl Control { get; } = new MediaControl();
		public int closeCount;

		public void CloseVideo() { Control.Close(); closeCount++; }
		void Update() => Control.Advance(Time.unscaledDeltaTime);
	}

	public class ApplyToMesh : MonoBehaviour { }
}
