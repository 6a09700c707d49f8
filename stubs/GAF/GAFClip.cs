// Stand-in for the GAF plug-in's movie clip and animator cores (GAFInternal.Core; the plug-in is
// not available here): a clip plays the asset's frames (1-based) at its frame rate in scaled time,
// looping or once, and at each frame hands each object state of that frame to the project's
// setState, then draws the objects.
using System.Collections.Generic;
using UnityEngine;
using GAFInternal.Assets;
using GAFInternal.Data;
using GAFInternal.Objects;

namespace GAFInternal.Core
{
	public abstract class GAFBaseClip<TManager> : MonoBehaviour where TManager : GAFObjectsManagerInternal
	{
		public GAFAnimationAssetInternal asset;
		public GAFClipSettings settings = new GAFClipSettings();
		int frame = 1;
		bool playing;
		float elapsed;
		TManager manager;

		public int currentFrameNumber => frame;
		public int getFramesCount() => asset.framesCount;
		public float duration() => asset.framesCount / asset.fps;
		public bool isPlaying() => playing;
		public void play() => playing = true;
		public void stop() => playing = false;
		public void gotoAndPlay(int frameNumber) { goTo(frameNumber); playing = true; }
		public void gotoAndStop(int frameNumber) { goTo(frameNumber); playing = false; }

		protected abstract void setState(ref GAFObjectStateData _State, Dictionary<uint, IGAFObject> _Objects);

		public virtual void reload()
		{
			asset ??= new GAFAnimationAssetInternal();
			manager = GetComponent<TManager>();
			if (!manager) manager = gameObject.AddComponent<TManager>();
			manager.load(asset);
			goTo(1);
		}

		void Awake() => reload();

		void Update()
		{
			if (!playing) return;
			elapsed += Time.deltaTime;
			for (float step = 1f / asset.fps; playing && elapsed >= step; elapsed -= step)
			{
				if (frame < asset.framesCount) frame++;
				else if (settings.wrapMode == GAFWrapMode.Loop) frame = 1;
				else { playing = false; break; }
				apply();
			}
		}

		void goTo(int frameNumber)
		{
			frame = System.Math.Clamp(frameNumber, 1, asset.framesCount);
			elapsed = 0f;
			apply();
		}

		void apply()
		{
			foreach (GAFObjectStateData s in asset.getStates(frame))
			{
				GAFObjectStateData state = s;
				setState(ref state, manager.objects);
				manager.objects[state.id].state = state;
			}
			manager.render();
		}
	}

	public abstract class GAFMovieClipInternal<TManager> : GAFBaseClip<TManager> where TManager : GAFObjectsManagerInternal { }

	public abstract class GAFAnimatorInternal<TManager> : GAFBaseClip<TManager> where TManager : GAFObjectsManagerInternal { }
}
