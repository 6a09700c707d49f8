/*
 * Keeps an ordered list of child objects that carry BezierSplinePoint and evaluates a piecewise
 * cubic Bézier through them. Each consecutive pair forms one segment, with the first point's front
 * handle and the next point's back handle as control points. GetPositionAtTime maps a global t
 * onto a segment and a local parameter, and OnDrawGizmos draws the same segments in the editor.
 * The list is rebuilt from the hierarchy at Start or lazily when it is empty, and AddPoint appends
 * new children.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class BezierSpline : MonoBehaviour
{
			private int uniquePointID = 0;

			private List<GameObject> points = new List<GameObject> ();

			// Use this for initialization
			void Start ()
			{
					RebuildPointsList ();
			}
	
			// Update is called once per frame
			void Update ()
			{
			}

			void RebuildPointsList ()
			{
					// GetComponentsInChildren includes this object itself and returns depth-first
					// hierarchy order, so the point order follows the child order.
					Transform[] t = GetComponentsInChildren<Transform> ();
			
					points = new List<GameObject> ();
					for (int i = 0; i < t.Length; i++) {
							if (t [i].GetComponent<BezierSplinePoint> () != null) {
									points.Add (t [i].gameObject);
							}
					}
			}

			public void AddPoint ()
			{
					GameObject g = new GameObject ("p" + uniquePointID++);
					g.transform.parent = transform;
					points.Add (g);
					g.AddComponent<BezierSplinePoint> ();
			}

			public Vector3 GetPositionAtTime (float t)
			{
					if (points.Count <= 0) {
							RebuildPointsList ();
							if (points.Count <= 0) {
									Debug.LogWarning ("No bezier points found in animator. Animator name: " + name);
							}
					}
		
					// Example with 4 points: t=0.5 gives 1.5, so segment 1 at local 0.5; t=1 gives
					// index 3, which reaches the last-point branch.
					int pointIndex = (int)(t * (points.Count - 1));
		
					if (pointIndex >= points.Count - 1) {
							return points [points.Count - 1].transform.position;
					} else {
							Vector3 toReturn = CubicBezier.Lerp (
					points [pointIndex].transform.position,
					points [pointIndex].GetComponent<BezierSplinePoint> ().frontHandle.transform.position,
					points [pointIndex + 1].GetComponent<BezierSplinePoint> ().backHandle.transform.position,
					points [pointIndex + 1].transform.position,
					t * (points.Count - 1) - pointIndex);

							return toReturn;
					}

			}
	
			void OnDrawGizmos ()
			{
					Gizmos.color = Color.green;
					for (int i = 0; i < points.Count; i++) {
							if (i + 1 < points.Count) {
									Vector3 oldPoint = points [i].transform.position;
									for (float t = 0f; t <= 1f; t += 0.01f) {
											Vector3 bezierPoint = CubicBezier.Lerp (
						points [i].transform.position,
						points [i].GetComponent<BezierSplinePoint> ().frontHandle.transform.position,
						points [i + 1].GetComponent<BezierSplinePoint> ().backHandle.transform.position,
						points [i + 1].transform.position,
						t);
											Gizmos.DrawLine (oldPoint, bezierPoint);
											oldPoint = bezierPoint;
									}
							}
					}
			}
}
