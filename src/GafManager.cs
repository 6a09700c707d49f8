/*
 * Keeps one scene-wide instance that owns the GAF animation objects for three acts, hides every
 * renderer in Awake, and exposes show and hide calls for each group. Showing a group mostly means
 * enabling its renderers and restarting each GAFBakedMovieClip at frame 1. Timed steps run as
 * MovementEffects coroutines, so callers return at once. Several methods index fixed slots, so the
 * Inspector arrays must hold enough entries for those indices.
 */
using System.Collections.Generic;
using UnityEngine;
using GAF.Core;
using GAF;
using GAF.Assets;
using MovementEffects;

public class GafManager : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake; a later copy destroys its own GameObject.
	/// </summary>
	public static GafManager instance;

	[Header("Act 1")]
	public GameObject[] act1;


    [Header("Act 2")]
    public GameObject[] startingGAF;
	public GameObject[] SoloGAF;
	public GameObject[] jumboGAF;
	public GameObject[] confettiGAF;


	[Header("Act 3")]
	public GameObject[] act3;
	public GameObject[] act3Gaze;

    void Awake(){
        if (instance == null)
            instance = this;
        else
            Destroy (this.gameObject);

		//Act1
		for (int i = 0; i < act1.Length; i++) {
			// Only renderers are turned off; the GameObjects stay active, so the Activate methods
			// just re-enable renderers.
			act1 [i].GetComponent<Renderer> ().enabled = false;
		}
		
        for (int i = 0; i < startingGAF.Length; i++){
			startingGAF [i].GetComponent<Renderer> ().enabled = false;
		}

		//SoloGAF
		for (int i = 0; i < SoloGAF.Length; i++) {
			SoloGAF [i].GetComponent<Renderer> ().enabled = false;
		}

		//jumboGAF
		for (int i = 0; i < jumboGAF.Length; i++) {
			jumboGAF [i].GetComponent<Renderer> ().enabled = false;
		}

		//confettiGAF
		for (int i = 0; i < confettiGAF.Length; i++) {
			confettiGAF [i].GetComponent<Renderer> ().enabled = false;
		}

		//Act3
		for (int i = 0; i < act3.Length; i++) {
			act3 [i].GetComponent<Renderer> ().enabled = false;
		}
		for (int i = 0; i < act3Gaze.Length; i++) {
			act3Gaze [i].GetComponent<Renderer> ().enabled = false;
		}

	}
		

    /// <summary>
    /// Only enables renderers; unlike the other activators it doesn't restart the clips.
    /// </summary>
    public void ActivateStartingGAF(){
        for (int i = 0; i < startingGAF.Length; i++) {
			startingGAF [i].GetComponent<Renderer> ().enabled = true;
		}
    }


	/// <summary>
	/// Runs 3.5 seconds after ActivateSoloGAF and deactivates the whole GameObject at SoloGAF[1],
	/// not just its renderer, so SoloGAF needs at least two entries.
	/// </summary>
	IEnumerator<float> DisableBrianLightning(){
		yield return MovementEffects.Timing.WaitForSeconds (3.5f);

		SoloGAF [1].gameObject.SetActive (false);
	}

	public void ActivateSoloGAF(){
		for (int i = 0; i < SoloGAF.Length; i++) {
			SoloGAF [i].GetComponent<Renderer> ().enabled = true;
			SoloGAF [i].GetComponent<GAFBakedMovieClip> ().gotoAndPlay (1);
		}
		MovementEffects.Timing.RunCoroutine (DisableBrianLightning ());
	}

	public void ActivateJumboGAF(){
		for (int i = 0; i < jumboGAF.Length; i++) {
			jumboGAF [i].GetComponent<Renderer> ().enabled = true;
			jumboGAF [i].GetComponent<GAFBakedMovieClip> ().gotoAndPlay (1);
		}
	}

	/// <summary>
	/// Hides the jumbo and solo groups together, by renderer only; their clips are not stopped.
	/// </summary>
	public void DeactivateSoloGAF(){
		for (int i = 0; i < jumboGAF.Length; i++) {
			jumboGAF [i].GetComponent<Renderer> ().enabled = false;
		}

		for (int i = 0; i < SoloGAF.Length; i++) {
			SoloGAF [i].GetComponent<Renderer> ().enabled = false;
		}
    }


	/// <summary>
	/// Act 3
	/// </summary>
	public void ActivateAct3GAF(){
		// Only the first act3 entry is shown, so act3 must not be empty.
		act3 [0].GetComponent<Renderer> ().enabled = true;
		act3 [0].GetComponent<GAFBakedMovieClip> ().gotoAndPlay (1);
	}

	/// <summary>
	/// Unlike the other deactivators, this also stops each act3 clip and turns off the act3Gaze
	/// GameObjects entirely rather than their renderers.
	/// </summary>
	public void DeactivateAct3GAF(){
		for (int i = 0; i < act3.Length; i++) {
			act3 [i].GetComponent<Renderer> ().enabled = false;
			act3 [i].GetComponent<GAFBakedMovieClip> ().stop ();
		}
		for (int i = 0; i < act3Gaze.Length; i++) {
			act3Gaze [i].SetActive (false);
		}
	}

	/// <summary>
	/// startDelay and delay are in seconds; the schedule is traced in ConfettiGAFCoroutine.
	/// </summary>
	public void ActivateConfettiGAF(float startDelay, float delay){
		
		MovementEffects.Timing.RunCoroutine (ConfettiGAFCoroutine(startDelay, delay));
	}

	public void DeActivateConfettiGAF(float delay){
		MovementEffects.Timing.RunCoroutine(DeactivateConfettiRoutine(delay));
	}

	/// <summary>
	/// Plays confettiGAF as two pairs, [0,1] then [2,3], three rounds each, so the array needs at
	/// least four entries. With startDelay 1 and delay 0.5, the first pair starts at 1 s and the
	/// second at 1.5 s. After delay*4 the first pair replays at 3.5 s and the second at 4 s, then
	/// again at 6 s and 6.5 s. Renderers are enabled only in the first round.
	/// </summary>
	IEnumerator<float> ConfettiGAFCoroutine(float startDelay, float delay){
		yield return MovementEffects.Timing.WaitForSeconds(startDelay);

		confettiGAF [0].GetComponent<Renderer> ().enabled = true;
		confettiGAF [0].GetComponent<GAFBakedMovieClip> ().gotoAndPlay (1);

		confettiGAF [1].GetComponent<Renderer> ().enabled = true;
		confettiGAF [1].GetComponent<GAFBakedMovieClip> ().gotoAndPlay (1);
		yield return MovementEffects.Timing.WaitForSeconds (delay);

		confettiGAF [2].GetComponent<Renderer> ().enabled = true;
		confettiGAF [2].GetComponent<GAFBakedMovieClip> ().gotoAndPlay (1);

		confettiGAF [3].GetComponent<Renderer> ().enabled = true;
		confettiGAF [3].GetComponent<GAFBakedMovieClip> ().gotoAndPlay (1);
		yield return MovementEffects.Timing.WaitForSeconds (delay * 4f);


		confettiGAF [0].GetComponent<GAFBakedMovieClip> ().gotoAndPlay (1);
		confettiGAF [1].GetComponent<GAFBakedMovieClip> ().gotoAndPlay (1);

		yield return MovementEffects.Timing.WaitForSeconds (delay);

		confettiGAF [2].GetComponent<GAFBakedMovieClip> ().gotoAndPlay (1);
		confettiGAF [3].GetComponent<GAFBakedMovieClip> ().gotoAndPlay (1);

		yield return MovementEffects.Timing.WaitForSeconds (delay * 4f);

		confettiGAF [0].GetComponent<GAFBakedMovieClip> ().gotoAndPlay (1);
		confettiGAF [1].GetComponent<GAFBakedMovieClip> ().gotoAndPlay (1);

		yield return MovementEffects.Timing.WaitForSeconds (delay);

		confettiGAF [2].GetComponent<GAFBakedMovieClip> ().gotoAndPlay (1);
		confettiGAF [3].GetComponent<GAFBakedMovieClip> ().gotoAndPlay (1);
	}

	/// <summary>
	/// Hides every confetti renderer after delay seconds, without stopping the clips or any running
	/// ConfettiGAFCoroutine.
	/// </summary>
	IEnumerator<float> DeactivateConfettiRoutine(float delay){
		yield return MovementEffects.Timing.WaitForSeconds (delay);
		for (int i = 0; i < confettiGAF.Length; i++) {
			confettiGAF [i].GetComponent<Renderer> ().enabled = false;
		}
	}
		
		



}
