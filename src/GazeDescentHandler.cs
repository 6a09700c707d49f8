/*
 * Runs a sprite through a gaze-started state machine: a wait, a fade-in, a falling spin and a
 * fade-out, each lasting durations[state] seconds. A gaze while idle (-1) starts the wait, and
 * looking away during the wait cancels it, so the sequence starts only once the gaze has lasted
 * durations[0]. Update turns the sprite toward the main camera every frame and dispatches on
 * state. CheckAdvance steps to the next state and shows activateNext as movement begins, and
 * CheckDone ends the sequence at -2, which no handler leaves.
 */
using UnityEngine;

public class GazeDescentHandler : MonoBehaviour, IGazeEnterTriggerHandler, IGazeExitTriggerHandler
{
    private float time = 0;
    private float changeAlpha;
    public float startAlpha;
    private SpriteRenderer mSpriteRenderer;
    private Color forFade;
    public Vector3 acceleration;
    private Vector3 velocity, position;
    public GameObject activateNext;

    /// <summary>
    /// Indexed by state 0 to 3, so it needs at least four entries.
    /// </summary>
    public float[] durations = new float[4];
    public float rotationFactor = 1000.0f;
    /// <summary>
    /// -1 is idle, 0 to 3 are the wait, fade-in, movement and fade-out phases, and -2 means
    /// finished.
    /// </summary>
    public int state = -1;

    void IGazeEnterTriggerHandler.HandleTrigger()
    {
        if (state == -1)
        {
            state = 0; time = 0;
        }
    }

    void IGazeExitTriggerHandler.HandleTrigger()
    {
        if (state == 0)
        {
            state = -1; time = 0;
        }
    }

    // Use this for initialization
    void Start()
    {
        mSpriteRenderer = GetComponent<SpriteRenderer>();
        forFade = new Color(1, 1, 1, startAlpha);
        mSpriteRenderer.color = forFade;
        changeAlpha = 1 - startAlpha;
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(Camera.main.transform.position);
        if (state < 0)
        {
            return;
        }

        switch (state)
        {
            case 0:
                StateWait();
                break;
            case 1:
                StatePriorToMovement();
                break;
            case 2:
                StateMovement();
                break;
            case 3:
                StateAfterMovement();
                break;
            default:
                break;
        }
    }

    void StateWait()
    {
        CheckAdvance();
    }

    void StatePriorToMovement()
    {
        // Alpha is changeAlpha times the eased value plus startAlpha; with startAlpha 0.2
        // (changeAlpha 0.8), an eased value of 0.5 gives alpha 0.6.
        forFade.a = (changeAlpha * Easing.easeInQuint(time, durations[state])) + startAlpha;
        mSpriteRenderer.color = forFade;
        CheckAdvance();
    }

    void StateMovement()
    {
        // The 35 factor makes velocity grow much faster here than in the fade-out phase, which
        // adds acceleration times deltaTime only.
        velocity += acceleration * Time.deltaTime * 35.0f;
        transform.position += velocity;
        transform.Rotate(new Vector3(0, 0, velocity.y * rotationFactor));
        CheckAdvance();
    }

    void StateAfterMovement()
    {
        velocity += acceleration * Time.deltaTime ;
        transform.position += velocity;
        transform.Rotate(new Vector3(0, 0, velocity.y * rotationFactor));
        forFade.a = 1 - Easing.easeOutQuart(time, durations[state]);
        mSpriteRenderer.color = forFade;
        CheckDone();
    }

    void CheckAdvance()
    {
        // Time is added inside the comparison, so each call both advances the phase clock and
        // tests it against the current phase's duration.
        if ((time += Time.deltaTime) >= durations[state])
        {
            state++;
            time = 0;
            if (activateNext != null)
            {
                if (state == 2)
                    activateNext.SetActive(true);
            }
        }
    }

    void CheckDone()
    {
        if ((time += Time.deltaTime) >= durations[state])
        {
            state = -2;

        }
    }
}
