using UnityEngine;

//Resets the stereo screen scale on lower resolution screens.
public class SetGvrRenderScale : MonoBehaviour {
	/// <summary>
	/// Screens 2000 pixels or wider keep the viewer's existing scale.
	/// </summary>
	void Awake() {
		//if the screen is less than 2000 pixels wide disable the scaling.
		if (Screen.width < 2000)
			GetComponent<GvrViewer>().StereoScreenScale = 1f;
	}
}
