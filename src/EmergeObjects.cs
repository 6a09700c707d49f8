/*
 * A serializable wrapper around an array of renderers; it has no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class EmergeObjects {
	public Renderer[] objects;
}
