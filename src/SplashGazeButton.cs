/*
 * Fills a radial image while the user gazes and clicks triggerButton when it is full; outside gaze
 * events set the flag through SetGazingBool.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class SplashGazeButton : MonoBehaviour {
	public Button triggerButton;
	public Image myRadialImage;
	bool isGazing = false;
	float gazeTriggerTime = 0.5f;


	// Use this for initialization
	void Start () {
		myRadialImage = GetComponent<Image> ();
		myRadialImage.type = Image.Type.Filled;
	}
	
	// Update is called once per frame
	void Update () {
		if (isGazing) {
			// The fill grows by deltaTime / 0.5, so about half a second of steady gaze fills it;
			// looking away resets it to 0.
			myRadialImage.fillAmount += Time.deltaTime / gazeTriggerTime;
			if (myRadialImage.fillAmount >= 1.0f) {
				Activate ();
			} 
		} else {
			myRadialImage.fillAmount = 0;
		}
	}

	void Activate()
	{
		triggerButton.onClick.Invoke ();

		myRadialImage.fillAmount = 0;
		isGazing = false;
	}

	public void SetGazingBool(bool val)
	{
		isGazing = val;
	}
}
