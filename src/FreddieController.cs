/*
 * On a timeline event, if this object is active in the hierarchy, waits eight seconds on the MEC
 * timing loop and then hides act1Gaf.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MovementEffects;

public class FreddieController : MonoBehaviour, ITimelineBasicHandler {

	public GameObject act1Gaf;

	void ITimelineBasicHandler.HandleEvent() {
		if (gameObject.activeInHierarchy) {
			MovementEffects.Timing.RunCoroutine (hideFreddie ());
		}
	}

	IEnumerator<float> hideFreddie() {
		yield return MovementEffects.Timing.WaitForSeconds (8.0f);
		act1Gaf.SetActive (false);
	}
}
