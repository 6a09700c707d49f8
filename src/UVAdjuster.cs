/*
 * Replaces the attached mesh with a copy whose UVs are uvCoords, but only when their count matches
 * the shared mesh's UV count.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class UVAdjuster : MonoBehaviour
{
	private MeshFilter mf;
	public Vector2[] uvCoords = new Vector2[0];

	public MeshFilter meshFilter {
		get {
			if (mf == null)
					mf = GetComponent<MeshFilter> ();
			return mf;
		}
	}

	public void ApplySettings ()
	{
		if (uvCoords.Length != meshFilter.sharedMesh.uv.Length) {
			Debug.Log ("Uv Coords must have " + meshFilter.sharedMesh.uv.Length + " values.");
			return;
		}

		// A new Mesh is built, so the original mesh object is not edited. Only vertices, triangles
		// and UVs are copied, so normals and other channels are absent.
		Mesh mesh = new Mesh ();
		mesh.vertices = meshFilter.sharedMesh.vertices;
		mesh.triangles = meshFilter.sharedMesh.triangles;
		mesh.uv = uvCoords;
		mesh.RecalculateBounds();
		mesh.Optimize();

		meshFilter.sharedMesh = mesh;
	}
}
