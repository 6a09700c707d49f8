/*
 * Runs in edit mode as well, copying the sorting layer name and order onto the Renderer every
 * frame so Inspector edits show at once.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Renderer))]
public class SortMesh : MonoBehaviour {
	public Renderer MyRenderer;
	public string MySortingLayer;
	public int MySortingOrderInLayer;

	void Start() {
		MyRenderer = GetComponent<Renderer>();
	}

	void Update() {
		SetLayer();
	}

	void SetLayer() {
		MyRenderer.sortingLayerName = MySortingLayer;
		MyRenderer.sortingOrder = MySortingOrderInLayer;
	}
}
