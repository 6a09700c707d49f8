/*
 * Enables the SkeletonAnimation on this object one second after each enable, using a
 * MovementEffects Timing coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;

public class CrabHatEnable : MonoBehaviour
{
	private SkeletonAnimation skeleAnim;

	// Use this for initialization
	void Start ()
	{
		skeleAnim = gameObject.GetComponent<SkeletonAnimation>();
	}

	void OnEnable()
	{
		MovementEffects.Timing.RunCoroutine(DelayStart());
	}

	/// <summary>
	/// On the first enable, OnEnable runs before Start, but the one-second wait lets Start cache
	/// skeleAnim before it is used.
	/// </summary>
	IEnumerator<float> DelayStart ()
	{
		yield return MovementEffects.Timing.WaitForSeconds(1.0f);
		skeleAnim.enabled = true;
	}
}
