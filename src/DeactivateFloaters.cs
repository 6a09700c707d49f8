/*
 * Hides floaters once the shared timing audio reaches 12.5 seconds, then disables itself to stop
 * polling.
 */
using UnityEngine;

public class DeactivateFloaters : MonoBehaviour
{
	public GameObject floaters;
	private float shutoffTime = 12.5f;

	void Update()
	{
		if (AudioController.instance.timingAudioSource.time >= shutoffTime) {
			floaters.SetActive(false);
			this.enabled = false;
		}
	}
}
