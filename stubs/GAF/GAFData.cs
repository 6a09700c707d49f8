// Stand-in for the GAF plug-in's data and asset types (GAFInternal.Data, GAFInternal.Assets; the
// plug-in is not available here). The animation asset is a blank placeholder: a frame count, a
// frame rate and one quad, whose state is the identity in every frame that has none set in `states`.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GAFInternal.Data
{
	public class GAFObjectStateData
	{
		public uint id;
		public float a = 1f, b, c, d = 1f;
		public Vector2 localPosition;
		public Vector3[] vertices;
		public GAFObjectStateData(uint id) { this.id = id; }
	}

	public enum GAFWrapMode { Once, Loop }

	[Serializable]
	public class GAFClipSettings
	{
		public bool cacheStates = true;
		public float pixelsPerUnit = 100f;
		public float scale = 1f;
		public Vector2 pivotOffset;
		public GAFWrapMode wrapMode = GAFWrapMode.Loop;
	}
}

namespace GAFInternal.Assets
{
	using GAFInternal.Data;

	[Serializable]
	public class GAFAnimationAssetInternal
	{
		public int framesCount = 150;
		public float fps = 30f;
		public Vector3[] quad = { new Vector3(-0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f), new Vector3(0.5f, -0.5f, 0f) };

		public const uint quadId = 1;
		public Dictionary<int, GAFObjectStateData> states = new Dictionary<int, GAFObjectStateData>();
		public List<GAFObjectStateData> getStates(int frame) =>
			new List<GAFObjectStateData> { states.TryGetValue(frame, out GAFObjectStateData s) ? s : new GAFObjectStateData(quadId) };
	}

	[Serializable]
	public class GAFTexturesResourceInternal { }

	// Set by the project: how texture resources are created from a method name.
	public static class GAFCustomResourceDelegate
	{
		public static Func<object, string, Func<string, GAFTexturesResourceInternal>> DelegateCreator;
		public static Func<string, string, Func<string, GAFTexturesResourceInternal>> StaticDelegateCreator;
	}
}
