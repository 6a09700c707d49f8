/*
 * On gaze entry, fires the Animator's Play trigger, starts the GAF clip from frame 1 and turns off
 * the gaze trigger, so this happens once.
 */
using UnityEngine;

public class PitDemonGazeTrigger : MonoBehaviour, IGazeEnterTriggerHandler {

	public GAF.Core.GAFBakedMovieClip movieClip;

	void IGazeEnterTriggerHandler.HandleTrigger () {
		this.GetComponent<Animator> ().SetTrigger ("Play");
		movieClip.gotoAndPlay (1);
		GetComponent<GazeBasedTrigger> ().enabled = false;
	}
}
