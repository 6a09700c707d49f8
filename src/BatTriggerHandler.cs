/*
 * On gaze entry it starts a bat flock once: each child Animator is set flying in turn with a
 * random pause, and when all are airborne the spline movers found on those same bats start their
 * paths. SetBatsIdling clears the guard and sets every Animator back to not flying, so the next
 * gaze can trigger again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BatTriggerHandler : MonoBehaviour, IGazeEnterTriggerHandler {
    public bool triggered;

    public Animator[] childBatAnimators;
    private List<SWS.splineMove> childBatSplineAnimators = new List<SWS.splineMove>();

    void IGazeEnterTriggerHandler.HandleTrigger() {
        if (triggered) {
            return;
        }

        triggered = true;

        MovementEffects.Timing.RunCoroutine(SetBatsFlying());
    }

    /// <summary>
    /// Only bats with a splineMove component get path movement; the others just play the flying
    /// animation.
    /// </summary>
    private void Start() {
        foreach(var batAnimator in childBatAnimators) {
            var spline = batAnimator.GetComponent<SWS.splineMove>();
            if(spline != null) {
                childBatSplineAnimators.Add(spline);
            }
        }
    }

    private IEnumerator<float> SetBatsFlying() {
        // Fly up off ceiling
        for (int i = 0; i < childBatAnimators.Length; i++) {
            childBatAnimators[i].SetBool("Flying", true);

            // Delay between different bats
            yield return MovementEffects.Timing.WaitForSeconds(Random.Range(0.2f, 0.5f));
        }

        // Fly around once all on the move
        for(int i = 0; i < childBatSplineAnimators.Count; i++) {
            childBatSplineAnimators[i].StartMove();
        }
    }

    public void SetBatsIdling() {
        triggered = false;

        for (int i = 0; i < childBatAnimators.Length; i++) {
            childBatAnimators[i].SetBool("Flying", false);
        }
    }

}
