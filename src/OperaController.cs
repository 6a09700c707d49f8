/*
 * Keeps a baked GAF clip hidden on its first frame until the timeline raises _06_Opera on the
 * Animations track. It then activates the parent if needed, shows the clip, and starts playback
 * 0.1 s later through the MovementEffects Timing runner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using GAF.Core;

/// <summary>
/// Control the GAF when triggered.
/// </summary>
public class OperaController : MonoBehaviour, ITimelineEventHandler {
    public GameObject operaGameObject;
	private GAFBakedMovieClip operaGafMovieClip;

    // Use this for initialization
    void Awake () {
		operaGafMovieClip = operaGameObject.GetComponent<GAFBakedMovieClip>();
		operaGafMovieClip.gotoAndStop(1);
		operaGameObject.GetComponent<MeshRenderer>().enabled = false;
    }

	void ITimelineEventHandler.HandleEvent(EventTriggers trigger, EventTracks track) {
		if (track == EventTracks.Animations && trigger == EventTriggers._06_Opera) {
			// Activating the parent is needed because the renderer alone would not show under an
			// inactive parent.
			if (transform.parent.gameObject.activeInHierarchy == false) {
				transform.parent.gameObject.SetActive(true);
			}
			operaGameObject.GetComponent<MeshRenderer>().enabled = true;
			MovementEffects.Timing.RunCoroutine(DelayStart());
		}
	}

	IEnumerator<float> DelayStart() {
		yield return MovementEffects.Timing.WaitForSeconds(0.1f);
		operaGafMovieClip.play();
	}
}
