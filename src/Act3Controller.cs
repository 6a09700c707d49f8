/*
 * Resets Act 3 each time this object is enabled, before the act starts. It stops the solo GAF
 * animation, recenters the camera and sets the shared material back to white. It switches on each
 * gaze trigger together with the handler at the same index, so Act3Handler needs at least as many
 * entries as Act3GazeTrigger. It then shows the skeleton-fall renderer. A tenth of a second later
 * it enables every GAFSingleShotCameraTrigger on animationViewManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class Act3Controller : MonoBehaviour {

	public Renderer act2SharedMaterial;
	public GazeBasedTrigger[] Act3GazeTrigger;
	public BatBlinkGazeTriggerHandler[] Act3Handler;
	public Renderer skeleFallRenderer;
	public GameObject animationViewManager;

	void OnEnable()
    {
		// Turn off The last GAF
		GafManager.instance.DeactivateSoloGAF ();
		
        // Recenter the camera
        gameObject.GetComponent<CameraReset> ().RecenterCamera ();

		// Reset the material colors
		act2SharedMaterial.sharedMaterial.color = Color.white;

		// Turn on every gaze
		for (int i = 0; i < Act3GazeTrigger.Length; i++)
        {
			Act3GazeTrigger[i].enabled = true;
			Act3Handler[i].enabled = true;
		}

		// Enable the skele-fall renderer
		skeleFallRenderer.enabled = true;
		MovementEffects.Timing.RunCoroutine (EnableSkeleFall ());
	}

    private IEnumerator<float> EnableSkeleFall()
    {
        // The short wait lets the rest of OnEnable and this frame finish before the camera
        // triggers start watching the view angle.
        yield return MovementEffects.Timing.WaitForSeconds(0.1f);
        var skeleFallCameraTriggers = this.animationViewManager.GetComponents<GAFSingleShotCameraTrigger>();
        for (int i = 0; i < skeleFallCameraTriggers.Length; i++)
        {
            skeleFallCameraTriggers[i].enabled = true;
        }
    }
}
