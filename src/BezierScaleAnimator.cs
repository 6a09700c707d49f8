/*
 * Each frame, sets the BezierAnimator target's scale between its scale at Start and targetScale by
 * the linear progress elapsedTime/duration, ignoring easing and direction.
 */
using UnityEngine;

[RequireComponent (typeof (BezierAnimator))]
public class BezierScaleAnimator : MonoBehaviour {
	private BezierAnimator bezierAnimator;
	public Vector3 targetScale;
	private Vector3 defaultScale;

	// Use this for initialization
	void Start () {
		bezierAnimator = GetComponent<BezierAnimator>();
		defaultScale = bezierAnimator.animationTarget.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		bezierAnimator.animationTarget.localScale = Vector3.Lerp(defaultScale, targetScale, bezierAnimator.elapsedTime/bezierAnimator.duration);
	}
}
