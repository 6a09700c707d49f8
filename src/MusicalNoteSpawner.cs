/*
 * Spawns a random note prefab at parent's position on every oneEveryXEvents-th timeline event.
 */
using UnityEngine;

public class MusicalNoteSpawner : MonoBehaviour, ITimelineBasicHandler {
	public GameObject[] musicalNotePrefabs;
	public Transform parent;

	private int counter = 0;
	public int oneEveryXEvents = 4;

	#region ITimelineBasicHandler implementation
	void ITimelineBasicHandler.HandleEvent ()
	{
		// With the default 4, counter runs 1, 2, 3, 0, so the fourth, eighth and later calls
		// spawn; a value of 0 divides by zero.
		counter = (counter + 1) % oneEveryXEvents;
		if (counter == 0) {
			GameObject note = Instantiate (musicalNotePrefabs [Random.Range (0, musicalNotePrefabs.Length)]);
			note.transform.parent = this.transform;
			note.transform.position = parent.position;
		}
	}
	#endregion



}
