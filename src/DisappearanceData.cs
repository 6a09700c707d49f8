/*
 * Serializable data holding game objects and IDisactivatableObject implementers; it has no
 * behaviour.
 */
using UnityEngine;

[System.Serializable]
public class DisappearanceData {
	public GameObject[] objects;
	public IDisactivatableObject[] calls;
}
