/*
 * Publishes this frame's and last frame's head yaw, unwrapped so their difference is the small
 * step turned. For example, going from 359 to 1 degree gives a difference over 180, so prevYaw
 * becomes -1 and the step is +2 instead of -358.
 */
using UnityEngine;

public class CameraAngleUpdater : MonoBehaviour {

	public Transform cameraHead;
	public float yaw = 0;
	public float prevYaw = 0;
	private float actualYaw = 0;
	private float actualPrevYaw = 0;

	// Use this for initialization
	void Start () {
		// Setting both values equal means the first frame shows no movement.
		yaw = prevYaw = cameraHead.eulerAngles.y;
	}
	
	// Update is called once per frame
	void Update () {
		actualPrevYaw = actualYaw;
		actualYaw = cameraHead.eulerAngles.y;

		yaw = actualYaw;
		prevYaw = actualPrevYaw;
        
        var diff = prevYaw - yaw;

        if (diff > 180){
            prevYaw -= 360f;
        } else if (diff < -180) {
            // Turning the other way, from 1 to 359 degrees, yaw becomes -1 and the step is -2.
            yaw -= 360f;
        }


	}
}
