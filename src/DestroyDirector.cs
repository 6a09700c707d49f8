/*
 * After the first frame ends, destroys the Director singleton's GameObject if one exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class DestroyDirector : MonoBehaviour {

	IEnumerator Start () {
        yield return new WaitForEndOfFrame();

        if (Director.instance != null) {
            Destroy(Director.instance.gameObject);
        }
	}
}
