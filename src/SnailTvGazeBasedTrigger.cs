using UnityEngine;

// Triggers snailTv Rotation on given hit
[RequireComponent(typeof(GazeBasedTrigger))]
public class SnailTvGazeBasedTrigger : MonoBehaviour, IGazeEnterTriggerHandler
{
	public Rotate rotateComponent;

	#region IGazeEnterTriggerHandler implementation

	void IGazeEnterTriggerHandler.HandleTrigger ()
	{
		rotateComponent.enabled = true;
		// Turn off gaze trigger permanently after triggering once
		GetComponent<GazeBasedTrigger>().enabled = false;
	}

	#endregion


}
