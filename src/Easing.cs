/*
 * Static easing curves turn elapsed time t over duration d into progress, 0 at t = 0 and 1 at t =
 * d; Back and Elastic overshoot that range. Compute casts a CurEaseNames value to an index into
 * the list built by the static constructor, so the enum's numbering must follow the insertion
 * order. Callers should keep t within [0, d] and d above zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class Easing {
	public delegate float EaseFunction(float t, float d);
	public static List<EaseFunction> functions;
	
	static Easing () {
		// Entries come in in, out and in-out groups per curve family; reordering these lines
		// changes what each CurEaseNames value selects.
		functions = new List<EaseFunction>(30);
		functions.Add (easeInQuad);
		functions.Add (easeOutQuad);
		functions.Add (easeInOutQuad);
		functions.Add (easeInCubic);
		functions.Add (easeOutCubic);
		functions.Add (easeInOutCubic);
		functions.Add (easeInQuart);
		functions.Add (easeOutQuart);
		functions.Add (easeInOutQuart);
		functions.Add (easeInQuint);
		functions.Add (easeOutQuint);
		functions.Add (easeInOutQuint);
		functions.Add (easeInSine);
		functions.Add (easeOutSine);
		functions.Add (easeInOutSine);
		functions.Add (easeInExpo);
		functions.Add (easeOutExpo);
		functions.Add (easeInOutExpo);
		functions.Add (easeInCirc);
		functions.Add (easeOutCirc);
		functions.Add (easeInOutCirc);
		functions.Add (easeInBack);
		functions.Add (easeOutBack);
		functions.Add (easeInOutBack);
		functions.Add (easeInBounce);
		functions.Add (easeOutBounce);
		functions.Add (easeInOutBounce);
		functions.Add (easeInElastic);
		functions.Add (easeOutElastic);
		functions.Add (easeInOutElastic);
	}

	public static float Compute(float t, float d, CurEaseNames f) {
		return functions [(int)f] (t, d);
	}

	/// <summary>
	/// Example: t = 1, d = 2 gives 0.5 squared, 0.25.
	/// </summary>
	public static float easeInQuad(float t, float d) {
    	float tt = t / d;
    	return tt * tt;
	}
	
	public static float easeOutQuad(float t, float d) {
    	float tt = t / d;
		// Mirrored quadratic: tt = 0.5 gives -0.5 * -1.5 = 0.75.
		return -tt * (tt - 2);
	}
	
	public static float easeInOutQuad(float t, float d) {
    	// In-out forms rescale t so the first half of d spans tt 0..1 and the second spans 1..2,
    	// with each half covering half the output. Example: t = 3, d = 4 gives tt = 1.5, shifted
    	// to 0.5, so -0.5 * (0.5 * -1.5 - 1) = 0.875.
    	float tt = t / (d * 0.5f);
		if (tt < 1) {
			return 0.5f * tt * tt;
		}
		tt = tt - 1;
   		return -0.5f * (tt * (tt - 2) - 1);
	}
	
	public static float easeInCubic(float t, float d) {
    	float tt = t / d;
    	return tt * tt * tt;
	}
	
	public static float easeOutCubic(float t, float d) {
    	float tt = t / d - 1;
	    return tt * tt * tt + 1;    	
	}
	
	public static float easeInOutCubic(float t, float d) {
    	float tt = t / (d * 0.5f);
		if (tt < 1) {
			return 0.5f * tt * tt * tt;
		}
		tt = tt - 2;
		return 0.5f * (tt * tt * tt + 2);
	}
	
	public static float easeInQuart(float t, float d) {
    	float tt = t / d;
        return tt * tt * tt * tt;
	}
	
	public static float easeOutQuart(float t, float d) {
    	float tt = t / d - 1;
        return -(tt * tt * tt * tt - 1);
	}
	
	public static float easeInOutQuart(float t, float d) {
    	float tt = t / (d * 0.5f);
		if (tt < 1) {
			return 0.5f *   tt * tt * tt * tt;
		}
		tt = tt - 2;
		return -0.5f * (tt * tt * tt * tt - 2);
	}
	
	public static float easeInQuint(float t, float d) {
    	float tt = t / d;
        return tt * tt * tt * tt * tt;
	}
	
	public static float easeOutQuint(float t, float d) {
    	float tt = t / d - 1;
        return (tt * tt * tt * tt * tt + 1);
	}
	
	public static float easeInOutQuint(float t, float d) {
    	float tt = t / (d * 0.5f);
		if (tt < 1) {
			return 0.5f *   tt * tt * tt * tt * tt;
		}
		tt = tt - 2;
		return 0.5f * (tt * tt * tt * tt * tt + 2);
	}
	
	public static float easeInSine(float t, float d) {
    	return -1.0f * Mathf.Cos(t / d * (Mathf.PI * 0.5f)) + 1.0f;
	}
	
	public static float easeOutSine(float t, float d) {
    	return Mathf.Sin(t / d * (Mathf.PI * 0.5f));
	}

	public static float easeInOutSine(float t, float d) {
    	return -0.5f * (Mathf.Cos(Mathf.PI * t / d) - 1.0f);
	}
	
	public static float easeInExpo(float t, float d) {
    	// The formula alone gives 2^-10 at t = 0, so the start is snapped to exactly 0.
    	if (Mathf.Abs(t - 0.0f) < 0.00001f) {
			return 0.0f;
		}
		return Mathf.Pow(2.0f, 10.0f * (t / d - 1.0f));
	}
	
	public static float easeOutExpo(float t, float d) {
    	// Likewise 1 - 2^-10 at t = d is snapped to exactly 1, with a looser tolerance of 0.0001.
    	if (Mathf.Abs(t - d) < 0.0001f) {
			return 1.0f;
		}
		return (-Mathf.Pow(2.0f, -10.0f * t / d) + 1.0f);
	}

	public static float easeInOutExpo(float t, float d) {
    	if (Mathf.Abs(t - 0.0f) < 0.00001f) {
			return 0.0f;
		}
		if (Mathf.Abs(t - d) < 0.00001f) {
			return 1.0f;
		}
		float tt = t / (d * 0.5f);
		if (tt < 1) {
			return 0.5f * Mathf.Pow(2.0f, 10.0f * (tt - 1.0f));
		}
    	return 0.5f * (-Mathf.Pow(2.0f, -10.0f * (tt - 1.0f)) + 2.0f);
	}
	
	public static float easeInCirc(float t, float d) {
    	// t outside [0, d] makes the value under the square root negative, giving NaN.
    	float tt = t / d;
    	return -1.0f * (Mathf.Sqrt(1.0f - tt * tt) - 1.0f);
	}

	public static float easeOutCirc(float t, float d) {
    	float tt = t / d - 1;
		return Mathf.Sqrt(1.0f - tt * tt);
	}
	
	public static float easeInOutCirc(float t, float d) {
    	float tt = t / (d * 0.5f);
		if (tt < 1) {
			return -0.5f *    (Mathf.Sqrt(1.0f - tt * tt) - 1.0f);
		}
		tt = tt - 2;
		return 0.5f * (Mathf.Sqrt(1.0f - tt * tt) + 1.0f);
	}
	
	public static float easeInElastic(float t, float d) {
		if (Mathf.Abs(t - 0.0f) < 0.00001f) {
			return 0f;
		}
		else if (Mathf.Abs(t - d) < 0.00001f) {
			return 1f;
		}
		var tt = t / d;
		var period = d * 0.3f;
		// Asin(1) is pi/2, so s is a quarter of the period; at t = d the sine term is -1 and the
		// result lands on 1.
		var s = Mathf.Asin (1) * period / (Mathf.PI * 2);
		// tt -= 1 runs inside the Pow argument, and C# evaluates left to right, so the Sin term
		// already uses the shifted tt.
		return -(Mathf.Pow(2, 10 * (tt -= 1)) * Mathf.Sin((tt * d - s) * (2 * Mathf.PI) / period));
	}

	public static float easeOutElastic(float t, float d) {
		if (Mathf.Abs(t - 0.0f) < 0.00001f) {
			return 0f;
		}
		else if (Mathf.Abs(t - d) < 0.00001f) {
			return 1f;
		}
		var tt = t / d;
		var period = d * 0.3f;
		var s = Mathf.Asin (1) * period / (Mathf.PI * 2);
		// At tt = 0 the sine term is -1, so the curve starts at 0, and the 2^(-10 tt) factor then
		// damps the wobble toward 1.
		return Mathf.Pow(2,-10*tt) * Mathf.Sin((tt*d-s)*(2*Mathf.PI)/period) + 1;
	}
	
	public static float easeInOutElastic (float t, float d) {
		if (Mathf.Abs(t - 0.0f) < 0.00001f) {
			return 0f;
		}
		else if (Mathf.Abs(t - d) < 0.00001f) {
			return 1f;
		}
		var tt = t / (d * 0.5f);
		var period = d * 0.3f;
		var s = Mathf.Asin (1) * period / (Mathf.PI * 2);
		if (tt < 1) {
			return -.5f*(Mathf.Pow(2,10*(tt-=1)) * Mathf.Sin( (tt* d - s)*(2*Mathf.PI)/period ));
		}
		return Mathf.Pow(2,-10*(tt-=1)) * Mathf.Sin( (tt*d-s)*(2*Mathf.PI)/period  )*.5f + 1;
	}
		
	public static float easeInBack(float t, float d) {
		var tt = t / d;
		// s sets the overshoot: tt = 0.5 gives 0.25 * (2.777 * 0.5 - 1.777), about -0.097, so the
		// value dips below 0 first.
		var s = 1.777f;
		return tt * tt * ((s + 1) * tt - s);
	}
	
	public static float easeOutBack(float t, float d) {
		var tt = t / d - 1;
		var s = 1.777f;
		return tt * tt * ((s + 1) * tt + s) + 1;
	}
	
	public static float easeInOutBack(float t, float d) {
		var tt = t / (d * 0.5f);
		var s = 1.777f;
		var s2 = s * 1.525f;
		if (tt < 1) {
			return 0.5f * (tt * tt * ((s2 + 1) * tt - s2));
		}
		tt -= 2;
		return 0.5f * (tt * tt * ((s2 + 1) * tt + s2) + 2);
	}
	
	public static float easeInBounce(float t, float d) {
        // Plays the out-bounce backwards and flips it: t = 0 reads easeOutBounce at d, which is 1,
        // and returns 0.
        return 1 - easeOutBounce(d - t, d);
    }

	public static float easeOutBounce(float t, float d) {
    	// Four parabolic arcs split at 1/2.75, 2/2.75 and 2.5/2.75 of the duration; later arcs dip
    	// back only to 0.75, 0.9375 and 0.984375. At tt = 1: 7.5625 * (0.125 / 2.75)^2 + 0.984375
    	// = 1.
    	var tt = t / d;
        if (tt < (1 / 2.75f)) {
            return (7.5624f * tt * tt);
        }               
        else if (tt < (2 / 2.75f)) {
        	tt -= (1.5f / 2.75f);
            return (7.5624f * tt * tt + 0.75f);
        }
        else if (tt < (2.5f / 2.75f)) {
        	tt -= (2.25f / 2.75f);
            return (7.5625f * tt * tt + 0.9375f);
        }
        else {
			tt -= (2.625f / 2.75f);
            return (7.5625f * tt * tt + 0.984375f);
        }
	}
	
	public static float easeInOutBounce(float t, float d) {
        // The first half runs easeInBounce at double speed into 0..0.5 and the second runs
        // easeOutBounce into 0.5..1; t = d / 2 gives exactly 0.5.
        if (t < d * 0.5f) {
            return easeInBounce(t * 2, d) * 0.5f;
        }
        else {
            return easeOutBounce(t * 2 - d, d) * 0.5f + 0.5f;
        }
	}
	
}
