/*
 * Exposes a setter for this object's Animator speed. The Animator is cached in Start and must be
 * cached before SetAnimationClipSpeed is called.
 */
using UnityEngine;
using MovementEffects;

[RequireComponent(typeof(Animator))]
public class ChangeAnimationClilpSpeed : MonoBehaviour
{
	private Animator animator;
	// Use this for initialization
	void Start ()
	{
		animator = GetComponent<Animator>();
	}
	
	public void SetAnimationClipSpeed(float val)
	{
		animator.speed = val;
	}
}
