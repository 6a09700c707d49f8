/*
 * A serializable wrapper around an array of game objects; it has no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class EmergeObjectsAct2 {
	public GameObject[] objects;
}
