/*
 * Turns timeline events into colour flashes on three shared materials (hero, accent, robot roof),
 * on the camera backgrounds and on a red fog sprite. Track events restart the hero and accent
 * ramps. Trigger events choose the flash colour and the shader mode: additive flashes fade from
 * white to black, multiply flashes fade from a colour to white. Update blends startColor toward
 * endColor by each ramp's value, writes the result, then advances both ramps by the frame time.
 * Once the timing audio passes 200 seconds, a WHITE trigger is treated as a red flash.
 */
using UnityEngine;

public class Act3Flashes : MonoBehaviour, ITimelineTrackHandler, ITimelineTriggerHandler
{
    public float duration;
    /// <summary>
    /// Scales for the hero and accent ramps.
    /// </summary>
    public float magHero, magAccents; // magnitude of the ramp

    private Ramp heroRamp, accntRamp;

    public Color whiteColor, redColor, blueColor, violetColor;
    private Color heroColor, accntColor;
    public Renderer heroMaterialRenderer, accntMaterialRenderer, robotRoofMaterialRenderer;
    public SpriteRenderer floorFogSpriteRed;
    /// <summary>
    /// The fog's starting colour as hue, saturation and value, so flashes can change only its
    /// brightness.
    /// </summary>
    private Vector3 floorFogRedDefaultColorHSV;
	private Color startColor = Color.white, endColor = Color.white;

    private Camera main;
    private Camera[] eyes;
    public Shader multiplyShader, additiveShader;

    private bool thunderboltsFinished = false;

    /// <summary>
    /// The dark grey sky (4/255 per channel) that the flash colours are multiplied into or added
    /// onto.
    /// </summary>
    private Color defaultSkyColor = new Color(4f / 255f, 4f / 255f, 4f / 255f, 1f);

    // The references that hero/accent controls
    void Start()
    {
        floorFogRedDefaultColorHSV = Vector3.zero;
        // The RGBToHSV out parameters write straight into the vector's x, y and z components.
        Color.RGBToHSV(floorFogSpriteRed.color, out floorFogRedDefaultColorHSV.x, out floorFogRedDefaultColorHSV.y, out floorFogRedDefaultColorHSV.z);

        main = Camera.main;
        // GetComponentsInChildren also returns the main camera itself, so every background loop
        // below covers main as well as any eye cameras under it.
        eyes = main.GetComponentsInChildren<Camera>();

        // These are shared materials, so the shader and colour changes reach every renderer that
        // uses them. All three start in multiply mode with a neutral white colour.
        heroMaterialRenderer.sharedMaterial.shader = multiplyShader;
        heroMaterialRenderer.sharedMaterial.color = Color.white;

        accntMaterialRenderer.sharedMaterial.shader = multiplyShader;
        accntMaterialRenderer.sharedMaterial.color = Color.white;

        robotRoofMaterialRenderer.sharedMaterial.shader = multiplyShader;
        robotRoofMaterialRenderer.sharedMaterial.color = Color.white;
    }

    void OnEnable()
    {
        // Get the references again since we had to reactivate
        main = Camera.main;
        eyes = main.GetComponentsInChildren<Camera>();
    }

    void OnDisable()
    {
        // A sound-off background of 4/255 grey, dropped to 3/255 once the timing audio has played
        // past 40 seconds.
        float BGColorValue = 4f;
        if (AudioController.instance != null && AudioController.instance.timingAudioSource.time > 40f)
        {
            BGColorValue = 3f;
        }
        float lerpBGValue = BGColorValue / 255f;
        Color soundOffBackgroundColor = new Color(lerpBGValue, lerpBGValue, lerpBGValue);

        // The camera references are checked before use so the colour is set only on cameras that
        // were found.
        if (main != null)
        {
            main.backgroundColor = soundOffBackgroundColor;
        }

        if (eyes != null)
        {
            for (int i = 0; i < eyes.Length; i++)
            {
                if (eyes[i] != null)
                {
                    eyes[i].backgroundColor = soundOffBackgroundColor;
                }
            }
        }
    }

