/*
 * On a new touch, fades fadeImage's alpha up over fadeTime seconds, then plays audioSource and
 * audioSoundfield. The loading flag makes later touches do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine.UI;

public class RestartGame : MonoBehaviour {

    bool loading;
    public Image fadeImage;
    public float fadeTime;
    public AudioSource audioSource;
    public CardboardAudioSoundfield audioSoundfield;

	// Update is called once per frame
	void Update () {
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
                StartCoroutine(LoadMain());
        }
	}

    IEnumerator<float> LoadMain() {

        if (loading)
            yield break;

        loading = true;

        float timer = 0f;
        float t = 0f;

        if (fadeImage != null) {
            while (t < 1f) {
                // t is taken before this frame's delta is added, so the first frame draws alpha 0;
                // the loop ends once t reaches at least 1.
                t = timer / fadeTime;
                timer += Time.deltaTime;
                Color co = fadeImage.color;
                co.a = t;
                fadeImage.color = co;

                yield return 0f;
            }
        }

        // With no fadeImage, playback starts immediately.
        audioSource.Play();

        audioSoundfield.Play();
    }
}
