/*
 * Starts the flash choreography when the timeline track matching TrackEvents fires. Update hands
 * the renderers to the choreography every frame so it can advance and apply the flash.
 */
using UnityEngine;

public class StageMeshFlashes : MonoBehaviour, ITimelineTrackHandler
{
    public EventTracks TrackEvents;

    public StaticMeshFlashScript flashChoreography;
    public MeshRenderer[] renderers;

    void ITimelineTrackHandler.HandleEvent(EventTracks track)
    {
        if (track == TrackEvents)
        {
            flashChoreography.Go();
        }
    }

    void Update()
    {
        flashChoreography.Update(renderers);
    }
}
