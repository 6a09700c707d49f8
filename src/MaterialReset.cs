/*
 * On Start, sets each listed renderer's shared material colour to white, which affects every
 * renderer that shares that material.
 */
using UnityEngine;

public class MaterialReset : MonoBehaviour {

    public Renderer[] sharedMaterials;

	// Use this for initialization
	void Start () {
	    for (int i = 0; i < sharedMaterials.Length; i++)
        {
            sharedMaterials[i].sharedMaterial.color = Color.white;
        }
	}
}
