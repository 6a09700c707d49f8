using UnityEngine;

public class TestSkyboxAnimation : MonoBehaviour
{
    public TimelineDescriptors d;
    int sAmp;

    // Use this for initialization
    void Start()
    {
        sAmp = Shader.PropertyToID("_Intensity");
    }

    // Update is called once per frame
    void Update()
    {
        RenderSettings.skybox.SetFloat(sAmp, d.Guitar + 0.8f);
    }
}
