/*
 * Shows an animation while the camera yaw is inside the window between lhs and rhs. Crossing lhs
 * going right, or rhs going left, counts as entering the window; crossing the other bound counts
 * as leaving it. Each entry normally plays the loop clip. The entry made when the count of earlier
 * leaves equals timesSeenBeforeShot plays the one-shot clip instead. When that clip reaches frame
 * 65, it hands over to the loop.
 */
using UnityEngine;

public class AnimationCleverOneShotWithLoop : MonoBehaviour {

    public CameraAngleUpdater angle;
    /// <summary>
    /// Counts how many times the view has left the window. With timesSeenBeforeShot 2, the third
    /// entry plays the shot.
    /// </summary>
    private int currentObject;
    public float lhs; 
    public float rhs;
    private AnimLoopActivator loop, shot;
    public GameObject objectLoop, objectShot;
    public int timesSeenBeforeShot;

    bool crossedLoopThresholdRL(float value) {
        // Relies on CameraAngleUpdater having unwrapped yaw across 0/360, so a small head turn
        // never looks like a crossing.
        return angle.yaw < value && angle.prevYaw >= value;
    }

    bool crossedLoopThresholdLR(float value) {
        return angle.yaw > value && angle.prevYaw <= value;
    }
    
    void activate() {  
		if (currentObject == timesSeenBeforeShot) {
			shot.clip.gotoAndPlay (0);
			shot.rend.enabled = true;
        } else {
       		loop.clip.play();                
           	loop.rend.enabled = true;
       	}
    }

    void deactivate() {
		loop.clip.stop();		
		loop.rend.enabled = false;
		if (shot.rend.enabled) {
			shot.clip.stop ();
			shot.rend.enabled = false;
			// Deactivating the shot object and moving currentObject past timesSeenBeforeShot means
			// the shot plays only once.
			objectShot.SetActive (false);
		}
		currentObject++;
    }

    public void Start() {
        loop = new AnimLoopActivator();
        shot = new AnimLoopActivator ();

        loop.rend = objectLoop.GetComponent<Renderer>();        
        loop.clip = objectLoop.GetComponent<GAF.Core.GAFBakedMovieClip>();

		shot.rend = objectShot.GetComponent<Renderer>();        
		shot.clip = objectShot.GetComponent<GAF.Core.GAFBakedMovieClip>();
    }   
		
	void Update() {
		if (shot.rend.enabled) {
			// Checking a range of frames, not one frame number, still catches the hand-over if an
			// update lands on any frame from 65 to 72.
			if (shot.clip.currentFrameNumber >= 65 && shot.clip.currentFrameNumber < 73) {
				shot.clip.stop ();
				shot.rend.enabled = false;

				loop.clip.gotoAndPlay (1);
				loop.rend.enabled = true;
			}
		}

		// The sign of the yaw change picks which crossing counts as entering. A zero change is
		// handled as rightward movement.
		if (angle.yaw - angle.prevYaw >= 0) {
			if (crossedLoopThresholdLR(lhs)) {
		    	activate();        
			} else if (crossedLoopThresholdLR(rhs)) {
				deactivate();        
			}
		} else {
			if (crossedLoopThresholdRL(rhs)) {
				activate();        
			} else if (crossedLoopThresholdRL(lhs)) {
				deactivate();        
			}
		}
    }
}
