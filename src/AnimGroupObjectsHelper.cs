/*
 * A serializable group of game objects, with a boolean flag called okayForShot.
 */
using UnityEngine;

[System.Serializable]
public class AnimGroupObjectsHelper {
	public GameObject[] groupObjects;
	public bool okayForShot;
}
