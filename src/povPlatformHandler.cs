/*
 * On gaze, fires the animator's Play trigger and disables this handler component.
 */
using UnityEngine;

public class povPlatformHandler : MonoBehaviour, IGazeEnterTriggerHandler {

    public Animator anim;

    void IGazeEnterTriggerHandler.HandleTrigger()
    {
        anim.SetTrigger("Play");
        gameObject.GetComponent<povPlatformHandler>().enabled = false;
    }

}
