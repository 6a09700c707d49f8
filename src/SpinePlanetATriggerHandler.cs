using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Triggers the event for the pop up of the planet model in space game 3.
/// </summary>
public class SpinePlanetATriggerHandler : MonoBehaviour, IGazeEnterTriggerHandler, IGazeExitTriggerHandler {
	Vector3 position;
	bool poppingIn;
	bool poppingOut;
	float duration = 1;

	/// <summary>
	/// Up on gaze enter, call pop out.
	/// </summary>
	void IGazeEnterTriggerHandler.HandleTrigger() {
		StartCoroutine (PopOut ());
	}

	void IGazeExitTriggerHandler.HandleTrigger() {
	}

	void Start(){
		position = this.gameObject.transform.localPosition;
	}

	/// <summary>
	/// Toggle the planet model and animate.
	/// </summary>
	IEnumerator PopOut(){
		if (poppingOut)
			yield break;

		poppingOut = true;
		while (poppingIn) {
			yield return new WaitForEndOfFrame ();
		}
		float t = 0;
		for (float timer = 0; timer < duration; timer += Time.deltaTime) {
			t = timer / duration;
			position.y = Mathf.Lerp (0f, 7.9f, t);
			this.gameObject.transform.localPosition = position;
			yield return new WaitForEndOfFrame ();
		}
	}
}
