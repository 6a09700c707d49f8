/*
 * Singleton that changes the background each time ApplySkybox is called, following a fixed call
 * sequence. Some calls show a sphere with one of two materials, one switches all four cameras to
 * solid-colour clearing, and the rest hide the sphere and restore skybox clearing. A duplicate
 * destroys its own GameObject.
 */
using UnityEngine;

public class SkyboxManager : MonoBehaviour {
	public static SkyboxManager instance;

	public Camera leftEye;
	public Camera rightEye;
    public Camera MainCamera;
	public Material[] skyboxes;
    public MeshRenderer skyboxSphere;

	private int act = 0;

	void Awake(){
		if (instance == null) {
			instance = this;
		} else {
			Destroy (this.gameObject);
		}
	}

	public void ApplySkybox(){
		// act is read before it increments. Calls 0, 3, 4 and 6 onward take the default; call 1
		// uses skyboxes[0]; call 2 clears to colour; call 5 uses skyboxes[1].
		switch (act++) {
		case 1:
                skyboxSphere.gameObject.SetActive(true);
                skyboxSphere.material = skyboxes[0];
			    break;
		case 2:
                skyboxSphere.gameObject.SetActive(false);
                Camera.main.clearFlags = CameraClearFlags.Color;
                MainCamera.clearFlags = CameraClearFlags.Color;
                leftEye.clearFlags = CameraClearFlags.Color;
                rightEye.clearFlags = CameraClearFlags.Color;
                break;
		case 5:
				skyboxSphere.gameObject.SetActive(true);
				skyboxSphere.material = skyboxes[1];
				break;
		default:
                skyboxSphere.gameObject.SetActive(false);
                Camera.main.clearFlags = CameraClearFlags.Skybox;
                MainCamera.clearFlags = CameraClearFlags.Skybox;
				leftEye.clearFlags = CameraClearFlags.Skybox;
				rightEye.clearFlags = CameraClearFlags.Skybox;
				break;
		}
	}
}
