/*
 * Loads the scene named by level asynchronously and mirrors its progress in a slider and as
 * percentage text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashSceneController : MonoBehaviour {
	public string level;
	public Slider progressBar;
	public Text textField;
	float percentage;

	void Awake() {
		}

	void Start () {
		StartCoroutine (LoadRoutine ());
	}
	
	IEnumerator LoadRoutine() {
		AsyncOperation op = SceneManager.LoadSceneAsync(level);
		while (!op.isDone) {
			// Yielding a bool waits one frame; the UI updates after each wait.
			yield return op.isDone;
			progressBar.value = op.progress;
			percentage = op.progress * 100.0f;
			textField.text = percentage.ToString();
		}
	}
}
