/*
 * Keeps a black overlay in place until only one scene is loaded, then waits two more frames and
 * destroys itself; in Instahand view mode it is destroyed right away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class BlackTransitionOverlay : MonoBehaviour {

	[SerializeField]
	private Image overlay;
	
	// Use this for initialization
	IEnumerator Start () {


		if(GameManager.instance.viewMode == ViewMode.Instahand){
			Destroy(this.gameObject);
		}

		yield return new WaitWhile(() => SceneManager.sceneCount > 1);

		yield return null;
		yield return null;

		Destroy(this.gameObject);
	}

}
