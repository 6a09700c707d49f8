/*
 * Meets IDisactivatableObject by disabling this object's Renderer; the game object itself stays
 * active.
 */
using UnityEngine;

public class RendererDeactivator : MonoBehaviour, IDisactivatableObject
{
	public void TurnOff ()
	{
		GetComponent<Renderer>().enabled = false;
	}
}
