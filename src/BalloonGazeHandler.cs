/*
 * On gaze enter, fires the animator trigger named triggerName. On gaze exit, it removes this
 * object's GazeBasedTrigger component.
 */
using UnityEngine;

public class BalloonGazeHandler : MonoBehaviour, IGazeEnterTriggerHandler, IGazeExitTriggerHandler
{
	public Animator anim;
	public string triggerName;
	#region IGazeEnterTriggerHandler implementation

	void IGazeEnterTriggerHandler.HandleTrigger ()
	{
		anim.SetTrigger(triggerName);
	}

	#endregion

	#region IGazeExitTriggerHandler implementation

	void IGazeExitTriggerHandler.HandleTrigger ()
	{
		// Destroy removes the component at the end of the frame, not immediately.
		Destroy(gameObject.GetComponent<GazeBasedTrigger>());
	}
	#endregion
	// Use this for initialization
	void Start ()
	{
	
	}
}
