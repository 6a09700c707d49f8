/*
 * Each time the object is enabled, the GAF movie clip starts playing after delay seconds. On
 * disable the pending start is cancelled and the clip is stopped at frame 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GAF.Core;

[RequireComponent(typeof(GAFBakedMovieClip))]
public partial class GAFMovieBRUtil : MonoBehaviour {

	public float delay;
    private GAFBakedMovieClip _movieClip;
    private IEnumerator<float> playVid;

    void OnEnable() {
        playVid = MovementEffects.Timing.RunCoroutine(PlayVid());
    }

    void OnDisable() {
        // The kept coroutine handle is killed here, so disabling the object before the delay ends
        // keeps the clip from starting later.
        MovementEffects.Timing.KillCoroutine(playVid);
        movieClip.gotoAndStop(1);
    }

    private IEnumerator<float> PlayVid()
    {
        yield return MovementEffects.Timing.WaitForSeconds(delay);

        movieClip.play();
    }
}
