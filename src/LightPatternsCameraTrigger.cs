/*
 * Cycles through light-pattern states as the camera yaw sweeps past thresholds. Crossing rhs while
 * yaw increases, or lhs while it decreases, applies the current state's renderer changes and
 * advances idx, wrapping at the end.
 */
using UnityEngine;

public class LightPatternsCameraTrigger : MonoBehaviour
{
	public CameraAngleUpdater angle;
	public float lhs;
	public float rhs;
	public LightPatternsState[] states;
	private int idx;
	
	bool crossedLoopThresholdRL (float value)
	{
		// True only on the frame yaw drops below value after being at or above it on the previous
		// frame.
		return angle.yaw < value && angle.prevYaw >= value;
	}
	
	bool crossedLoopThresholdLR (float value)
	{
		return angle.yaw > value && angle.prevYaw <= value;
	}
	
	void activate ()
	{
		for (int i = 0; i < states[idx].activate.Length; i++)
		{
			states[idx].activate[i].GetComponent<Renderer>().enabled = true;
		}
		for (int i = 0; i < states[idx].deactivate.Length; i++)
		{
			states[idx].deactivate[i].GetComponent<Renderer>().enabled = false;
		}
		// With 3 states, idx runs 0, 1, 2, 0.
		idx = (idx + 1) % states.Length;
	}
	
	void Update ()
	{
		// The direction of this frame's yaw change decides which threshold is tested.
		if (angle.yaw - angle.prevYaw > 0.0f)
		{
			
			if (crossedLoopThresholdLR (rhs))
			{
				activate ();
			}
		}
		else 
		{
			if (crossedLoopThresholdRL(lhs))
			{
				activate ();
			}
		}
			
	}
}
