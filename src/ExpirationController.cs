/*
 * Twelve seconds after Start it sets the animator's "fade_out" trigger, then quits the application
 * two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExpirationController : MonoBehaviour
{
	// Use this for initialization
	IEnumerator Start () {
        yield return new WaitForSeconds(12);
        myAnimator.SetTrigger("fade_out");
        yield return new WaitForSeconds(2);
        Application.Quit();
	}

    public Animator myAnimator;
}
