/*
 * Keeps the Animator off until waitTime seconds after each enable. Awake caches the Animator so
 * that OnEnable and Start can use it.
 */
using UnityEngine;
using System.Collections.Generic;
using MovementEffects;

public class RainbowHandler : MonoBehaviour
{
	private Animator rainbowAnim;
	public float waitTime;

	void Awake()
	{
		rainbowAnim = gameObject.GetComponent<Animator>();
	}
	
	// Use this for initialization
	void Start ()
	{
		// Start runs after the first OnEnable, so the animator is switched off here while the
		// first wait is already running.
		rainbowAnim.enabled = false;
	}

	private void OnEnable ()
	{
		MovementEffects.Timing.RunCoroutine(WaitAndPlay());
	}
	
	// Enables the animator after waitTime seconds
	IEnumerator<float> WaitAndPlay ()
	{
		yield return MovementEffects.Timing.WaitForSeconds(waitTime);
		rainbowAnim.enabled = true;
	}
}
