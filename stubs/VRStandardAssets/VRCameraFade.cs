// Stand-in for the VR Standard Assets camera fade (VRStandardAssets.Utils.VRCameraFade; the
// package is not available here): it keeps the fade ramp offset that it would apply to the view.
using UnityEngine;

namespace VRStandardAssets.Utils
{
	public class VRCameraFade : MonoBehaviour
	{
		public float rampOffset;
	}
}
