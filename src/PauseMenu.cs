/*
 * Drives one pause menu panel: it shows remaining song time, fades a CanvasGroup in or out, swaps
 * the volume icon, and forwards restart and exit presses to GameManager. GameManager holds a 2D
 * and a 3D instance and picks one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using MovementEffects;

/// <summary>
/// Controls the pause menu UI.
/// </summary>
public class PauseMenu : MonoBehaviour {
    public Text remainingSongTimeText;
    public Image volumeButtonImage;
    public Sprite highVolumeSprite, mediumVolumeSprite, lowVolumeSprite;

    CanvasGroup cG;
    /// <summary>
    /// Fixed song length in seconds that the remaining time is counted from.
    /// </summary>
    float totalSongSeconds = 357f;

    /// <summary>
    /// Static and shared by both menus; it is true while any fade runs, and GameManager reads it to
    /// ignore pause and unpause requests during a fade.
    /// </summary>
    public static bool _isPausing = false;

    void Awake () {
        cG = GetComponent<CanvasGroup>();
	}

    public void ShowPauseMenu() {
        AudioController songAudioController = FindObjectOfType<AudioController>();
        AudioSource songAudioSrc = songAudioController.GetComponent<AudioSource>();
        // Clamped to 0 through the total length. For example, an audio time of 120.4 leaves 236.6
        // s, giving minutes 3 and seconds 56, shown as "3:56".
        float remainingSongSeconds = totalSongSeconds - songAudioSrc.time;
        remainingSongSeconds = Mathf.Clamp(remainingSongSeconds, 0, totalSongSeconds);
        int minutes = (int)Mathf.Floor(remainingSongSeconds / 60);
        int seconds = (int)Mathf.Floor(remainingSongSeconds % 60);
        remainingSongTimeText.text = minutes.ToString("D1") + ":" + seconds.ToString("D2");
		gameObject.SetActive(true);
        StartCoroutine(FadeCanvasGroup(true));
    }

    public void ClosePauseMenu() {
        // Starting a coroutine on an inactive object fails in Unity, so an already hidden menu is
        // left alone.
        if (gameObject.activeInHierarchy) {
            StartCoroutine(FadeCanvasGroup(false));
        }
    }

    IEnumerator FadeCanvasGroup(bool fadeIn) {
        _isPausing = true;
        float fadeDuration = 0.15f;
        float startAlpha, endAplpha;
        if (fadeIn) {
            startAlpha = 0f;
            endAplpha = 1f;
        } else {
            startAlpha = 1f;
            endAplpha = 0f;
        }
        // Uses unscaled time so the fade runs while Time.timeScale is 0. Alpha is set to the end
        // value afterwards because the loop stops short of t = 1.
        for (float timer = 0; timer < fadeDuration; timer += Time.unscaledDeltaTime){
            float t = timer / fadeDuration;
            cG.alpha = Mathf.Lerp(startAlpha, endAplpha, t);
            yield return null;
        }
        cG.alpha = endAplpha;
        // Only a fade-out deactivates the panel, which ShowPauseMenu re-activates before fading
        // in.
        if (fadeIn == false) {
            gameObject.SetActive(false);
        }
        _isPausing = false;
    }

   public void ToggleVolumeLevel(GameManager.VolumeLevel vL) {
        if (vL == GameManager.VolumeLevel.High) {
            volumeButtonImage.sprite = highVolumeSprite;
        } else if (vL == GameManager.VolumeLevel.Medium) {
            volumeButtonImage.sprite = mediumVolumeSprite;
        } else {
            volumeButtonImage.sprite = lowVolumeSprite;
        }
    }

    public void PressedRestartButton() {
        GameManager.instance.RestartContent();
    }

    public void PressedExitAppButton() {
        ClosePauseMenu();
        GameManager.instance.ExitApplication();
    }
}
