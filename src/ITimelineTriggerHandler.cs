/// <summary>
/// A contract that receives only the EventTriggers value of an event.
/// </summary>
public interface ITimelineTriggerHandler {
	void HandleEvent(EventTriggers trigger);
}
