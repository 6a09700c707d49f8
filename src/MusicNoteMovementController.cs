/*
 * Gives a spawned note a random fully saturated colour, then moves it from a random point near its
 * spawn position toward a random point beside the main camera while fading it out. It destroys the
 * note when the move ends.
 */
using UnityEngine;
using MovementEffects;
using System.Collections;
using System.Collections.Generic;

public class MusicNoteMovementController : MonoBehaviour {

    public SpriteRenderer spriteRenderer;

    Vector3 originalPosition;
    Vector3 targetPosition;

    Color originalColor;
    Color clearColor;

    void Start ()
    {
        originalColor = Color.HSVToRGB(Random.Range(0f, 1f), 1f, 1f);
        clearColor = new Color(originalColor.r, originalColor.g, originalColor.b, 0f);
        Vector3 camPos = Singleton<Director>.instance.mainCamera.position;

        originalPosition = new Vector3(transform.position.x + Random.Range(-6f, 6f), transform.position.y + Random.Range(-6f, 6f), transform.position.z);
        targetPosition = new Vector3(camPos.x + Random.Range(-4f, -3f), camPos.y + Random.Range(-4f, 4f), camPos.z + Random.Range(-6f, 2f));
        MovementEffects.Timing.RunCoroutine(MoveAndFade());
    }

    IEnumerator <float>MoveAndFade()
    {
        float animationDuration = Random.Range(6f, 12f);
        // Progress is squared time, so the motion starts slowly: with a 10 s duration, t is 0.25
        // at 5 s. The fade also eases t through Timing.CubicIn.
        for (float timer = 0, t = 0; t < 1; timer += Time.deltaTime, t = (timer / animationDuration) * (timer / animationDuration))
        {
            transform.position = Vector3.Lerp(originalPosition, targetPosition, t);
            spriteRenderer.color = Color.Lerp(originalColor, clearColor, Timing.CubicIn(t));
            yield return 0f;
        }
        Destroy(gameObject);
    }
}
