/*
 * DoSwap hides the fadeIn object and shows the shaderAttached object in its place.
 */
using UnityEngine;

public class SwapObjects : MonoBehaviour
{

    public GameObject fadeIn, shaderAttached;
    public void DoSwap()
    {
        fadeIn.SetActive(false);
        shaderAttached.SetActive(true);
    }
}
