/*
 * Serializable data holding game objects, an accent flag and IActivatableStageObject implementers.
 */
using UnityEngine;

[System.Serializable]
public class EmergeData {
	public GameObject[] objects;
	public bool accent;
	public IActivatableStageObject[] calls;
}
