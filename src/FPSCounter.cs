/*
 * Each frame, writes a smoothed frame time plus the screen, display and stereo render texture
 * sizes to a UI Text.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FPSCounter : MonoBehaviour {
	private Text text;
	float _frameMillisecondsSum;
	float millisecondsPerFrame;

	void Start () {
		text = GetComponent<Text>();
	}

	void Update () {
		// Exponential average that settles at deltaTime * 1000, i.e. milliseconds; at 60 fps it
		// nears 16.67.
		millisecondsPerFrame = millisecondsPerFrame * 0.9f + Time.deltaTime * 100;
		string fps = string.Empty;

		fps = millisecondsPerFrame.ToString("n2");
		fps += "\nScreen Pix: " + Screen.width + "x" + Screen.height;
		fps += "\nCurr Res: " + Screen.currentResolution.width + "x" + Screen.currentResolution.height;
		fps += " ~@" + Application.targetFrameRate;
		
		// The render texture line appears only once the viewer and its stereo screen exist.
		if (GvrViewer.Instance != null && GvrViewer.Instance.StereoScreen != null) {
			fps += "\nRender Tex: " + GvrViewer.Instance.StereoScreen.width + "x" + GvrViewer.Instance.StereoScreen.height;
			fps += " x" + GvrViewer.Instance.StereoScreenScale;
		}

		text.text = fps;
	}
}
