/*
 * Scatters the listed children at Awake, then reveals them one at a time on each enable. Each
 * child gets a random local position and a random horizontal flip and is hidden. ActivateOffset
 * then shows the children in array order, waiting timeOffset seconds after each.
 */
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

public class RandomizeChildPosition : MonoBehaviour
{

    public GameObject[] children;
    public float timeOffset;

    // Use this for initialization
    void Awake()
    {
        for(int i = 0; i < children.Length; ++i)
        {
            // Integer Random.Range excludes its maximum, so x and y are whole numbers from -8 to
            // 7.
            children[i].transform.localPosition = new Vector3(Random.Range(-8, 8), Random.Range(-8, 8), 0);
            // Random.Range(0, 2) gives 0 or 1, which maps to an x scale of -1 or 1 for a random
            // mirror.
            children[i].transform.localScale = new Vector3(Random.Range(0, 2) * 2 - 1, 1, 1);
            children[i].SetActive(false);
        }
    }

    private void OnEnable()
    {
        MovementEffects.Timing.RunCoroutine(ActivateOffset());
    }

    IEnumerator<float> ActivateOffset()
    {
        for(int i = 0; i < children.Length; ++i)
        {
            children[i].SetActive(true);
            yield return MovementEffects.Timing.WaitForSeconds(timeOffset);
        }
    }
}
