// Stand-in for the Spine runtime's skeleton animation (Spine.Unity.SkeletonAnimation; the runtime
// is not available here): while enabled, its animation time advances at timeScale.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public float timeScale = 1f;
		public float animationTime;

		void Update() => animationTime += Time.deltaTime * timeScale;
	}
}
