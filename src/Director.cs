/*
 * Scene-wide singleton that holds the camera transform other scripts read, a sceneStarted flag set
 * once Start runs, and a recenterCameras delegate for subscribers.
 */
using UnityEngine;

/// <summary>
/// Controls certain events, like VRMode recentering.
/// </summary>
public class Director : Singleton<Director> {

    public bool sceneStarted;

    public Transform mainCamera;

    public delegate void RecenterCameras();
    public RecenterCameras recenterCameras;

    void Awake() {
		// An Inspector value wins; otherwise it falls back to Camera.main.
		if (mainCamera == null) {
			mainCamera = Camera.main.transform;
		}
    }

    void Start() {
        sceneStarted = true;
    }
	
    public void SetPlayerCamera(Transform camera){
        mainCamera = camera;
    }
}
