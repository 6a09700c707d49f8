/*
 * Easing curves that map progress t in [0,1] to eased progress, clamping t outside that range to 0
 * or 1; the sine curves drive BezierAnimator. Examples: SineInOut(0.5) = (sin 0 + 1)/2 = 0.5;
 * SineIn(0.5) = sin(-π/4) + 1 ≈ 0.293; CubicOut(0.5) = 0.875.
 */
using UnityEngine;

public class Timing{
	public static float SineOut(float t){
		if(t > 1.0f)
			return 1.0f;
		if(t < 0.0f)
			return 0.0f;
		return Mathf.Sin(t * Mathf.PI/2);
	}
	
	public static float SineIn(float t){
		if(t > 1.0f)
			return 1.0f;
		if(t < 0.0f)
			return 0.0f;
		return Mathf.Sin((t * (Mathf.PI/2)) - Mathf.PI/2) + 1;
	}
	
	public static float SineInOut(float t){
		if(t > 1.0f)
			return 1.0f;
		if(t < 0.0f)
			return 0.0f;
		return (Mathf.Sin((t * 2.0f - 1.0f) * (Mathf.PI/2))+1.0f)/2.0f;
	}
	
	public static float CubicOut(float t){
		if(t > 1.0f)
			return 1.0f;
		if(t < 0.0f)
			return 0.0f;
		t = t - 1;
		return (t * t * t + 1);
	}
	
	public static float CubicIn(float t){
		if(t > 1.0f)
			return 1.0f;
		if(t < 0.0f)
			return 0.0f;
		return t * t * t;
	}
}
