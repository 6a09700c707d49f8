/*
 * Waits until the timing audio reaches triggerTime (191 seconds by default). It then starts the
 * flying head's spline, shows its mesh, plays its GAF clip from frame 1 and switches itself off.
 * The triggered flag keeps it from firing again if it is enabled a second time.
 */
using UnityEngine;

public class FlyingHeadBStartMove : MonoBehaviour {

	public SWS.splineMove flyingHeadBSplineParent;
	private bool triggered = false;
	public float triggerTime = 191f;

	// Update is called once per frame
	void Update () {
		if (triggered) {
			return;
		}

		if (AudioController.instance.timingAudioSource.time >= triggerTime) {
			flyingHeadBSplineParent.StartMove ();
			flyingHeadBSplineParent.GetComponentInChildren<MeshRenderer> ().enabled = true;
			flyingHeadBSplineParent.GetComponentInChildren<GAF.Core.GAFBakedMovieClip> ().gotoAndPlay(1);
			enabled = false;
			triggered = true;
		}
	}
}
