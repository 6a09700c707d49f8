using UnityEngine;
using GAF.Core;

// Turns the renderer on and plays a GAF animation on gaze enter, unless it is already playing
public class TriggerGAFOnGaze : MonoBehaviour, IGazeEnterTriggerHandler
{
	private GAFBakedMovieClip clip;

	#region IGazeEnterTriggerHandler implementation

	void IGazeEnterTriggerHandler.HandleTrigger ()
	{
		if (clip.isPlaying())
		{
			return;
		}
		GetComponentInChildren<Renderer>().enabled = true;
		clip.gotoAndPlay(1);
	}

	#endregion
		// Use this for initialization
		void Start ()
		{
			clip = GetComponentInChildren<GAFBakedMovieClip> ();
		}


}
