using UnityEngine;

[ExecuteInEditMode]
public class MeshNormalVisualizer : MonoBehaviour {

    Mesh mesh;

    void Update ()
    {
        mesh = GetComponent<MeshFilter>().sharedMesh;
    }

    void OnDrawGizmos()
    {
        for (int i = 0; i < mesh.vertexCount; i++)
            Gizmos.DrawLine(mesh.vertices[i], mesh.vertices[i] + mesh.normals[i]);
    }
}
