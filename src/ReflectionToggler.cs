using UnityEngine;

public class ReflectionToggler : MonoBehaviour 
{
	// The object that will be reflected and its object that will be used to get the MeshRenderer component
	public GameObject objWithMeshRenderer;

	void OnEnable ()
	{
		MeshRenderer reflectionMeshRend = objWithMeshRenderer.GetComponent<MeshRenderer>();
		reflectionMeshRend.enabled = true;
	}

	void OnDisable ()
	{
		if(objWithMeshRenderer == null)
		{
			return;
		}
		MeshRenderer reflectionMeshRend = objWithMeshRenderer.GetComponent<MeshRenderer>();
			
		if(reflectionMeshRend != null)
		{
			reflectionMeshRend.enabled = false;
		}
	}
}
