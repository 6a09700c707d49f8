/*
 * Forwards a private, parameterless ChangeMaterial call to the linked DancerController's
 * ChangeDancer1Material.
 */
using UnityEngine;
using MovementEffects;

public class ChangeDancer1Material : MonoBehaviour
{
    public DancerController dC;

	private void ChangeMaterial ()
	{
        dC.ChangeDancer1Material();
	}
}
