/*
 * On gaze, plays the first GAF clip found under this object from frame 1, then disables this
 * object's GazeBasedTrigger component.
 */
using UnityEngine;
using GAF.Core;

public class SkeletonFallGazeTrigger : MonoBehaviour, IGazeEnterTriggerHandler {

    GAFBakedMovieClip skeletonsFallingMovieClilp;

    void IGazeEnterTriggerHandler.HandleTrigger()
    {
        skeletonsFallingMovieClilp.gotoAndPlay(1);
        gameObject.GetComponent<GazeBasedTrigger>().enabled = false;
    }


    void Awake()
    {
        skeletonsFallingMovieClilp = gameObject.GetComponentInChildren<GAFBakedMovieClip>();
    }




}
