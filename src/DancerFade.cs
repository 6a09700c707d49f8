/*
 * Fades the renderers of every listed object, setting their colour to white with alpha rising from
 * 0 or falling from a start value, one step per frame, using MovementEffects coroutines. A shared
 * fading flag means a fade requested while another one is running is dropped, not queued.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DancerFade : MonoBehaviour {

    public GameObject[] renderers;

    private bool fading = false;

    public void FadeOut(float startAlpha, float duration = 1f) {
        MovementEffects.Timing.RunCoroutine(FadeOutRoutine(startAlpha, duration));
    }

    private IEnumerator<float> FadeOutRoutine(float startAlpha, float duration) {

        if (fading) {
            yield break;
        }

        fading = true;

        Color c = Color.white;

        // The step is linear: startAlpha 1 over 0.5 s lowers alpha by 2 per second, so after 0.25
        // s alpha is 0.5.
        float step = startAlpha / duration;
        float timer = 0f;

        while (timer < duration) {
            c.a = startAlpha - timer * step;
            for (int i = 0; i < renderers.Length; i++) {
                // Writing the colour replaces any tint with white, so only alpha carries the fade.
                renderers[i].GetComponent<Renderer>().material.color = c;
            }
            yield return 0f;
            timer += Time.deltaTime;
        }

        fading = false;

    }

    public void FadeIn(float destAlpha, float duration = 1f, float delay = 0f) {
        MovementEffects.Timing.RunCoroutine(FadeInRoutine(destAlpha, duration, delay));
    }

    private IEnumerator<float> FadeInRoutine(float destAlpha, float duration, float delay) {
        if (fading) {
            yield break;
        }

        fading = true;

        Color c = Color.white;

        // Alpha is set to 0 before the delay, so the objects stay invisible while they wait to
        // fade in.
        c.a = 0;
        for (int i = 0; i < renderers.Length; i++) {
            renderers[i].GetComponent<Renderer>().material.color = c;
        }

        float step = destAlpha / duration;

        yield return delay;

        float timer = 0f;
        while (timer < duration) {
            c.a = timer * step;
            for (int i = 0; i < renderers.Length; i++) {
                renderers[i].GetComponent<Renderer>().material.color = c;
            }
            yield return 0f;
            timer += Time.deltaTime;
        }

        fading = false;
    }
}
