using UnityEngine;
using GAF.Core;

public class SkeletonSwingController : MonoBehaviour {

    GAFBakedMovieClip clip;
    Renderer rend;

    // Use this for initialization
    void Start () {
        clip = GetComponentInChildren<GAFBakedMovieClip>();
        rend = GetComponentInChildren<Renderer>();
    }

    // Update is called once per frame
    void Update () {

        if (!rend.enabled) { return; }

        if(clip.currentFrameNumber == clip.getFramesCount())
        {
            rend.enabled = false;
        }

	}
}
