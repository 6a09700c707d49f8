/*
 * Evaluates Bézier curves by repeated linear interpolation. A quadratic is a lerp of two lerps,
 * and a cubic is a lerp of two quadratics that share h0 and h1. Vector3.Lerp clamps t to [0,1], so
 * these functions clamp too. Example: p0=0, h0=2, p1=0 on one axis at t=0.5 gives inner lerps 1
 * and 1, so the result is 1. The point properties feed the instance overloads.
 */
namespace UnityEngine
{
	public class CubicBezier
	{
		public Vector3 p0 { get; set; }
		public Vector3 h0 { get; set; }
		public Vector3 h1 { get; set; }
		public Vector3 p1 { get; set; }

		public static Vector3 Lerp (Vector3 p0, Vector3 h0, Vector3 h1, Vector3 p1, float t)
		{
			return Vector3.Lerp (QuadraticBezier.Lerp (p0, h0, h1, t), QuadraticBezier.Lerp (h0, h1, p1, t), t);
		}

		public static Vector3 Lerp (CubicBezier cubicBezier, float t)
		{
			return Vector3.Lerp (QuadraticBezier.Lerp (cubicBezier.p0, cubicBezier.h0, cubicBezier.h1, t), QuadraticBezier.Lerp (cubicBezier.h0, cubicBezier.h1, cubicBezier.p1, t), t);
		}
	}

	public class QuadraticBezier
	{
		public Vector3 p0 { get; set; }
		public Vector3 h0 { get; set; }
		public Vector3 p1 { get; set; }

		public static Vector3 Lerp (Vector3 p0, Vector3 h0, Vector3 p1, float t)
		{
			return Vector3.Lerp (Vector3.Lerp (p0, h0, t), Vector3.Lerp (h0, p1, t), t);
		}

		public static Vector3 Lerp (QuadraticBezier quadraticBezier, float t)
		{
			return Vector3.Lerp (Vector3.Lerp (quadraticBezier.p0, quadraticBezier.h0, t), Vector3.Lerp (quadraticBezier.h0, quadraticBezier.p1, t), t);
		}
	}
}
