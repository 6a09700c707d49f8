// Stand-in for the Google VR SDK's viewer and reticle (the SDK is not available here): the viewer
// keeps the VR mode, its stereo render texture and recentre requests; the Cardboard trigger and
// back button are set by the host or a test and are true for one frame.
using UnityEngine;

public class GvrViewer : MonoBehaviour
{
	static GvrViewer instance;
	internal static GvrViewer Live => instance ? instance : (instance = FindObjectOfType<GvrViewer>());

	// Like the SDK, creates a viewer when the scene has none.
	public static GvrViewer Instance => Live ? instance : (instance = new GameObject("GvrViewerMain").AddComponent<GvrViewer>());

	public bool VRModeEnabled { get; set; } = true;
	public float StereoScreenScale { get; set; } = 1f;
	public int recenterCount;
	public bool Triggered { get; set; }
	public bool BackButtonPressed { get; set; }

	RenderTexture stereoScreen;
	// The distortion pass renders into this texture while in VR mode.
	public RenderTexture StereoScreen
	{
		get
		{
			if (!VRModeEnabled) return null;
			return stereoScreen ??= new RenderTexture((int)(Screen.width * StereoScreenScale), (int)(Screen.height * StereoScreenScale), 24);
		}
		set => stereoScreen = value;
	}

	void Awake() { if (!instance) instance = this; }
	void LateUpdate() => Triggered = BackButtonPressed = false;
	public void Recenter() => recenterCount++;
}

public class GvrReticle : MonoBehaviour { }
