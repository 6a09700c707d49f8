/*
 * Runs a gaze-started wait, fade-in, float and fade-out sequence for a sprite carried by the Knot
 * on parentMotionBehavior. A gaze while idle (-1) starts the wait, and looking away during the
 * wait resets it, so the sequence starts only after durations[0] seconds of gaze. When state 2
 * begins, the Knot component is enabled so its curve motion starts. This script also drifts the
 * Knot's local position by a growing velocity and rocks the sprite about its z axis. CheckDone
 * ends the sequence at -2, which no handler leaves.
 */
using UnityEngine;

public class GazeFeaatherFloating : MonoBehaviour, IGazeEnterTriggerHandler, IGazeExitTriggerHandler
{
    private float time = 0;
    private float changeAlpha;
    public float startAlpha;
    public GameObject parentMotionBehavior;
    private Knot knotRef;
    private SpriteRenderer mSpriteRenderer;
    private Color forFade;
    public Vector3 acceleration;
    private Vector3 velocity, position;
    /// <summary>
    /// Indexed by state 0 to 3, so it needs at least four entries.
    /// </summary>
    public float[] durations = new float[4];
    /// <summary>
    /// -1 is idle, 0 wait, 1 fade-in, 2 float, 3 fade-out, and -2 means finished.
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
        knotRef = parentMotionBehavior.GetComponent<Knot>();
        // Calls Knot.Start directly so the child is placed at the curve's time-0 point here, even
        // if the Knot component is disabled.
        knotRef.Start();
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
        forFade.a = (changeAlpha * Easing.easeInQuint(time, durations[state])) + startAlpha;
        mSpriteRenderer.color = forFade;
        CheckAdvance();
    }

    void StateMovement()
    {
        // Acceleration is added once per frame with no deltaTime, so velocity grows by a fixed
        // step every frame.
        velocity += acceleration;
        knotRef.transform.localPosition += velocity;
        // The rotation per frame follows sin(time): 0° at time 0, about 45° at π/2 s, and it turns
        // negative after π s.
        transform.Rotate(new Vector3(0, 0, 45.0f * Mathf.Sin(time)));
        CheckAdvance();
    }

    void StateAfterMovement()
    {
        velocity += acceleration;
        knotRef.transform.localPosition += velocity;
        transform.Rotate(new Vector3(0, 0, 45.0f * Mathf.Sin(time)));
        // The fade-out starts from full opacity rather than startAlpha: alpha is 1 minus the eased
        // value.
        forFade.a = 1 - Easing.easeOutQuart(time, durations[state]);
        mSpriteRenderer.color = forFade;
        CheckDone();
    }

    void CheckAdvance()
    {
        if ((time += Time.deltaTime) >= durations[state])
        {
            state++;
            time = 0;
            // Entering the float phase turns on the Knot so its child starts moving along the
            // curve.
            if (state == 2)
            {
                knotRef.enabled = true;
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
