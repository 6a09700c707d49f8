/*
 * A stage object that starts fully transparent. TurnOn shows it at initOpacity, and Accentuate
 * restores its original colour and alpha.
 */
using UnityEngine;

public class FloorEmergenceTest : MonoBehaviour, IActivatableStageObject
{
	public Renderer mRenderer;
	private Color finalColor;
	public float initOpacity;

	#region IActivatableStageObject implementation

	public void Accentuate ()
	{
		mRenderer.material.color = finalColor;
	}

	public void TurnOn ()
	{
		mRenderer.material.color = new Color(finalColor.r, finalColor.g, finalColor.b, initOpacity);
	}

	#endregion
		// Use this for initialization
		void Start () 
		{
			// Replaces any renderer assigned in the inspector with this object's own Renderer,
			// then records its colour and sets its alpha to zero.
			mRenderer = GetComponent<Renderer>();
			finalColor = mRenderer.material.color;
			mRenderer.material.color = new Color(finalColor.r, finalColor.g, finalColor.b, 0);
		}
}
