/*
 * Shows smoothed frame time in milliseconds and frames per second; the average starts at 0, so
 * early readings overstate fps.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class SimpleFPSCounter : MonoBehaviour {
	private Text text;
	float _ms;
	float _millisecondsPerFrame;

	void Start () {
		text = GetComponent<Text>();
	}

	void Update () {
		_ms = _ms * 0.9f + Time.deltaTime * 0.1f;
		text.text = (_ms * 1000).ToString("n2") + "\n" + (1f / _ms).ToString("n2");
	}
}
