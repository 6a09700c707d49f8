/*
 * Waits until the Cardboard viewer and its stereo render texture exist, then resizes that texture
 * to the GameManager's desired width and height.
 */
using UnityEngine;
using System.Collections;

public class SetGvrRenderTexture : MonoBehaviour {
	

	// Use this for initialization
	IEnumerator Start () {
		int nativeWidth = GameManager.instance.desiredRenderTextureWidth;
		int nativeHeight = GameManager.instance.desiredRenderTextureHeight;

		// Polls once per frame, logging which of the two is still missing.
		while (GvrViewer.Instance == null || GvrViewer.Instance.StereoScreen == null) {
			if (GvrViewer.Instance == null) {
				Debug.Log ("GvrViewer null");
			}

			else if (GvrViewer.Instance.StereoScreen == null) {
				Debug.Log ("StereoScreen null");
			}
			yield return null;
		}

		RenderTexture newTex = GvrViewer.Instance.StereoScreen;
		newTex.width = nativeWidth;
		newTex.height = nativeHeight;
		GvrViewer.Instance.StereoScreen = newTex;
		Debug.LogWarning ("Set StereoScreen resolution");
	}
}
