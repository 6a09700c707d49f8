using UnityEngine;

public class SetTargetFrameRate : MonoBehaviour {
	public int targetFrameRate = 50;

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = targetFrameRate;
	}
}
