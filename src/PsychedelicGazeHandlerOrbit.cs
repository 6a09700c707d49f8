/*
 * Runs the reverse effect: the amplitude starts at 0.2 and drains while gazed at. Once it reaches
 * 0, the Animator gets a Rise trigger and the object moves upward for 20 seconds. The amplitude
 * and the reached-zero flag are static, so draining by any instance counts for all, and every
 * instance then starts rising on its next Update. Hue and amplitude are written to the shared
 * material every frame, whether gazed at or not.
 */
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

public class PsychedelicGazeHandlerOrbit : MonoBehaviour, IGazeEnterTriggerHandler, IGazeExitTriggerHandler
{

    private Renderer rend;
    [SerializeField]
    private Animator anim;
    public float speed;
    
    private float lerpHue = 0, lerpAlpha = 0;

    bool gazedAt = false;
    private static float ampGaze = 0;

    private static bool reachedFinalRamp;
    /// <summary>
    /// Set by Rise so that each object starts rising only once.
    /// </summary>
    private bool hasStartedRising;
    private float maxAmp = 0.2f;

    void IGazeEnterTriggerHandler.HandleTrigger()
    {
        gazedAt = true;
    }

    void IGazeExitTriggerHandler.HandleTrigger()
    {
        gazedAt = false;
    }

    // Use this for initialization
    void Start()
    {
        rend = gameObject.GetComponent<Renderer>();
        rend.material.SetFloat("_AmpMultiplier", maxAmp);
        // Each Start resets the shared static amplitude to maxAmp.
        ampGaze = maxAmp;
    }

    // Update is called once per frame
    void Update()
    {

        if (reachedFinalRamp && !hasStartedRising)
        {
            anim.SetTrigger("Rise");
            MovementEffects.Timing.RunCoroutine(Rise());
        }

        rend.sharedMaterial.SetFloat("_HueShift", lerpHue);
        rend.sharedMaterial.SetFloat("_AmpMultiplier", ampGaze);

        if (!gazedAt) { return; }

        lerpHue = lerpHue + (180 * Time.deltaTime);

        if (ampGaze > 0)
        {
            // Drains 0.05 per second, so going from 0.2 to 0 takes 4 s of gaze.
            ampGaze -= 0.05f * Time.deltaTime;
        }
        else
        {
            ampGaze = 0;

            if (!reachedFinalRamp)
            {
                reachedFinalRamp = true;
            }
        }
    }

    IEnumerator<float> Rise()
    {
        hasStartedRising = true;
        float duration = 20.0f;
        float startime = Time.time;

        while (Time.time - startime < duration)
        {
            // Moves up 2 units per second, about 40 units over the 20 s.
            transform.position += Vector3.up * 2 * Time.deltaTime;
            yield return 0;
        } 
    }

}
