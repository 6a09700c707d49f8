/*
 * Each frame, sets the reflection's world y from the lower of the two feet and keeps its x and z.
 */
using UnityEngine;

public class FirstDancerReflectionCorrection : MonoBehaviour
{
	public Transform leftFoot;
	public Transform rightFoot;
	public Transform reflectionTransform;
	public float distance = 0.02f;
	private Vector3 positionCache;
	
	void Update ()
	{
		float overlap = Mathf.Min(leftFoot.position.y, rightFoot.position.y);
		float reflectionOverlap = -overlap;
		// Works out to 2 × lowest foot y − distance. A foot at 0.1 with distance 0.02 puts the
		// reflection at y = 0.18.
		float reflectionDistance = overlap - distance - reflectionOverlap;
		
		positionCache = reflectionTransform.position;
		positionCache.y = reflectionDistance;

		reflectionTransform.position = positionCache;
	}
}
