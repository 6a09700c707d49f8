/*
 * Follows this object's active state onto every AnimationGroupCameraTrigger on AnimViewManager.
 * Enabling calls each trigger's Start directly, and disabling turns each trigger component off.
 */
using UnityEngine;

public class UtilGAFOff : MonoBehaviour {


    public GameObject AnimViewManager;

    private void OnEnable()
    {
        AnimationGroupCameraTrigger[] anims = AnimViewManager.GetComponents<AnimationGroupCameraTrigger>();

        for(int n = 0; n < anims.Length; ++n)
        {
            anims[n].Start();
        }


    }


    private void OnDisable()
    {
        AnimationGroupCameraTrigger[] anims = AnimViewManager.GetComponents<AnimationGroupCameraTrigger>();

        for (int n = 0; n < anims.Length; ++n)
        {
            anims[n].enabled = false;
        }

    }
}
