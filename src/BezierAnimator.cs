/*
 * Moves animationTarget along the BezierSpline on the same object over duration seconds, running
 * one coroutine pass at a time. Start sets the starting direction and may call Play. Each Animate
 * pass eases elapsed time through a Timing curve into a spline parameter. At the end of a pass it
 * either starts a fresh pass, flipping direction for the alternate modes, or clears isPlaying.
 * elapsedTime is public so other components can follow progress.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BezierSpline))]
public class BezierAnimator : MonoBehaviour {
	
	public enum AnimationDirection{
		Normal,
		Reverse,
		Alternate,
		AlternateReverse
	};
	
	public enum TimingFunction{
		Linear,
		SineIn,
		SineOut,
		SineInOut
	}
	
	public Transform animationTarget;
	public float duration = 1.0f;
	/// <summary>
	/// -1 loops forever and 0 plays a single pass; a positive n is counted down once per finished
	/// pass, giving n+1 passes in all (2 gives three).
	/// </summary>
	public int loopCount = -1;
	public bool playOnAwake;
	
	public TimingFunction timingFunction;
	public AnimationDirection direction;
	
	public bool isPlaying { get; private set; }
	private BezierSpline bezierSpline;
	private bool reverse;
	
	public float elapsedTime { get; private set; }
	
	// Use this for initialization
	void Start () {
		bezierSpline = GetComponent<BezierSpline>();
		if(direction == AnimationDirection.Reverse || direction == AnimationDirection.AlternateReverse)
			reverse = true;
		if(playOnAwake)
			Play();
	}
	
	public void Play(){
		if(!isPlaying){
			StartCoroutine(Animate());
			isPlaying = true;
		}
	}
	
	private IEnumerator Animate(){
		elapsedTime = 0f;
		while(elapsedTime < duration){
			// The last step is clamped so elapsedTime lands exactly on duration, which makes the
			// final t exactly 1, or 0 when reversed.
			elapsedTime = (duration - elapsedTime > Time.deltaTime) ? elapsedTime + Time.deltaTime : duration;
			float actualT = reverse ? 1-elapsedTime/duration : elapsedTime/duration;
			float t = timingFunction == TimingFunction.Linear ? actualT :
					  timingFunction == TimingFunction.SineIn ? Timing.SineIn(actualT) :
					  timingFunction == TimingFunction.SineOut ? Timing.SineOut(actualT) : Timing.SineInOut(actualT);
			animationTarget.position = bezierSpline.GetPositionAtTime(t);
			yield return new WaitForEndOfFrame();
		}
		
		if(loopCount == -1 || loopCount > 0){
			if(direction == AnimationDirection.Alternate || direction == AnimationDirection.AlternateReverse)
				reverse = !reverse;
			// The next pass runs as a new coroutine while this one finishes, so isPlaying stays
			// true between passes.
			StartCoroutine(Animate());
			if(loopCount > 0)
				loopCount--;
		}else{
			isPlaying = false;
		}
		yield return 0;
	}
}
