/*
 * On gaze, starts the skybox Animator and fires this object's Gaze trigger. It then disables the
 * GazeBasedTrigger on this object.
 */
using UnityEngine;

public class CrownGazeTriggerHandler : MonoBehaviour, IGazeEnterTriggerHandler
{
    private Animator anim;
    public Animator skyboxAnim;

    void IGazeEnterTriggerHandler.HandleTrigger()
    {
        skyboxAnim.enabled = true;
        anim.SetTrigger("Gaze");
        gameObject.GetComponent<GazeBasedTrigger>().enabled = false;
    }

    // Use this for initialization
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
    }
}
