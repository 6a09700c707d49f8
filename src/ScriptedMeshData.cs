/*
 * A ScriptableObject asset that carries one Mesh through a get/set property.
 */
using UnityEngine;

public class ScriptedMeshData : ScriptableObject {
	public Mesh mesh{ get; set; }
}
