/*
 * Keeps the first child Renderer hidden until gaze enters. Then it shows the renderer, fires Play
 * on the first child Animator and disables this object's GazeBasedTrigger so this happens once.
 */
using UnityEngine;

// Triggers the spine object on gaze trigger enter
public class SpineGazeHandler : MonoBehaviour, IGazeEnterTriggerHandler
{
	private Animator spineAnim;
	private Renderer rndr;
	private GazeBasedTrigger gbt;

	#region IGazeEnterTriggerHandler implementation

	void IGazeEnterTriggerHandler.HandleTrigger ()
	{
		rndr.enabled = true;
		spineAnim.SetTrigger("Play");
		gbt.enabled = false;
	}

	#endregion
	// Use this for initialization
	void Start ()
	{
		// GetComponentInChildren also searches this object itself, so components here are found
		// first.
		spineAnim = gameObject.GetComponentInChildren<Animator>();
		rndr = gameObject.GetComponentInChildren<Renderer>();
		rndr.enabled = false;
		gbt = gameObject.GetComponent<GazeBasedTrigger>();
	}
}
