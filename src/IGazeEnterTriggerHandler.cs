/// <summary>
/// A contract that exposes one parameterless HandleTrigger method for gaze-enter handling.
/// </summary>
public interface IGazeEnterTriggerHandler {
	void HandleTrigger();
}
