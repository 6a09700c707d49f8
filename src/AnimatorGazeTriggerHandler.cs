/*
 * When a sibling GazeBasedTrigger reports gaze entry, fires the Animator's "Play" trigger and
 * disables that GazeBasedTrigger so it stops checking gaze.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimatorGazeTriggerHandler : MonoBehaviour, IGazeEnterTriggerHandler {

    private Animator animator;

    void IGazeEnterTriggerHandler.HandleTrigger()
    {
        animator.SetTrigger("Play");
        gameObject.GetComponent<GazeBasedTrigger>().enabled = false;
    }

	// Use this for initialization
	void Start () {
        animator = gameObject.GetComponent<Animator>();
    }
	
}
