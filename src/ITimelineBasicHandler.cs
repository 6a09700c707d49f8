/// <summary>
/// A contract whose single HandleEvent method takes no arguments at all.
/// </summary>
public interface ITimelineBasicHandler {
	void HandleEvent();
}
