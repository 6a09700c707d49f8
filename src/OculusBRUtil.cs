/*
 * Registers Oculus pose recentering with the Director and gives it the player's camera transform.
 */
using UnityEngine;

public class OculusBRUtil : MonoBehaviour {
	public Transform vRRotationObject;

	// Use this for initialization
	void Start () {
		Director.instance.recenterCameras += OVRManager.display.RecenterPose;
		Director.instance.SetPlayerCamera(vRRotationObject);
	}
}
