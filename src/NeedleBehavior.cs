using System.Collections;
using UnityEngine;

public class NeedleBehavior : MonoBehaviour {

	// Shoots the needle straight ahead: 10 units in half a second.
	public void FireArrow () {
		StartCoroutine (Fly ());
	}

	IEnumerator Fly () {
		Vector3 start = transform.position;
		Vector3 end = start + transform.TransformDirection (Vector3.forward) * 10f;
		for (float time = 0; time < 0.5f; time += Time.deltaTime) {
			transform.position = Vector3.Lerp (start, end, time / 0.5f);
			yield return null;
		}
		transform.position = end;
	}
}
