/*
 * While enabled, subscribes PauseMedia to GameManager.GamePause. On enable, each player that can
 * play is started and seeked to seekTime. A pause event with true pauses the players that can
 * play; false resumes those that can play or are paused.
 */
using UnityEngine;
using RenderHeads.Media.AVProVideo;

public class VideoController : MonoBehaviour
{
	public float seekTime;
	public MediaPlayer[] mediaPlayers;

	void OnEnable()
	{
		if (GameManager.instance != null) {
			GameManager.GamePause += new GameManager.PauseEvent (PauseMedia);
		}

		for (int i = 0; i < mediaPlayers.Length; i++) {
			if (mediaPlayers [i].Control.CanPlay ()) {
				mediaPlayers [i].Control.Play ();
				mediaPlayers [i].Control.Seek (seekTime);
			}
		}
	}

	void OnDisable()
	{
		if (GameManager.instance != null) {
			// Removing a newly built delegate works because delegate equality compares target and
			// method, so it matches the one added in OnEnable.
			GameManager.GamePause -= new GameManager.PauseEvent (PauseMedia);
		}
	}

	void PauseMedia(bool toggleOn)
	{
		if (toggleOn) {
			for (int i = 0; i < mediaPlayers.Length; i++) {
				if (mediaPlayers [i].Control.CanPlay ()) {
					mediaPlayers [i].Control.Pause ();
				}
			}
		} else {
			for (int i = 0; i < mediaPlayers.Length; i++) {
				if (mediaPlayers [i].Control.CanPlay () || mediaPlayers [i].Control.IsPaused ()) {
					mediaPlayers [i].Control.Play ();
				}
			}
		}
	}
}
