/*
 * Plays a two-step gaze sequence in a cave scene. The first accepted gaze plays every ghoul clip
 * once, the second grows and plays the evil eye, and later gazes do nothing. Start hides every
 * clip, stores the eye's authored scale and then shrinks the eye to zero, and AnimateEvilEye lerps
 * back toward that stored scale. HandleTrigger drops gazes while the first ghoul clip or the eye
 * is still playing, and iterationCount advances only when a coroutine is launched.
 */
using System.Collections;
using System.Collections.Generic;
using GAF.Core;
using UnityEngine;
using MovementEffects;

public class Act3BackCaveGazeTriggerHandler : MonoBehaviour, IGazeEnterTriggerHandler
{
    public GAFBakedMovieClip[] ghouls;
    public GAFBakedMovieClip evilEye;
    /// <summary>
    /// Counts the steps already launched: 0 starts the ghouls, 1 starts the evil eye, and any other
    /// value is ignored.
    /// </summary>
    private int iterationCount;
    /// <summary>
    /// Holds the authored scale, captured in Start before the eye is shrunk to zero; the grow
    /// animation targets it.
    /// </summary>
    private Vector3 evilEyeScale;
    public float evilEyeAnimationDuration = 1.0f;

    void IGazeEnterTriggerHandler.HandleTrigger()
    {
        Debug.Log("Bang" + iterationCount);
        if (ghouls[0].isPlaying() || evilEye.isPlaying()) { return; }          
                
        if (iterationCount == 0)
        {
            MovementEffects.Timing.RunCoroutine(AnimateGhouls());
            iterationCount++;
        }
        else if(iterationCount == 1)
        {
            MovementEffects.Timing.RunCoroutine(AnimateEvilEye());
            iterationCount++;
        }
        
    }

    // Use this for initialization
    void Start ()
    {
        for (int i = 0; i < ghouls.Length; ++i)
        {
            ghouls[i].gameObject.SetActive(false);
        }
        evilEye.gameObject.SetActive(false);
        evilEyeScale = evilEye.transform.localScale;
        evilEye.transform.localScale *= 0.0f;
    }

    IEnumerator<float> AnimateGhouls()
    {
        // Every ghoul is hidden after the first clip's length, whatever the other clips' own
        // lengths are.
        float animationLength = ghouls[0].duration();

        for (int i = 0; i < ghouls.Length; ++i)
        {
            ghouls[i].gameObject.SetActive(true);
            ghouls[i].play();
        }

        yield return MovementEffects.Timing.WaitForSeconds(animationLength);

        for (int i = 0; i < ghouls.Length; ++i)
        {
            ghouls[i].gameObject.SetActive(false);
        }
    }
    
    IEnumerator<float> AnimateEvilEye()
    {  
        evilEye.gameObject.SetActive(true);
        evilEye.play();

        for (float elapsedTime = 0.0f; elapsedTime < evilEyeAnimationDuration; elapsedTime += Time.deltaTime)
        {
            // Normalized progress in [0,1); with the default 1 s duration, 0.25 s elapsed gives a
            // scale of a quarter of evilEyeScale.
            float time = elapsedTime / evilEyeAnimationDuration;
            evilEye.transform.localScale = Vector3.Lerp(Vector3.zero, evilEyeScale, time);
            yield return 0.0f;
        }

        evilEye.gameObject.SetActive(false);
    }
}
