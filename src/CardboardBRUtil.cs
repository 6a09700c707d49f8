/*
 * Registers Cardboard recentering with the Director and gives it the player's camera transform.
 */
using UnityEngine;

public class CardboardBRUtil : MonoBehaviour {
	public Transform vRRotationObject;

	// Use this for initialization
	void Start () {
		Director.instance.recenterCameras += GvrViewer.Instance.Recenter;
		Director.instance.SetPlayerCamera(vRRotationObject);
	}
}
