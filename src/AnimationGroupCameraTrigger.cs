/*
 * Steps through objects one per visit to the yaw window between lhs and rhs. Entering the window
 * plays the current object's loop and shows its renderer. Leaving the window stops it, hides it
 * and moves on to the next index, wrapping around to the first.
 */
using UnityEngine;

public class AnimationGroupCameraTrigger : MonoBehaviour {

	public CameraAngleUpdater angle;
	private int currentObject;
	public float lhs; 
	public float rhs;
	private AnimLoopActivator[] loops;
	public GameObject[] objects;

	bool crossedLoopThresholdRL(float value) {
		return angle.yaw < value && angle.prevYaw >= value;
	}

	bool crossedLoopThresholdLR(float value) {
		return angle.yaw > value && angle.prevYaw <= value;
	}

	void activate() {

		// A null slot is a gap in the cycle: nothing plays, but leaving the window still moves
		// past it.
		if (objects [currentObject] == null)
			return;
		
		loops[currentObject].clip.play();
		loops[currentObject].rend.enabled = true;
	}

	void deactivate() {
		if (objects [currentObject] == null) {
			// Modulo wraps the index. With 3 objects, the fourth exit goes back to index 0.
			currentObject = (currentObject + 1) % loops.Length;		
			return;
		}

		loops[currentObject].clip.stop();		
		loops[currentObject].rend.enabled = false;
		currentObject = (currentObject + 1) % loops.Length;
	}

	public void Start() {


		// Slots whose object is null get no renderer or clip, so activate and deactivate check
		// objects before using loops.
		loops = new AnimLoopActivator[objects.Length];
		for (int i = 0; i < objects.Length; ++i) {
			if (objects [i] != null) {				
				loops[i].rend = objects[i].GetComponent<Renderer>();        
				loops[i].clip = objects[i].GetComponent<GAF.Core.GAFBakedMovieClip>();
			}			
		}
	}   

	void Update() {

        if (angle.yaw - angle.prevYaw >= 0)
        {
            if (crossedLoopThresholdLR(lhs))
            {
                activate();
            }
            else if (crossedLoopThresholdLR(rhs))
            {
                deactivate();
            }
        }
        else
        {
            if (crossedLoopThresholdRL(rhs))
            {
                activate();
            }
            else if (crossedLoopThresholdRL(lhs))
            {
                deactivate();
            }
        }
	}

}
