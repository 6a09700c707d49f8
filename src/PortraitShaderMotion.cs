/*
 * Drives three shader properties on this sprite's own material instance with independent random
 * cycles. Saturation and hue each blend linearly from the previous target to a new random one over
 * a random wait, then pick again. The amplitude alternates between rising and falling ramps of
 * random length. Property IDs are looked up once in Start.
 */
using UnityEngine;

public class PortraitShaderMotion : MonoBehaviour
{
    public bool animateAmplitude = true;
    private float saturWaitTime = 0.0f, saturTime = 0.0f, saturPrev, saturNext;
    private float ampTime = 0.0f, ampDuration, ampAmplitude;
    private bool ampDirection;
    private float hueWaitTime = 0.0f, hueTime = 0.0f, huePrev, hueNext;
    private Material material;

    int sAmplitude, sSaturation, sHue;
    // Use this for initialization
    void Start()
    {
        material = GetComponent<SpriteRenderer>().material;

        sAmplitude = Shader.PropertyToID("_AmpMultiplier");
        sSaturation = Shader.PropertyToID("_Saturation");
        sHue = Shader.PropertyToID("_HueShift");

        ampTime = 0.0f;
        // Saturation starts steady at 1; the hue targets start at 0, so the first hue blend begins
        // from 0.
        saturPrev = saturNext = 1.0f;
        ampDirection = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (animateAmplitude)
        {
            // ampDuration starts at 0, so the first frame flips ampDirection to true and picks a
            // rising ramp of 4.25 to 7.87 s with a peak of 0.33 to 0.55.
            if (ampTime >= ampDuration)
            {
                ampTime = 0;
                ampDirection = !ampDirection;
                if (ampDirection)
                {
                    ampDuration = Random.Range(4.25f, 7.87f);
                    ampAmplitude = Random.Range(0.33f, 0.55f);
                }
                else
                {
                    // A falling ramp keeps the previous rise's amplitude, so it starts from the
                    // value the rise ended at.
                    ampDuration = Random.Range(1.25f, 3.99f);
                }
            }
        }
        if (saturTime >= saturWaitTime)
        {
            saturTime = 0;
            saturWaitTime = Random.Range(1.2f, 3.1f);
            saturPrev = saturNext;
            saturNext = Random.Range(1.0f, 3.0f);
        }
        if (hueTime >= hueWaitTime)
        {
            hueTime = 0;
            hueWaitTime = Random.Range(1.4f, 2.9f);
            huePrev = hueNext;
            hueNext = Random.Range(0.0f, 255.0f);
        }
        // Mathf.Lerp clamps, so once ampTime passes ampDuration (as when animateAmplitude is off)
        // the amplitude holds at the ramp's end value.
        material.SetFloat(sAmplitude, upDownRamp(ampTime, ampDuration));
        material.SetFloat(sSaturation, Mathf.Lerp(saturPrev, saturNext, saturTime / saturWaitTime));
        material.SetFloat(sHue, Mathf.Lerp(huePrev, hueNext, hueTime / hueWaitTime));

        ampTime += Time.deltaTime;
        saturTime += Time.deltaTime;
        hueTime += Time.deltaTime;
    }

    float upDownRamp(float time, float duration)
    {
        float interp = time / duration;
        float value;
        if (ampDirection)
        {
            value = Mathf.Lerp(0, 1, interp) * ampAmplitude;
        }
        else
        {
            value = Mathf.Lerp(1, 0, interp) * ampAmplitude;
        }
        // Squaring bends the ramp; with a peak of 0.5, halfway through a rise gives (0.5·0.5)² =
        // 0.0625, and the end gives 0.25.
        return value * value;
    }
}
