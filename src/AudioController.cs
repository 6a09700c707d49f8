/*
 * Keeps a single controller that plays, pauses and sets the volume of a timing AudioSource and a
 * spatial soundfield. Start waits for the end of the first frame, fills any unassigned references
 * from this object or the scene, and then subscribes to GameManager's pause and volume events.
 * OnDisable unsubscribes from both events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake; any later controller destroys its own object instead of replacing
    /// this one.
    /// </summary>
    public static AudioController instance;


    public AudioSource timingAudioSource;                                   // Audio source with timing info

    public GvrAudioSoundfield gvrAudioSoundField;
    public GvrAudioListener gvrAudioListener;

    public bool useDolbyAtmos = true;


    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        else
        {
            Destroy(gameObject);
            Debug.LogWarning("Destroying duplicate AudioController: " + gameObject.name);
            return;
        }
    }


    IEnumerator Start () {

        yield return new WaitForEndOfFrame();	// So we can subscribe to GameManager.GamePause until after it's Awake

        if (gvrAudioSoundField == null) { gvrAudioSoundField = GetComponent<GvrAudioSoundfield>(); }
        if (gvrAudioListener == null) { gvrAudioListener = FindObjectOfType<GvrAudioListener>(); }
        if (timingAudioSource == null) { timingAudioSource = GetComponent<AudioSource>(); }

        // Subscribes only when a GameManager instance exists; without one, pause and volume
        // changes never reach this component.
        if (GameManager.instance != null) { GameManager.GamePause += PauseAudio; GameManager.VolumeChanged += ToggleVolumeChange; }
    }

    private void OnDisable() {
        if (GameManager.instance != null) { GameManager.GamePause -= PauseAudio; GameManager.VolumeChanged -= ToggleVolumeChange; }
    }

    public void StartSong() {
        timingAudioSource.Play();
        gvrAudioSoundField.Play();
    }

    /// <summary>
    /// True pauses both sources and false resumes both, so they stay in step.
    /// </summary>
    private void PauseAudio(bool setPauseOn) {
        if (setPauseOn)
        {
            timingAudioSource.Pause();
            gvrAudioSoundField.Pause();
        }
        else
        {
            timingAudioSource.UnPause();
            gvrAudioSoundField.UnPause();
        }
    }






    /// <summary>
    /// Maps High to 1, Medium to 0.75 and Low to 0.5 on the soundfield only. Any other value leaves
    /// the volume unchanged.
    /// </summary>
    void ToggleVolumeChange(GameManager.VolumeLevel newVolumeLevel)
    {
        switch (newVolumeLevel)
        {
            case GameManager.VolumeLevel.High:
                gvrAudioSoundField.volume = 1f;
                break;

            case GameManager.VolumeLevel.Medium:
                gvrAudioSoundField.volume = .75f;
                break;

            case GameManager.VolumeLevel.Low:
                gvrAudioSoundField.volume = .5f;
                break;
        }
    }



    private void OnApplicationQuit()
    {
       
    }
}
