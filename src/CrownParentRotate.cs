/*
 * Turns the pivot to the main camera's yaw while keeping the pivot's own pitch and roll, each time
 * SetCrownParentRotation is called.
 */
using UnityEngine;

public class CrownParentRotate : MonoBehaviour {

    public Transform parentPivotTransform;

    //pivot in an actual transform

    public void SetCrownParentRotation()
    {
        Vector3 rot = parentPivotTransform.rotation.eulerAngles;
        float camRot = Director.instance.mainCamera.transform.rotation.eulerAngles.y;
        rot.y = camRot;

        parentPivotTransform.rotation = Quaternion.Euler(rot);

    }
}
