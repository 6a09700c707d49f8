/*
 * In Cardboard mode the splash deactivates itself. Otherwise, pressing start fades blackImage from
 * clear to white over one second on the MEC loop, then deactivates the splash.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using MovementEffects;

public class Splash360Controller : MonoBehaviour {
	public static Splash360Controller instance;
	public Image blackImage;

	// Use this for initialization
	void Start () {
		if (GameManager.instance.viewMode == ViewMode.Cardboard) {
			this.gameObject.SetActive (false);
		}
	}

	public void PressedStart()
	{
		MovementEffects.Timing.RunCoroutine (PressedStartButton ());
	}

	IEnumerator<float> PressedStartButton()
	{
		blackImage.gameObject.SetActive (true);
		blackImage.color = Color.clear;

		float duration = 1.0f;
		float startTime = Time.time;
		while (Time.time - startTime < duration) {
			// Progress is elapsed time over duration, so half a second in gives a colour halfway
			// between clear and white.
			blackImage.color = Color.Lerp (Color.clear, Color.white, (Time.time - startTime) / duration);	
			yield return 0.0f;
		}
		blackImage.color = Color.white;
		yield return 0.0f;

		this.gameObject.SetActive (false);
	}
}
