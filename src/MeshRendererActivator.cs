/*
 * A stage object whose MeshRenderer is hidden at Start and shown by TurnOn. Accentuate does
 * nothing, so accent steps leave it unchanged.
 */
using UnityEngine;

public class MeshRendererActivator : MonoBehaviour, IActivatableStageObject
{
	public MeshRenderer mRenderer;

	#region IActivatableStageObject implementation

	public void Accentuate ()
	{
	}

	public void TurnOn ()
	{
		mRenderer.enabled = true;
	}

	#endregion
		// Use this for initialization
		void Start ()
		{
			mRenderer = GetComponent<MeshRenderer>();
			mRenderer.enabled = false;
		}

}
