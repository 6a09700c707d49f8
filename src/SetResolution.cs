using UnityEngine;

/// <summary>
/// Sets the resolution that will be used in rendering. The render texture must be set according to 
/// </summary>
public class SetResolution : MonoBehaviour {
    // Resolution before app changes from Change Resolution
    int desiredResolutionWidth = 0;
    int desiredResolutionHeight = 0;

    // Use this for initialization
    void Awake () {
        desiredResolutionWidth = Screen.currentResolution.width;
        desiredResolutionHeight = Screen.currentResolution.height;
        Application.targetFrameRate = 50;
    }

    void Start() {
        GameManager.instance.desiredRenderTextureWidth = desiredResolutionWidth;
        GameManager.instance.desiredRenderTextureHeight = desiredResolutionHeight;
    }
}
