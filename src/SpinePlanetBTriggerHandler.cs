using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
public class SpinePlanetBTriggerHandler : MonoBehaviour, IGazeEnterTriggerHandler
{
	public string targetAnimationName; // Child's animation name for Planet B.
	float poppedY = 7.21f; // Hard coding how where we want the object to poop out to.
	float duration = 0.5f;
	bool poppedOut = false;
	public GameObject needle; // Needle object reference. Reference for needle script.
	Vector3 position; // Position of this object.
	SkeletonAnimation spineAnim; // References the Spine creature's Skeleton Animation script.
	void IGazeEnterTriggerHandler.HandleTrigger ()
	{
		StartCoroutine (PopOut ());
	}

	void Start()
	{
		position = this.transform.localPosition;
		spineAnim = GetComponent<SkeletonAnimation> ();
	}

	IEnumerator PopOut()
	{
		if (poppedOut) {
			// Okay, this function has been called once! Don't call it again!
			yield break;
		}
		poppedOut = true;

		// Pop out this spine creature slowly.
		float t = 0;
		for (float time = 0; time < duration; time += Time.deltaTime) {
			t = time / duration; // Gotta have a lerp variable.
			position.y = Mathf.Lerp (0.0f, poppedY, t);
			this.transform.localPosition = position;
			yield return new WaitForEndOfFrame ();
		}

		// Make Spine Creature Move Normally.
		spineAnim.timeScale = 1.0f;

		// Fire Needle.
		needle.GetComponent<NeedleBehavior> ().FireArrow ();

		yield return new WaitForSeconds (1.0f);

		// Retreat this spine creature slowly.
		t = 0;
		for (float time = 0; time < duration; time += Time.deltaTime) {
			t = time / duration; // Gotta have a lerp variable.
			position.y = Mathf.Lerp (poppedY, 0.0f, t);
			this.transform.localPosition = position;
			yield return new WaitForEndOfFrame ();
		}
	}
}
