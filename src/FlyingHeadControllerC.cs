/*
 * On gaze entry, starts this object's spline move and turns off its gaze trigger, so the move
 * starts once.
 */
using UnityEngine;

public class FlyingHeadControllerC : MonoBehaviour, IGazeEnterTriggerHandler {

	void IGazeEnterTriggerHandler.HandleTrigger () {
		GetComponent<SWS.splineMove> ().StartMove ();
		GetComponent<GazeBasedTrigger> ().enabled = false;
	}
}
