/*
 * Lets several gaze targets share one ParticleColorSource. Gazing here sets the source's colour
 * and makes this object its spawn point.
 */
using UnityEngine;

public class GazeColorSampler : MonoBehaviour, IGazeEnterTriggerHandler, IGazeExitTriggerHandler
{
	public Color setParticleColor;
	public ParticleColorSource particleSource;

	#region IGazeEnterTriggerHandler implementation

	void IGazeEnterTriggerHandler.HandleTrigger ()
	{
		particleSource.particleColor = setParticleColor;
		particleSource.spawnPoint = gameObject;
	}

	#endregion

	#region IGazeExitTriggerHandler implementation

	void IGazeExitTriggerHandler.HandleTrigger ()
	{
		// The ownership check stops a late exit from this target from clearing a spawn point that
		// another target has just claimed.
		if (particleSource.spawnPoint == gameObject) {
			particleSource.particleColor = Color.white;
			particleSource.spawnPoint = null;
		}
	}

	#endregion
}
