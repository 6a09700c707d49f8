/*
 * Draws each vertex normal of this object's shared mesh as a world-space gizmo line, in edit mode
 * too; mesh is read again in every Update.
 */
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
            Gizmos.DrawLine(transform.TransformPoint(mesh.vertices[i]), transform.TransformPoint(mesh.vertices[i]) + transform.TransformDirection(mesh.normals[i]));
    }
}
