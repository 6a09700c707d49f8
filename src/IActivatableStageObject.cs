/// <summary>
/// A contract for objects that can be switched on and can be accentuated.
/// </summary>
public interface IActivatableStageObject {
	void TurnOn();
	void Accentuate();
}
