/*
 * One second after each enable, fetches this object's Renderer and tints its material red. Reading
 * .material gives this renderer its own material instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;

public class MakeRed : MonoBehaviour
{
    private Renderer rend;

    private void OnEnable()
    {
        MovementEffects.Timing.RunCoroutine(ApplyRed());
    }

    IEnumerator<float> ApplyRed()
    {
        yield return MovementEffects.Timing.WaitForSeconds(1.0f);
        rend = gameObject.GetComponent<Renderer>();
        rend.material.color = Color.red;
    }
}
