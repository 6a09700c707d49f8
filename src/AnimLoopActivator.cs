/*
 * A serializable value that pairs a renderer with a GAF baked movie clip.
 */
using UnityEngine;

[System.Serializable]
public struct AnimLoopActivator {
	public Renderer rend;
	public GAF.Core.GAFBakedMovieClip clip;
}
