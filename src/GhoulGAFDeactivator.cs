/*
 * After Trigger is called, waits half a second and then watches the clip. Once the clip has been
 * seen playing and reaches any frame from 71 to 139, it stops the clip, disables itself and
 * deactivates its GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhoulGAFDeactivator : MonoBehaviour
{
    public GAF.Core.GAFBakedMovieClip clip;
    private bool hasStarted = false;
    private bool gazeTriggrred = false;
    private Renderer rend;

    private void Start()
    {
        rend = this.GetComponent<Renderer>();
    }

    private void Update()
    {
        if (!gazeTriggrred)
        {
            return;
        }

        // Waits until the clip has actually started, so a clip still parked on one of those frames
        // is not stopped before it plays.
        if (!hasStarted && clip.isPlaying())
        {
            hasStarted = true;
        }

        if (!hasStarted)
        {
            return;
        }

        // A wide frame range still catches the stop point if updates skip frames.
        if (clip.currentFrameNumber >= 71 && clip.currentFrameNumber <= 139)
        {
            clip.stop();
            this.enabled = false;
            this.gameObject.SetActive(false);
            return;
        }
    }

    public void Trigger()
    {
        MovementEffects.Timing.RunCoroutine(TriggerRoutine());
    }

    System.Collections.Generic.IEnumerator<float> TriggerRoutine()
    {
        // The half-second delay lets the clip start before the frame check begins.
        yield return MovementEffects.Timing.WaitForSeconds(0.5f);
		gazeTriggrred = true;

    }
}
