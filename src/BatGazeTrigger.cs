/*
 * Starts two flights of bats along splines on the first two gaze entries. The first entry launches
 * three bats, 0.5 and then 0.7 seconds apart. The second launches five larger bats 0.5 seconds
 * apart, showing each one's renderer and its entry in batmanRend, and turns off the gaze trigger
 * so no further entries arrive. The sequences run as MovementEffects coroutines, so HandleTrigger
 * returns at once while the launches play out over time.
 */
using UnityEngine;
using System.Collections.Generic;

public class BatGazeTrigger : MonoBehaviour, IGazeEnterTriggerHandler {

	public SWS.splineMove bat1;
	public SWS.splineMove bat2;
	public SWS.splineMove bat3;
	public SWS.splineMove batman1;
	public SWS.splineMove batman2;
	public SWS.splineMove batman3;
	public SWS.splineMove batman4;
	public SWS.splineMove batman5;
	public Renderer[] batmanRend;

	/// <summary>
	/// Counts gaze entries. Only the values 1 and 2 cause anything.
	/// </summary>
	private int counter;

	void IGazeEnterTriggerHandler.HandleTrigger () {

		counter++;

		if (counter == 1) {
			MovementEffects.Timing.RunCoroutine (StartBatMove ());
		} else if (counter == 2) {
			MovementEffects.Timing.RunCoroutine (StartBatman ());
			GetComponent<GazeBasedTrigger> ().enabled = false;
		}
	}

	IEnumerator<float> StartBatMove() {
		bat1.StartMove ();
		// Each bat's child Animator gets the Flying flag as it starts moving along its spline.
		bat1.GetComponentInChildren<Animator> ().SetBool ("Flying", true);
		yield return MovementEffects.Timing.WaitForSeconds (0.5f);
		bat2.StartMove ();
		bat2.GetComponentInChildren<Animator> ().SetBool ("Flying", true);
		yield return MovementEffects.Timing.WaitForSeconds (0.7f);
		bat3.StartMove ();
		bat3.GetComponentInChildren<Animator> ().SetBool ("Flying", true);
	}

	IEnumerator<float> StartBatman() {
		// These bats start hidden, so each renderer is switched on as its flight starts.
		// batmanRend needs at least five entries.
		batman1.GetComponentInChildren<Renderer> ().enabled = true;
		batman1.StartMove ();
		batman1.GetComponentInChildren<Animator> ().SetBool ("Flying", true);
		batmanRend [0].enabled = true;
		yield return MovementEffects.Timing.WaitForSeconds (0.5f);
		batman2.GetComponentInChildren<Renderer> ().enabled = true;
		batman2.StartMove ();
		batman2.GetComponentInChildren<Animator> ().SetBool ("Flying", true);
		batmanRend [1].enabled = true;
		yield return MovementEffects.Timing.WaitForSeconds (0.5f);
		batman3.GetComponentInChildren<Renderer> ().enabled = true;
		batman3.StartMove ();
		batman3.GetComponentInChildren<Animator> ().SetBool ("Flying", true);
		batmanRend [2].enabled = true;
		yield return MovementEffects.Timing.WaitForSeconds (0.5f);
		batman4.GetComponentInChildren<Renderer> ().enabled = true;
		batman4.StartMove ();
		batman4.GetComponentInChildren<Animator> ().SetBool ("Flying", true);
		batmanRend [3].enabled = true;
		yield return MovementEffects.Timing.WaitForSeconds (0.5f);
		batman5.GetComponentInChildren<Renderer> ().enabled = true;
		batman5.StartMove ();
		batman5.GetComponentInChildren<Animator> ().SetBool ("Flying", true);
		batmanRend [4].enabled = true;
	}
}
