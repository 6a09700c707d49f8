/*
 * Each frame, while the clip's renderer is on and the clip is in frames 65 to 72, stops and hides
 * the clip. It then plays the idle clip from frame 1 with its renderer shown.
 */
using UnityEngine;
using GAF.Core;

public class RobotArmSkeletonHandler : MonoBehaviour {

    public GAFBakedMovieClip clip, idle;
    private Renderer clipRend;
    
	// Use this for initialization
	void Start () {
        clipRend = clip.GetComponentInChildren<Renderer>();
    }
	
	// Update is called once per frame
	void Update () {
        if (clipRend.enabled && clip.currentFrameNumber > 64 && clip.currentFrameNumber < 73) {
            clip.stop();
            clipRend.enabled = false;
            idle.gotoAndPlay(1);
            idle.GetComponentInChildren<Renderer>().enabled = true;
        }
	}
}
