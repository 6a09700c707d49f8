// Stand-in for the Spine runtime's skeleton animation (Spine.Unity.SkeletonAnimation; the runtime
// is not available here): it keeps the time scale that its animation plays at.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public float timeScale = 1f;
	}
}
