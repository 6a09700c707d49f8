/*
 * Holds shared math constants: a full turn in radians, asin(1), which is π/2, and acos(1), which
 * is 0.
 */
using UnityEngine;

public struct CurCon
{
    public static float TWOPI = 2 * Mathf.PI + 0.0f;
    public static float ASIN1 = Mathf.Asin(1);
    public static float ACOS1 = Mathf.Acos(1);
}
