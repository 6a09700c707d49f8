/// <summary>
/// A serializable group that holds an array of renderer and baked-clip pairs.
/// </summary>
[System.Serializable]
public class AnimGroupLoopActivator {
	public AnimLoopActivator[] groupLoops;
}
