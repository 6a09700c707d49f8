/*
 * Faces the main camera each frame, also in edit mode; flip makes it face directly away.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UserBillboard : MonoBehaviour {
	public bool flip;
	
	void Update () {
		if (Camera.main == null) {
			return;
		}
		
		if (flip == false) {
			transform.LookAt (Camera.main.transform.position);
		}
		else {
			transform.LookAt (transform.position + (transform.position - Camera.main.transform.position));
		}
	}
}
