/*
 * Forwards a recenter request to the Director's recenterCameras event, which notifies its
 * listeners.
 */
using UnityEngine;

public class CameraReset : MonoBehaviour {

	public void RecenterCamera() {
		Director.instance.recenterCameras.Invoke();
	}
}
