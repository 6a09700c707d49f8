/*
 * Collects every SpriteRenderer under this object and keeps a same-length active list. Go gives
 * each light a 45% chance to be selected, packs the selected lights at the front and nulls the
 * rest.
 */
using UnityEngine;

public class LightPatternsFlashes : MonoBehaviour
{
	SpriteRenderer[] allLights;
	SpriteRenderer[] activeLights;
	public bool randomize = true;
	void Awake ()
	{
		SpriteRenderer[] all = transform.GetComponentsInChildren<SpriteRenderer>();
		activeLights = new SpriteRenderer[all.Length];
		allLights = all;
		// The active list starts as a copy of all lights, so every light counts as active until
		// the first Go.
		System.Array.Copy(all, activeLights, all.Length);
	}

	public SpriteRenderer[] getActiveLights ()
	{
		// Returns the live array, so callers see each later Go's changes.
		return activeLights;
	}
	
	public void Go ()
	{
		if(!randomize) return;
		int count = 0;
		for (int i = 0; i < allLights.Length; i++)
		{
			float chance = Random.Range(0.0f, 100.0f);
			if(chance < 45.0f)
			{
				activeLights[count++] = allLights[i];
			}
		}
		for (int i = count; i < activeLights.Length; i++)
		{
			activeLights[i] = null;
		}
	}
}
