/*
 * While gazed at, cycles the shared material's hue and raises its amplitude toward maxAmp; looking
 * away freezes both values. Start sets the amplitude to zero on the shared material.
 */
using UnityEngine;

public class PsychedelicGazeHandler : MonoBehaviour, IGazeEnterTriggerHandler, IGazeExitTriggerHandler {

    private Renderer rend;
    private Animator anim;
    public float speed;
    private float lerpHue = 0, lerpAlpha = 0;

    bool gazedAt = false;
    /// <summary>
    /// This field is static, so all instances share one amplitude, and each gazed instance adds its
    /// own increment every frame.
    /// </summary>
    private static float ampGaze = 0;
    public float maxAmp = 0.25f;

    void IGazeEnterTriggerHandler.HandleTrigger()
    {
        gazedAt = true;
    }

    void IGazeExitTriggerHandler.HandleTrigger()
    {
        gazedAt = false;
    }

    // Use this for initialization
    void Start ()
    {
        rend = gameObject.GetComponent<Renderer>();
        rend.sharedMaterial.SetFloat("_AmpMultiplier", 0);
        anim = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update () {

        if (!gazedAt) { return; }

        rend.sharedMaterial.SetFloat("_HueShift", lerpHue);
        rend.sharedMaterial.SetFloat("_AmpMultiplier", ampGaze);

        // Hue advances 180 units per second with no wrapping.
        lerpHue = lerpHue + (180 * Time.deltaTime);

        if (ampGaze < maxAmp)
        {
            // Rises 0.05 per second, so reaching the default 0.25 takes 5 s of gaze by one
            // instance.
            ampGaze += 0.05f * Time.deltaTime;
        }
        else { ampGaze = maxAmp; }
	}
}
