/*
 * Gathers the ParticleLifetimeAct2 component from each direct child of every assigned group at
 * Start. Whenever a timeline event arrives, it calls Flash on each of them.
 */
using UnityEngine;

public class AllParticleFlash : MonoBehaviour, ITimelineBasicHandler
{
	public GameObject[] particleGroups;
	ParticleLifetimeAct2[] flashing;

	#region ITimelineBasicHandler implementation

	void ITimelineBasicHandler.HandleEvent ()
	{
		for (int i = 0; i < flashing.Length; i++)
		{
			flashing[i].Flash();
		}
	}

	#endregion
	// Use this for initialization
	void Start ()
	{
		// Two passes over the groups: the first totals their direct children so the array is sized
		// exactly, and the second fills it in group and child order.
		int count = 0;
		for (int i = 0; i < particleGroups.Length; i++)
		{
			count += particleGroups[i].transform.childCount;
		}
		flashing = new ParticleLifetimeAct2[count];
		count = 0;
		for (int i = 0; i < particleGroups.Length; i++)
		{
			for (int j = 0; j < particleGroups[i].transform.childCount; j++)
			{
				flashing[count] = particleGroups[i].transform.GetChild(j).GetComponent<ParticleLifetimeAct2>();
				count++;
			}
		}
	}
}
