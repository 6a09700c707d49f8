/*
 * Hands off between two camera triggers. Once the first trigger component is disabled, it enables
 * the second and then disables itself, so the handoff happens only once.
 */
using UnityEngine;

public class FallingSkeleActivator : MonoBehaviour
{
	public GAFSingleShotCameraTrigger skele1CameraTrigger;
	public GAFSingleShotCameraTrigger skele2CameraTrigger;
	// Update is called once per frame
	void Update ()
	{
		if(!skele1CameraTrigger.enabled)
		{
			skele2CameraTrigger.enabled = true;
			this.enabled = false;
		}
	}
}
