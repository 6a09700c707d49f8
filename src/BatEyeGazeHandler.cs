using UnityEngine;

public class BatEyeGazeHandler : MonoBehaviour, IGazeEnterTriggerHandler {
	
	private Animator anim;
	private Renderer rend;

	void IGazeEnterTriggerHandler.HandleTrigger ()
    {
		anim.enabled = true;
		//vv Do not disable the disappearance handler, because doing so NEGATES the burn-in frame. This is, emphasis, NOT a blink.
		this.gameObject.GetComponent<GazeBasedTrigger> ().enabled = false;  
	}

	// Use this for initialization
	void Start () {
		anim = this.gameObject.GetComponent<Animator> ();
		rend = this.gameObject.GetComponent<Renderer> ();
		rend.enabled = false;
		anim.enabled = false;
	}
}
