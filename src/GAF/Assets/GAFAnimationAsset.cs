/*
 * Serializable public wrappers over the internal GAF animation-asset and texture-resource types;
 * they add no members.
 */
using System;

using UnityEngine;
using GAFInternal.Data;
using GAFInternal.Objects;
using GAFInternal.Assets;

namespace GAF.Assets
{
	[Serializable]
	public class GAFAnimationAsset : GAFAnimationAssetInternal
	{
	}

	[Serializable]
	public class GAFTexturesResource : GAFTexturesResourceInternal
	{
	}
}
