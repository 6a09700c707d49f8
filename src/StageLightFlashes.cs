using UnityEngine;

[System.Serializable]
public struct FlashData
{
	public GameObject flashableObject;
	public Color colorStart;
	public Color colorEnd;
	public void Apply(float lerp)
	{
        flashableObject.GetComponent<SpriteRenderer>().color = Color.Lerp(colorStart, colorEnd, lerp);
    }
}

[System.Serializable]
public class Flashes
{
	public FlashData[] flashes;
	public float duration;
	public Ramp ramp = new Ramp();
	public void Update()
	{
		for (int i = 0; i < flashes.Length; i++)
		{
			flashes[i].Apply(ramp.uval(duration));
		}
		ramp.update(Time.deltaTime);
	}
};

[System.Serializable]
public struct FlashScript
{
	public Flashes[] choreography;
	public int idx;
	public  void Go()
	{
		choreography[idx].ramp.go();
		idx = (idx + 1) % choreography.Length;
	}
	public void Update()
	{
		for (int i = 0; i < choreography.Length; i++)
		{
			choreography[i].Update();
		}
	}
};

public class StageLightFlashes : MonoBehaviour, ITimelineTrackHandler
{
    public EventTracks TrackOnOff;	//when to turn the flashes on or off
    public EventTracks TrackEvents;	//when a flash pattern occurs

	public FlashScript flashChoreography;	//flashes to occur
	bool isEnabled;	//don't trigger flashes until it's enabled

	#region ITimelineTrackHandler implementation

	void ITimelineTrackHandler.HandleEvent (EventTracks track)
	{
        //turn on or off
        if (track == TrackOnOff)
        {
            isEnabled = !isEnabled;
            return;
        }

        //go to next pattern
		if(isEnabled && track == TrackEvents)
		{
			flashChoreography.Go();
		}
    }

    #endregion

    // Update is called once per frame
    void Update()
    {
        flashChoreography.Update();
    }
}
