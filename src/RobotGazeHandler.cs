/*
 * On gaze, fires the robot Animator's Play trigger, shows the pelvis object and enables the
 * Animator. The Animator is cached in Awake, which must run before any gaze.
 */
using UnityEngine;

public class RobotGazeHandler : MonoBehaviour, IGazeEnterTriggerHandler {

    public GameObject robot;

    private Animator robotAnimator;
    public GameObject robotPelvis;

    void IGazeEnterTriggerHandler.HandleTrigger()
    {
        robotAnimator.SetTrigger("Play");
        robotPelvis.gameObject.SetActive(true);
        robotAnimator.enabled = true;
    }

    void Awake()
    {
        robotAnimator = robot.gameObject.GetComponent<Animator>();
    }

}
