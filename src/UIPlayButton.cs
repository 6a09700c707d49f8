using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UnityEngine.UI.Image))]//Require Image component
public class UIPlayButton : MonoBehaviour {	
	public GameObject iris;

	public float fadeTime;
	
	public TimelineDescriptors timeline;
	/// <summary>
	/// The audio controller which needs to be manually connected in the inspector.
	/// </summary>
	public AudioController audioController;
	public GameObject cardboardReticle;

	public bool DEBUG;

	private bool touched;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
		if (audioController == null) {
			audioController = FindObjectOfType<AudioController> ();
		}
	}

	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update()
	{
		if (!DEBUG) {
			return;
		}
		
		if (!touched) {
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					GameManager.instance.StartGame ();
					touched = true;

					StartCoroutine (StartSong ());
				}
			}
		}
	}

	/// <summary>
	/// This function is called in the inspector using the button. Do not use Update() function.
	/// </summary>
	public void PressedStartButton() {
		// Immediately disable this reticle.
		GameManager.instance.gvrReticle.gameObject.SetActive (false);

		touched = true;

		StartCoroutine (StartSong ());
	}

	IEnumerator StartSong() {
		
		CameraUIController.instance.EnableSceen ();
		// FADE OUT INTRO PLATFORM
		CameraUIController.instance.Fade (Color.clear, Color.black, fadeTime, 0f, false);
		yield return new WaitForSeconds (fadeTime);
		iris.GetComponent<Animator> ().enabled = true;

		audioController.StartSong();
		CameraUIController.instance.Fade (Color.black, Color.clear, fadeTime, 0f, true);
		CameraUIController.instance.DisableScreen ();

		// So, we are just going to disable these objects instead of destroying them because of reasons with the audio controller
		transform.GetChild (0).gameObject.SetActive (false);
		transform.GetChild (1).gameObject.SetActive (false);
		transform.GetChild (2).gameObject.SetActive (false);
		transform.GetChild (3).gameObject.SetActive (false);

		if (GameManager.instance != null) {
			GameManager.instance.StartGame ();
		}
		
		gameObject.SetActive (false);
		
		yield return null;
	}
}
