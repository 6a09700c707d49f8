/// <summary>
/// A contract that receives both the EventTriggers value and the EventTracks value of an event.
/// </summary>
public interface ITimelineEventHandler {
	void HandleEvent(EventTriggers trigger, EventTracks track);
}
