/*
 * Hides act1Fade, if one is assigned, each time this screen is enabled.
 */
using UnityEngine;

public class RestartScreenController : MonoBehaviour {
	[Header("Objects to enable/disable during display.")]
	public GameObject act1Fade;
	void OnEnable(){
		if (act1Fade != null)
			act1Fade.SetActive (false);
	}
}
