using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MovementEffects;

public class FreddieController : MonoBehaviour, ITimelineBasicHandler {

	public GameObject act1Gaf;

	void ITimelineBasicHandler.HandleEvent() {
		if (gameObject.activeInHierarchy) {
			Timing.RunCoroutine (hideFreddie ());
		}
	}

	IEnumerator<float> hideFreddie() {
		yield return Timing.WaitForSeconds (8.0f);
		act1Gaf.SetActive (false);
	}
}
