/*
 * Applies one batch of scene changes when Activate runs, in a fixed order: deactivate, activate,
 * set each animator's "Play" bool, then disable the Renderer of each object to destroy, leaving
 * those GameObjects in place.
 */
using UnityEngine;

/// <summary>
/// Holds objects that should be enabled/disabled/hidden/destroyed.
/// </summary>
public class ActivationManager : MonoBehaviour {
	public GameObject[] objectsToDeactivate;
	public GameObject[] objectsToActivate;
	public Animator[] animatorsToPlay;
	public GameObject[] objectsToDestroy;

	public delegate void OnTransition();

	public void Activate(){
		for (int i = 0; i < objectsToDeactivate.Length; i++) {
			objectsToDeactivate [i].SetActive (false);
		}
		for (int i = 0; i < objectsToActivate.Length; i++) {
			objectsToActivate [i].SetActive (true);
		}
		for (int i = 0; i < animatorsToPlay.Length; i++) {
			animatorsToPlay [i].SetBool ("Play", true);
		}
		// Each entry here needs a Renderer, or GetComponent returns null and the assignment
		// throws.
		for (int i = 0; i < objectsToDestroy.Length; i++) {
			objectsToDestroy [i].GetComponent<Renderer> ().enabled = false;
		}
	}
}
