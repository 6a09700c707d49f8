/*
 * Collects every BezierAnimator in this object's hierarchy at Start; StartFaceMovement then plays
 * each one, so it must run after Start.
 */
using UnityEngine;

public class Act5AnimationEvents : MonoBehaviour {

    private BezierAnimator[] bezierAnimators;

	// Use this for initialization
	void Start () {
        bezierAnimators = GetComponentsInChildren<BezierAnimator>();
	}

    void StartFaceMovement()
    {
        for (int i = 0; i < bezierAnimators.Length; ++i)
        {
            bezierAnimators[i].Play();
        }
    }
}
