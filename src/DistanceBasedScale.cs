/*
 * Scales this object between scaleAtMinDist and scaleAtMaxDist according to how far the reference
 * is, measured horizontally, from a fixed centre at height 1.75.
 */
using UnityEngine;

public class DistanceBasedScale : MonoBehaviour {
    public Transform referenceTransform;

    private Vector3 referencePosition;
    public float maxDistance = 10;
    public float minDistance = 1;
    public float scaleAtMaxDist = 1.5f;
    public float scaleAtMinDist = 1f;

    private Vector3 worldCenter = new Vector3(0f, 1.75f, 0f);

    void Update() {
        if (referenceTransform == null) return;
        transform.localScale = Vector3.one;

        referencePosition = referenceTransform.position;
        referencePosition.y = worldCenter.y;

        var dist = Vector3.Distance(referencePosition, worldCenter);
        // With the defaults, a distance of 5.5 gives (5.5 - 1) / 9 = 0.5 and a scale of 1.25;
        // distances under 1 or over 10 are clamped.
        dist = Mathf.Clamp01((dist - minDistance) / (maxDistance - minDistance));

        var scl = Mathf.Lerp(scaleAtMinDist, scaleAtMaxDist, dist);


        transform.localScale = new Vector3(scl, scl, scl);
    }
}
