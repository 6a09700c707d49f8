/*
 * Starts each listed spline mover on enable; on disable, kills every DOTween tween globally.
 */
using UnityEngine;
using DG.Tweening;

public class ToggleSplineMove : MonoBehaviour {
	public SWS.splineMove[] enableObjs;

	void OnEnable()
	{
		for (int i = 0; i < enableObjs.Length; i++) {
			enableObjs[i].StartMove();
		}
	}

	void OnDisable()
	{
		DOTween.KillAll();
	}
}
