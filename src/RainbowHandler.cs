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
		rainbowAnim.enabled = false;
	}

	private void OnEnable ()
	{
		Timing.RunCoroutine(WaitAndPlay());
	}
	
	// Enables the animator after waitTime seconds
	IEnumerator<float> WaitAndPlay ()
	{
		yield return Timing.WaitForSeconds(waitTime);
		rainbowAnim.enabled = true;
	}
}
