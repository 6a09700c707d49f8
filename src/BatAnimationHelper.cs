/*
 * StopFlying clears the Animator's "Flying" bool, which returns the bat to its non-flying state;
 * the Animator is cached in Start.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class BatAnimationHelper : MonoBehaviour {

    private Animator animator;
	
	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();	
	}
	
	public void StopFlying() {
        animator.SetBool("Flying", false);
	}

}
