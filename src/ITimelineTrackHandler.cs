/// <summary>
/// A contract that receives only the EventTracks value of an event.
/// </summary>
public interface ITimelineTrackHandler {
	void HandleEvent(EventTracks track);
}
