/*
 * Plays a one-shot GAF clip the first time it is due as the camera yaw enters the window between
 * lhs and rhs. It counts every entry and plays the shot on entry number timesSeenBeforeShot + 1.
 * It then hides the shot, deactivates objectShot and disables itself, either when the clip reaches
 * frame 99 or, if deactivateWhenTimesSeenIncreases is set, on a later entry. Leaving the window is
 * ignored.
 */
using UnityEngine;

public class GAFSingleShotCameraTrigger : MonoBehaviour
{

    public CameraAngleUpdater angle;
    public float lhs;
    public float rhs;
    public GameObject objectShot;
    private AnimLoopActivator shot;
    public int timesSeenBeforeShot;
    private int currentObject;
    public bool deactivateWhenTimesSeenIncreases;
    public bool usingPreciseDeactivate = true;

    bool crossedLoopThresholdRL(float value)
    {
        // Strict comparisons here, unlike the loop triggers, mean a yaw resting exactly on the
        // bound does not count as a crossing.
        return angle.yaw < value && angle.prevYaw > value;
    }

    bool crossedLoopThresholdLR(float value)
    {
        return angle.yaw > value && angle.prevYaw < value;
    }

    void activate()
    {
        if (currentObject == timesSeenBeforeShot)
        {
            shot.clip.gotoAndPlay(0);
            shot.rend.enabled = true;
        }
        else if (currentObject > timesSeenBeforeShot)
        {
            if (deactivateWhenTimesSeenIncreases)
            {
                // Hides the shot and disables this component on the next entry after the shot.
                deactivate();
            }
        }
        currentObject++;
    }

    void deactivate()
    {
        shot.clip.stop();
        shot.rend.enabled = false;
        objectShot.SetActive(false);
        this.enabled = false;
    }

    void Start()
    {
        shot = new AnimLoopActivator();
        shot.rend = objectShot.GetComponent<Renderer>();
        shot.clip = objectShot.GetComponent<GAF.Core.GAFBakedMovieClip>();
    }

    void Update()
    {
        if (shot.rend.enabled)
        {
            // Ends the shot once it reaches frame 99 or 100, when usingPreciseDeactivate is set. A
            // range is used so that a frame skipped between updates is still caught.
            if (shot.clip.currentFrameNumber >= 99 && shot.clip.currentFrameNumber < 101 && usingPreciseDeactivate)
            {
                deactivate();
            }
        }

        // A zero yaw change goes to the leftward branch here.
        if (angle.yaw - angle.prevYaw > 0)
        {
            if (crossedLoopThresholdLR(lhs))
            {
                activate();
            }
        }
        else
        {
            if (crossedLoopThresholdRL(rhs))
            {
                activate();
            }
        }
    }
}
