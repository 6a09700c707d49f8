/*
 * Spins the object around rotationAxis by rotationSpeed degrees per second, in local space.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
    public Vector3 rotationAxis;
    public float rotationSpeed;

    void Update () {
        this.gameObject.transform.rotation *= Quaternion.AngleAxis(rotationSpeed * Time.deltaTime, rotationAxis);
    }
}
