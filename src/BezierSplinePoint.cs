/*
 * Owns two child handle transforms, "Back Handle" and "Front Handle", which BezierSpline uses as
 * Bézier control points. The handles are found by name among the descendants, or created when
 * missing. While smooth is on, Update watches the handles' local positions and, when one moves,
 * mirrors the other through the point's origin. This keeps the curve's tangent continuous at this
 * point. Gizmos draw the point and both handles.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BezierSplinePoint : MonoBehaviour
{
		private const string backHandleName = "Back Handle";
		private const string frontHandleName = "Front Handle";

		private Transform _backHandle;
		public Transform backHandle {
				get {
						// The lazy lookup lets BezierSpline read the handles before this
						// component's Start has run.
						if (_backHandle == null)
								GetOrMakeHandles ();
						if (_backHandle == null)
								Debug.LogError ("[BezierSplinePoint] Unable to get or make handles.");
						return _backHandle;
				}
				private set {
						_backHandle = value;
				}
		}
		private Transform _frontHandle;
		public Transform frontHandle {
				get {
						if (_frontHandle == null)
								GetOrMakeHandles ();
						if (_frontHandle == null)
								Debug.LogError ("[BezierSplinePoint] Unable to get or make handles.");
						return _frontHandle;
				}
				private set {
						_frontHandle = value;
				}
		}

		private Vector3 _backHandlePosition = Vector3.zero;
		public Vector3 backHandlePosition {
				get {
						return _backHandlePosition;
				}
				set {
						// Mirroring example: setting the back handle to (1,2,0) moves the front
						// handle to (-1,-2,0) and updates both caches, so the next Update sees no
						// difference and does not bounce back.
						if (smooth && _backHandlePosition != value) {
								Vector3 opposingPosition = Vector3.zero - value;
								frontHandle.localPosition = opposingPosition;
								_frontHandlePosition = opposingPosition;
								_backHandlePosition = value;
						}
				}
		}
		private Vector3 _frontHandlePosition = Vector3.zero;
		public Vector3 frontHandlePosition {
				get {
						return _frontHandlePosition;
				}
				set {
						if (smooth && _frontHandlePosition != value) {
								Vector3 opposingPosition = Vector3.zero - value;
								backHandle.localPosition = opposingPosition;
								_backHandlePosition = opposingPosition;
								_frontHandlePosition = value;
						}
				}
		}
		public bool smooth = true;

		// Use this for initialization
		void Start ()
		{
				GetOrMakeHandles ();

		}
	
		// Update is called once per frame
		void Update ()
		{
				// If both handles moved in the same frame, the back handle is handled first and
				// its mirror overwrites the front handle's new position, so the second check finds
				// no change.
				if (_backHandlePosition != backHandle.localPosition) {
						backHandlePosition = backHandle.localPosition;
				}
				if (_frontHandlePosition != frontHandle.localPosition) {
						frontHandlePosition = frontHandle.localPosition;
				}
		}

		void GetOrMakeHandles ()
		{
				// Matches by name over all descendants, including this object; when several share
				// a name, the last one in hierarchy order is kept.
				Transform[] t = GetComponentsInChildren<Transform> ();

				bool backFound = false;
				bool frontFound = false;

				for (int i = 0; i < t.Length; i++) {
						if (t [i].name == backHandleName) {
								backHandle = t [i];
								backFound = true;
						}
						if (t [i].name == frontHandleName) {
								frontHandle = t [i];
								frontFound = true;
						}
				}
				if (!backFound) {
						backHandle = new GameObject (backHandleName).transform;
						backHandle.parent = transform;
				}
				if (!frontFound) {
						frontHandle = new GameObject (frontHandleName).transform;
						frontHandle.parent = transform;
				}
		}

		void OnDrawGizmos ()
		{
				Gizmos.color = Color.white;
				Gizmos.DrawLine (transform.position, backHandle.position);
				Gizmos.DrawLine (transform.position, frontHandle.position);
				Gizmos.DrawCube (transform.position, Vector3.one / 2);
				Gizmos.DrawCube (backHandle.position, Vector3.one / 4);
				Gizmos.DrawCube (frontHandle.position, Vector3.one / 4);
		}
}
