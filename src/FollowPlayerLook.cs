/*
 * Each frame copies only the main camera's yaw onto this object and keeps its own pitch and roll;
 * it does nothing until a Director with a main camera exists.
 */
using UnityEngine;

public class FollowPlayerLook : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        UpdateRotation();
    }

    private void UpdateRotation() {
        if (Director.instance == null || Director.instance.mainCamera == null) return;

        var tempRotation = transform.eulerAngles;
        tempRotation.y = Director.instance.mainCamera.eulerAngles.y;
        transform.eulerAngles = tempRotation;
    }
}
