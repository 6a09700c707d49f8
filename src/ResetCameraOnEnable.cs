/*
 * Recenters cameras through the Director singleton each time this component becomes enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetCameraOnEnable : MonoBehaviour {

	/// <summary>
	/// Unity calls this on every enable, not just the first.
	/// </summary>
	void OnEnable () {
		Director.instance.recenterCameras();
	}
}
