// Stand-in for the Oculus utilities' OVRManager (the plug-in is not available here): the display
// records each recentre of the tracking pose.
using UnityEngine;

public class OVRManager : MonoBehaviour
{
	public static OVRDisplay display { get; } = new OVRDisplay();
}

public class OVRDisplay
{
	public int recenterCount;
	public void RecenterPose() => recenterCount++;
}
