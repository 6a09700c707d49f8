/// <summary>
/// A contract for objects that can be switched off, as RendererDeactivator is.
/// </summary>
public interface IDisactivatableObject {
	void TurnOff();
}
