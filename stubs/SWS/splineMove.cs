// Stand-in for Simple Waypoint System's spline mover (SWS.splineMove; the plug-in is not available
// here): StartMove starts a move along the path as a DOTween tween, which DOTween.KillAll stops.
using DG.Tweening;
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public Tween tween;
		public bool isMoving => tween != null && tween.IsActive();

		public void StartMove()
		{
			tween?.Kill();
			tween = DOTween.Add(this);
		}

		void OnDestroy() => tween?.Kill();
	}
}
