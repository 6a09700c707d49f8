using UnityEngine;

public class SingleObjectCameraTrigger : MonoBehaviour {

    // values on which to evaluate against
    public CameraAngleUpdater angle;

    //reference to the asthetics of this object
    public Renderer rend;

    //These are the logic controlers to decide if looking RIGHT-TO-LEFT (CW) or LEFT-TO-RIGHT (CCW)
    public float lhs;
    public float rhs;

    // Use this for initialization
    void Start ()
    {
        // check if we have assigned a ref
        if (rend == null) { Debug.LogError("No renderer attached to SingleObjectCameraTrigger"); }

    }

    private bool crossedLoopThresholdRL(float value)
    {
        return (angle.yaw < value && angle.prevYaw >= value);

    }
    private bool crossedLoopThresholdLR(float value)
    {

        return (angle.yaw > value && angle.prevYaw <= value);


    }

    private void activate() { rend.enabled = true; }

    private void deactivate() { rend.enabled = false; }

    // Update is called once per frame
    void Update () 
    {
        
	    if (angle.yaw - angle.prevYaw > 0)
	    {
	        if (crossedLoopThresholdLR(lhs))
	        {
                // we have gone from left to right
                activate();

	        }
	        else if (crossedLoopThresholdLR(rhs))
	        {
                deactivate();
	        }

	    }

	    if (angle.yaw - angle.prevYaw < 0)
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
