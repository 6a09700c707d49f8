/*
 * Each frame, while target is set, copies the chosen axes from target onto this transform: world
 * position components, world Euler angles one component at a time, and local scale. Unchecked axes
 * keep this object's own values.
 */
using UnityEngine;

public class MatchTransform : MonoBehaviour {

    public Transform target;

    public bool matchTargetPositionX;
    public bool matchTargetPositionY;
    public bool matchTargetPositionZ;
    public bool matchTargetRotationX;
    public bool matchTargetRotationY;
    public bool matchTargetRotationZ;
    public bool matchTargetScaleX;
    public bool matchTargetScaleY;
    public bool matchTargetScaleZ;

	// Update is called once per frame
	void Update () {
        if (target != null)
        {
            var v = transform.position;
            if (matchTargetPositionX)
                v.x = target.position.x;
            if (matchTargetPositionY)
                v.y = target.position.y;
            if (matchTargetPositionZ)
                v.z = target.position.z;
            transform.position = v;

            // Euler components are copied separately, so mixing axes from two rotations can give
            // an orientation that neither had. Unity may also report equal rotations with
            // different angle values.
            var r = transform.eulerAngles;
            if (matchTargetRotationX)
                r.x = target.eulerAngles.x;
            if (matchTargetRotationY)
                r.y = target.eulerAngles.y;
            if (matchTargetRotationZ)
                r.z = target.eulerAngles.z;
            transform.eulerAngles = r;

            // Scale is local on both sides, so neither object's parent scale is taken into
            // account.
            var s = transform.localScale;
            if (matchTargetScaleX)
                s.x = target.localScale.x;
            if (matchTargetScaleY)
                s.y = target.localScale.y;
            if (matchTargetScaleZ)
                s.z = target.localScale.z;
            transform.localScale = s;
        }
    }
}
