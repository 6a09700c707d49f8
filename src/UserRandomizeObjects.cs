/*
 * Moves once to a random point inside an ellipsoid around the world origin, radius across and
 * height up, faces away from the main camera, then disables itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UserRandomizeObjects : MonoBehaviour {

	public float radius;
	public float height;

	// Update is called once per frame
	void Update () {
		Vector3 pos = Random.insideUnitSphere;
		transform.position = new Vector3(radius*pos.x, height*pos.y, radius*pos.z);
		transform.LookAt (transform.position + (transform.position - Camera.main.transform.position));
		enabled = false;
	}
}