    void ITimelineTrackHandler.HandleEvent(EventTracks track)
    {
        switch (track)
        {
            case EventTracks.Opera_Hero:
                {
                    // Each case restarts a ramp. Forte restarts both, so hero and accent flash
                    // together.
                    heroRamp.go();
                    break; 
                }
            case EventTracks.Opera_Forte:
                {
                    heroRamp.go();
                    accntRamp.go();
                    break;
                }
            case EventTracks.Accents:
                {
                    accntRamp.go();
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    void ITimelineTriggerHandler.HandleEvent(EventTriggers trigger)
    {
        switch (trigger)
        {
            case EventTriggers.WHITE:
                {
                    // After the 200-second mark, WHITE gives the same multiply-mode red flash as
                    // RED.
                    if (thunderboltsFinished)
                    {
                        ToggleAdditiveShader(false);
                        startColor = redColor;
                    }
                    else
                    {
                        startColor = whiteColor;
                        // ToggleAdditiveShader also sets endColor, so each flash fades toward
                        // black in additive mode and toward white in multiply mode.
                        ToggleAdditiveShader(true);
                    }
                    break;
                }
            case EventTriggers.RED:
                {
                    ToggleAdditiveShader(false);
                    startColor = redColor;
                    break;
                }
            case EventTriggers.BLUE:
                {
                    ToggleAdditiveShader(false);
                    startColor = blueColor;
                    break;
                }
            case EventTriggers.VIOLET:
                {
                    ToggleAdditiveShader(false);
                    startColor = violetColor;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    void Update()
    {
        if (!thunderboltsFinished)
        {
            // The flag is set only once and is never cleared, so WHITE keeps acting as red for the
            // rest of the run.
            if (AudioController.instance.timingAudioSource.time >= 200f)
            {
                thunderboltsFinished = true;
            }
        }

        // Interpolates the image with the ramp
        Color newColor = Color.Lerp(startColor, endColor, heroRamp.uval(duration));
        heroColor = newColor;
        // The accent ramp is separate, so accent flashes fade independently of hero flashes.
        accntColor = Color.Lerp(startColor, endColor, accntRamp.uval(duration));

        // Changes the material color
        heroMaterialRenderer.sharedMaterial.color = heroColor;
        accntMaterialRenderer.sharedMaterial.color = accntColor;

        // For coloured flashes the sky is the dark default multiplied by the colour. For example,
        // red (1,0,0) gives a sky of (4/255,0,0), which returns to the default grey as the colour
        // fades to white. The roof takes the same colour as the hero.
        if (startColor != whiteColor)
        {
            Color newSkyColor = Color.Lerp(defaultSkyColor * startColor, defaultSkyColor * endColor, heroRamp.uval(duration));
            main.backgroundColor = newSkyColor;
            for (int i = 0; i < eyes.Length; i++)
            {
                eyes[i].backgroundColor = newSkyColor;
            }
            robotRoofMaterialRenderer.sharedMaterial.color = newColor;
        }
        else
        {
            // For white additive flashes the sky is the default plus white, fading toward the
            // default plus black. Subtracting the default again gives the roof a colour that runs
            // from white to black, like the hero.
            Color newSkyColor = Color.Lerp(defaultSkyColor + startColor, defaultSkyColor + endColor, heroRamp.uval(duration));
            main.backgroundColor = newSkyColor;
            for (int i = 0; i < eyes.Length; i++)
            {
                eyes[i].backgroundColor = newSkyColor;
            }
            Color roofColor = newSkyColor - defaultSkyColor;
            robotRoofMaterialRenderer.sharedMaterial.color = roofColor;
        }

        if (startColor == redColor)
        {
            Vector3 newColorHSV = floorFogRedDefaultColorHSV;
            // At ramp value 0 the fog is at full brightness. At value 1 it is back to its starting
            // brightness, with hue and saturation kept.
            newColorHSV.z = Mathf.Lerp(1f, floorFogRedDefaultColorHSV.z, heroRamp.uval(duration));
            floorFogSpriteRed.color = Color.HSVToRGB(newColorHSV.x, newColorHSV.y, newColorHSV.z);
        }

        // Update for next loop
        heroRamp.update(Time.deltaTime);
        // The ramps advance after they are read, so a restarted flash shows its starting colour
        // for one frame.
        accntRamp.update(Time.deltaTime);
    }

    /// <summary>
    /// Switches all three shared materials between multiply and additive shaders and sets their
    /// colour to the neutral value for that blend mode (white for multiply, black for additive). It
    /// also sets endColor, the colour each flash fades to.
    /// </summary>
    void ToggleAdditiveShader(bool toggleOn)
    {
        if (!toggleOn)
        {
            heroMaterialRenderer.sharedMaterial.shader = multiplyShader;
            accntMaterialRenderer.sharedMaterial.shader = multiplyShader;
            robotRoofMaterialRenderer.sharedMaterial.shader = multiplyShader;

            heroMaterialRenderer.sharedMaterial.color = Color.white;
            accntMaterialRenderer.sharedMaterial.color = Color.white;
            robotRoofMaterialRenderer.sharedMaterial.color = Color.white;

            endColor = Color.white;
        }
        else
        {
            heroMaterialRenderer.sharedMaterial.shader = additiveShader;
            accntMaterialRenderer.sharedMaterial.shader = additiveShader;
            robotRoofMaterialRenderer.sharedMaterial.shader = additiveShader;

            heroMaterialRenderer.sharedMaterial.color = Color.black;
            accntMaterialRenderer.sharedMaterial.color = Color.black;
            robotRoofMaterialRenderer.sharedMaterial.color = Color.black;

            endColor = Color.black;
        }
    }
}
