/*
 * Each time this act object is enabled, reapplies the skybox through SkyboxManager.
 */
using UnityEngine;

public class ActManager : MonoBehaviour
{

    private void OnEnable()
    {
        SkyboxManager.instance.ApplySkybox();
    }
}
