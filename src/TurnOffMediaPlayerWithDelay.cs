/*
 * Each enable starts a Unity coroutine that waits delay seconds (7 by default). It then
 * deactivates the AVPro media player's object and the mesh object it renders video onto.
 */
using System.Collections;
using System.Collections.Generic;
using RenderHeads.Media.AVProVideo;
using UnityEngine;

public class TurnOffMediaPlayerWithDelay : MonoBehaviour
{
    public MediaPlayer mediaPlayer;
    public ApplyToMesh videoRenderObject;
    public float delay = 7.0f;

    private void OnEnable()
    {
        StartCoroutine(TurnOffObjectsWithDelay());
    }

    IEnumerator TurnOffObjectsWithDelay()
    {
        yield return new WaitForSeconds(delay);
        mediaPlayer.gameObject.SetActive(false);
        videoRenderObject.gameObject.SetActive(false);
    }
}
