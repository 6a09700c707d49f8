using UnityEngine;

/// <summary>
/// Returns render settings, sopted according to each space game.
/// </summary>
[CreateAssetMenu]
public class ActSettings : ScriptableObject {
	[Header("Render Settings")]
	[Header("Scene")]
	public Material skybox;
	public bool fog;
	public Color fogColor;
	public float fogDensity;

	public void ApplySettings(){
		SkyboxManager.instance.ApplySkybox ();
	}
}
