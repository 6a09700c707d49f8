/// <summary>
/// Has the same shape as IGazeEnterTriggerHandler: one parameterless HandleTrigger method.
/// </summary>
public interface IGazeExitTriggerHandler {
	void HandleTrigger();
}
