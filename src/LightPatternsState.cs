/*
 * Serializable data with two object lists, one named activate and one named deactivate.
 */
using UnityEngine;

[System.Serializable]
public class LightPatternsState {
	public GameObject[] activate;
	public GameObject[] deactivate;
}
