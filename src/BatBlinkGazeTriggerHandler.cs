/*
 * On gaze entry it makes the renderer visible, replays the GAF clip from frame 1 and disables its
 * own GazeBasedTrigger so later gazes do not replay it.
 */
using UnityEngine;

[RequireComponent(typeof(GAF.Core.GAFBakedMovieClip))]
public class BatBlinkGazeTriggerHandler : MonoBehaviour, IGazeEnterTriggerHandler {
    Renderer rndr;
    GAF.Core.GAFBakedMovieClip movieClip;
    GazeBasedTrigger gbt;
    GhoulGAFDeactivator deactivator;

    // Use this for initialization
    void Start() {
        rndr = gameObject.GetComponent<Renderer>();
        movieClip = gameObject.GetComponent<GAF.Core.GAFBakedMovieClip>();
        gbt = gameObject.GetComponent<GazeBasedTrigger>();
        deactivator = GetComponent<GhoulGAFDeactivator>();
	}

    void IGazeEnterTriggerHandler.HandleTrigger()
    {
        rndr.enabled = true;
        movieClip.gotoAndPlay(1);
        gbt.enabled = false;

        // The GhoulGAFDeactivator is optional, and it is skipped when the object has none.
        if(deactivator != null) {
            deactivator.Trigger();
        }
    }
}
