/*
 * On each timeline event, spawns a heart under this object at a random point within 1.5 units, on
 * each axis, of parent's position.
 */
using UnityEngine;

public class HeartSpawner : MonoBehaviour, ITimelineBasicHandler {
	public GameObject heartPrefab;
	public Transform parent;

	#region ITimelineBasicHandler implementation
	void ITimelineBasicHandler.HandleEvent ()
	{
		GameObject heart = Instantiate (heartPrefab);
		heart.transform.parent = this.transform;
		heart.transform.position = new Vector3 (
			parent.position.x + Random.Range (-1.5f, 1.5f),
			parent.position.y + Random.Range (-1.5f, 1.5f),
			parent.position.z + Random.Range (-1.5f, 1.5f)
		);
	}
	#endregion
}
