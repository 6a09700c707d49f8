/*
 * At startup, builds an open, uncapped cylinder of radius 1 and height 1 around this object's
 * origin, then attaches it with a new Standard-shader material.
 */
using UnityEngine;

public class ScriptedMeshBuilder : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		BuildMesh();
	}
	
	void BuildMesh()
	{
		Mesh liteBuildMesh = new Mesh();

		int numberOfPoints = 25;

		int numberOfVertices = numberOfPoints * 2;
		Vector3[] vertices = new Vector3[numberOfVertices];
		
		int index = 0;
		for (int i = 0; i < numberOfPoints; i++)
		{
			// Integer division: 360 / 24 is exactly 15 degrees, so the last column at 360 lands on
			// the first, leaving a seam where UVs run 0 to 1. Counts that do not divide 360 would
			// truncate the step and leave a gap.
			float doLiteCircle = (360 / (numberOfPoints - 1)) * i;
			vertices[index++] = new Vector3(Mathf.Sin(doLiteCircle * Mathf.Deg2Rad), -.5f, Mathf.Cos(doLiteCircle * Mathf.Deg2Rad));
			vertices[index++] = new Vector3(Mathf.Sin(doLiteCircle * Mathf.Deg2Rad), .5f, Mathf.Cos(doLiteCircle * Mathf.Deg2Rad));
		}
		liteBuildMesh.vertices = vertices;
		
		int[] triangles = new int[(numberOfPoints - 1) * 2 * 3]; //three corners per triangle
		index = 0;
		// Each pair of neighbouring columns forms a quad of two triangles: 24 quads, 48 triangles,
		// 144 indices.
		for (int i = 0; i < numberOfPoints - 1; i++) {
			int worldIndex = i * 2;
			triangles[index++] = worldIndex + 0;
			triangles[index++] = worldIndex + 1;
			triangles[index++] = worldIndex + 2;
			
			triangles[index++] = worldIndex + 2;
			triangles[index++] = worldIndex + 1;
			triangles[index++] = worldIndex + 3;
		}
		liteBuildMesh.triangles = triangles;
		
		Vector2[] uv = new Vector2[numberOfVertices];
		Vector2 uvPoint = new Vector2(0,0);
		index = 0;
		for (int i = 0; i < numberOfPoints; i++)
		{
			uvPoint.x = (float)i / (numberOfPoints - 1);
			uvPoint.y = 0;
			uv[index++] = uvPoint;
			Debug.Log(uvPoint);
			uvPoint.y = 1;
			uv[index++] = uvPoint;
			Debug.Log(uvPoint);
		}
		liteBuildMesh.uv = uv;
		
		liteBuildMesh.RecalculateNormals();
		
		liteBuildMesh.Optimize();
		
		MeshFilter meshFilter = gameObject.AddComponent<MeshFilter>();
		meshFilter.sharedMesh = liteBuildMesh;
		MeshRenderer meshRenderer = gameObject.AddComponent<MeshRenderer>();
		meshRenderer.material = new Material(Shader.Find ("Standard"));
	}
}
