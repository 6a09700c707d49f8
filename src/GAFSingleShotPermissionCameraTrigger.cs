/*
 * Plays a one-shot GAF clip when the yaw enters the window between lhs and rhs, once at least
 * timesSeenBeforeShot entries have passed. It plays only if the AnimationSuperGroupCameraTrigger
 * on the same GameObject reports that its current group allows it. After the shot has been seen,
 * the next exit from the window hides it, deactivates objectShot and disables this component.
 * Exits before the shot has played do nothing.
 */
using UnityEngine;

public class GAFSingleShotPermissionCameraTrigger : MonoBehaviour
{
    public CameraAngleUpdater angle;
    public float lhs;
    public float rhs;
    public GameObject objectShot;
    private AnimLoopActivator shot;
    public int timesSeenBeforeShot;
    private int currentObject;
    private AnimationSuperGroupCameraTrigger guardian;
    private bool hasBeenSeen = false;

    private bool crossedLoopThresholdRL(float value)
    {
        return angle.yaw < value && angle.prevYaw > value;
    }

    private bool crossedLoopThresholdLR(float value)
    {
        return angle.yaw > value && angle.prevYaw < value;
    }

    private void activate()
    {
        // Uses >= rather than ==, so an entry refused by the guardian is tried again on each later
        // entry.
        if (currentObject >= timesSeenBeforeShot)
        {
            if (guardian.OkayToComeOut())
            {
                shot.clip.gotoAndPlay(0);
                shot.rend.enabled = true;
                hasBeenSeen = true;
            }
        }
        currentObject++;
    }

    private void deactivate()
    {
        if (hasBeenSeen)
        {
            shot.rend.enabled = false;
            shot.clip.stop();
            objectShot.SetActive(false);
            this.enabled = false;
        }
    }

    private void Start()
    {
        // Requires an AnimationSuperGroupCameraTrigger on this same GameObject. The two components
        // share the camera window and entry timing.
        guardian = this.GetComponent<AnimationSuperGroupCameraTrigger>();
        shot = new AnimLoopActivator();
        shot.rend = objectShot.GetComponent<Renderer>();
        shot.clip = objectShot.GetComponent<GAF.Core.GAFBakedMovieClip>();
    }

    private void Update()
    {
        if (angle.yaw - angle.prevYaw > 0)
        {
            if (crossedLoopThresholdLR(lhs))
            {
                activate();
            }
            else if (crossedLoopThresholdLR(rhs))
            {
                deactivate();
            }
        }
        else
        {
            if (crossedLoopThresholdRL(rhs))
            {
                activate();
            }
            else if (crossedLoopThresholdRL(lhs))
            {
                deactivate();
            }
        }
    }
}
