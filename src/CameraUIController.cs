/*
 * Holds a full-screen Image used as a fade overlay and exposes one instance through a static
 * property. Fade runs a MovementEffects coroutine that shows the screen, lerps its colour and can
 * hide it when done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CameraUIController : MonoBehaviour {

	private static CameraUIController _instance;

	public static CameraUIController instance {
		get { return _instance; }
		// The first assignment wins; any later instance logs a warning and has its GameObject
		// destroyed.
		set {
			if (_instance != null) {
				Debug.LogWarning("An instnace of CameraUIController already exists.\n" +
				                 "Destroying " + value.gameObject.name + ".");
				Destroy(value.gameObject);
				return;
			}
			_instance = value;
		}
	}

	public Image screen;

	// Use this for initialization
	void Start () {
		instance = this;
	}

	public void Fade(Color startColor, Color endColor, float duration=1f, float delay=0f, bool disableOnFinish=true) {
		MovementEffects.Timing.RunCoroutine(FadeFromTo(startColor, endColor, duration, delay, disableOnFinish));
	}

	public void EnableSceen(){
		screen.gameObject.SetActive(true);
	}

	public void DisableScreen() {
		screen.gameObject.SetActive(false);
	}

	private IEnumerator<float> FadeFromTo(Color startColor, Color endColor, float duration, float delay, bool disableOnFinish){

		EnableSceen();

		screen.color = startColor;

		float t = 0f;
		float timer = 0f;

		// The fade uses unscaled time, so it still runs while Time.timeScale is 0. For example,
		// with duration 1 and 0.25 s frames, t goes 0, 0.25, 0.5, 0.75 and 1 before the end colour
		// is set.
		while(timer <= duration) {
			t = timer / duration;

			screen.color = Color.Lerp(startColor, endColor, t);
			yield return 0f;
			
			timer += Time.unscaledDeltaTime;
		}

		screen.color = endColor;
		if (disableOnFinish) {
			DisableScreen();
		}

		yield break;
	}

}
