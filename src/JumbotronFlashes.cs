/*
 * On the configured track, picks a new set of active lights and starts the next static flash. Each
 * frame it colours the active lights, either through the choreography or, with useGuitar set, by
 * darkening the first entry's start colour toward black.
 */
using UnityEngine;

public class JumbotronFlashes : MonoBehaviour, ITimelineTrackHandler
{
    public EventTracks TrackEvents;

	public StaticFlashScript flashChoreography;
	public LightPatternsFlashes patterns;
	public bool useGuitar;
	public TimelineDescriptors tml;

	#region ITimelineTrackHandler implementation

	void ITimelineTrackHandler.HandleEvent (EventTracks track)
	{
		if(track == TrackEvents)
		{
			patterns.Go();
			flashChoreography.Go();
		}
    }

    #endregion

    Color set;
	// Update is called once per frame
	void Update () 
	{
		if(useGuitar)
		{
			SpriteRenderer[] arr = patterns.getActiveLights();
			// A Guitar value of 0 keeps colorStart and 1 gives black; the loop stops at the first
			// null because selected lights are packed at the front.
			set = Color.Lerp(flashChoreography.choreography[0].flashes.colorStart, Color.black, tml.Guitar);
			for (int i = 0; i < arr.Length; i++)
			{
				if (arr[i] == null)
				{
					break;
				}
				arr[i].color = set;
			}
		}
		else
		{
			flashChoreography.Update(patterns.getActiveLights());
		}
	}
}
