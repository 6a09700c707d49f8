/*
 * When enabled, switches off the Act 3 GAF content through GafManager, then waits 40 seconds and
 * enables every transition Animator, so their animations begin only after that delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;

public class Act4Controller : MonoBehaviour {
    public Animator[] transitionObjects;

    private void OnEnable()
    {
        GafManager.instance.DeactivateAct3GAF();
        MovementEffects.Timing.RunCoroutine(ActivateTransitionObjects(40.0f));          
    }

    IEnumerator<float> ActivateTransitionObjects(float delay)
    {
        yield return MovementEffects.Timing.WaitForSeconds(delay);

        for(int i = 0; i < transitionObjects.Length; ++i)
        {
            transitionObjects[i].enabled = true;
        }
    }
}
