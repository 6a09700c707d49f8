/*
 * Flashes a changing subset of lights through a list of colour ramps. StaticFlashScript holds the
 * list, an index and one Ramp: Go restarts the ramp and moves to the next entry, and Update lerps
 * that entry's colorStart to colorEnd over its duration, then stops writing until the next Go.
 * StageLightFlashes1 drives this from a timeline track and picks a new active light set before
 * each flash. StaticMeshFlashScript does the same for the shared material of the first
 * MeshRenderer it is given.
 */
using UnityEngine;

[System.Serializable]
public struct StaticFlashData
{
	public Color colorStart;
	public Color colorEnd;
	public Color get (float lerp)
	{
		return Color.Lerp(colorStart, colorEnd, lerp);
	}
}

[System.Serializable]
public struct StaticFlashes
{
	public StaticFlashData flashes;
	public float duration;
    Color set;
	public void Update(SpriteRenderer[] objectsToFlash, float val)
	{
        set = flashes.get(val);
		for (int i = 0; i < objectsToFlash.Length; i++)
		{
			// Stops at the first null, matching the packed layout in which LightPatternsFlashes
			// puts selected lights first.
			if(objectsToFlash[i] != null)
				objectsToFlash[i].color = set;
			else
				break;
		}
	}
};

[System.Serializable]
public class StaticFlashScript
{
	public StaticFlashes[] choreography;
	public int idx;
	public Ramp ramp = new Ramp();
	public  void Go()
	{
		ramp.go();
		// Update reads choreography[idx] after this, so the first Go plays entry 1; entry 0 plays
		// only from the initial zero time before any Go. With 3 entries, idx runs 0, 1, 2, 0.
		idx = (idx + 1) % choreography.Length;
	}
	public void Update(SpriteRenderer[] objectToFlash)
	{
		// Once the ramp passes the entry's duration nothing more is written, so the lights keep
		// the last colour applied.
		if(ramp.time > choreography[idx].duration)
			return;
		// Example: with duration 0.5, 0.25 seconds after Go gives uval 0.5, halfway between
		// colorStart and colorEnd.
		choreography[idx].Update(objectToFlash, ramp.uval(choreography[idx].duration));
		ramp.update(Time.deltaTime);
	}
};

public class StageLightFlashes1 : MonoBehaviour, ITimelineTrackHandler
{
    public EventTracks TrackEvents;

    public StaticFlashScript flashChoreography;
	public LightPatternsFlashes patterns;
	#region ITimelineTrackHandler implementation

	void ITimelineTrackHandler.HandleEvent (EventTracks track)
	{
		if(track == TrackEvents)
		{
			// Picking new lights before Go means each flash starts on a new subset.
			patterns.Go();
			flashChoreography.Go();
		}
    }

    #endregion
 
	// Update is called once per frame
	void Update ()
	{
		flashChoreography.Update(patterns.getActiveLights());
	}
};


[System.Serializable]
public class MeshFlashes
{
	public StaticFlashData flashes;
	public float duration;
	public void Update(MeshRenderer[] objectsToFlash, float val)
	{
        Color set = flashes.get(val);
		// Only objectsToFlash[0] is used, and because it writes sharedMaterial, every renderer
		// sharing that material changes.
		objectsToFlash[0].sharedMaterial.color = set;
	}
}

[System.Serializable]
public class StaticMeshFlashScript
{
	public MeshFlashes[] choreography;
	public int idx;
	public Ramp ramp = new Ramp();
	public  void Go()
	{
		ramp.go();
		idx = (idx + 1) % choreography.Length;
	}
	public void Update(MeshRenderer[] objectToFlash)
	{
		if(ramp.time > choreography[idx].duration)
			return;
		choreography[idx].Update(objectToFlash, ramp.uval(choreography[idx].duration));
		ramp.update(Time.deltaTime);
	}
};
