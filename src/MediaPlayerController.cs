using UnityEngine;
using RenderHeads.Media.AVProVideo;

/// <summary>
/// Closes the videos of the assigned MediaPlayers when this object is disabled.
/// </summary>
public class MediaPlayerController : MonoBehaviour {

    public MediaPlayer[] mediaPlayers; 

	void OnDisable () {
        for (int i = 0; i < mediaPlayers.Length; i++)
        {
            mediaPlayers[i].CloseVideo();
        }
    }
}
