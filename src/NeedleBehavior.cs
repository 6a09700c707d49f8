using System.Collections;
using UnityEngine;

public class NeedleBehavior : MonoBehaviour {

	const float distance = 10f;
	const float duration = 0.5f;

	public void FireArrow () {
		StartCoroutine (Fly ());
	}

	IEnumerator Fly () {
		Vector3 start = transform.position;
		Vector3 end = start + transform.TransformDirection (Vector3.forward) * distance;
		for (float time = 0; time < duration; time += Time.deltaTime) {
			transform.position = Vector3.Lerp (start, end, time / duration);
			yield return null;
		}
		transform.position = end;
	}
}
