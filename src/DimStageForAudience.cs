/*
 * Turns a set of dimming renderers on while the main camera's yaw is between 80 and 280 degrees,
 * and off outside that range. In range, the first renderer's shared material fades from clear at
 * the edges to defaultColor between 130 and 230 degrees. enteredHotZone makes the enable and
 * disable loops run only when the yaw crosses into or out of the range.
 */
using UnityEngine;

public class DimStageForAudience : MonoBehaviour 
{
	public Renderer[] dimObjects = new Renderer[1];
	public Color defaultColor;
	private bool enteredHotZone;
	private float lhsStart = 80.0f;
	private float lhsEnd = 130.0f;
	private float rhsStart = 280.0f;
	private float rhsEnd = 230.0f;

	void OnEnable ()
	{
		// Only dimObjects[0]'s shared material is tinted, so every renderer using that material
		// changes with it; it starts clear.
		dimObjects[0].sharedMaterial.color = Color.clear;
		for (int i = 0; i < dimObjects.Length; i++)
		{
			dimObjects[i].enabled = false;
		}
	}
	
	void Update ()
	{
		float yaw = Director.instance.mainCamera.transform.rotation.eulerAngles.y;
		yaw = Mathf.Abs(yaw % 360.0f);
		if (yaw >= lhsStart && yaw <= rhsStart)
		{
			if (!enteredHotZone)
			{
				enteredHotZone = true;
				for (int i = 0; i < dimObjects.Length; i++)
				{
					dimObjects[i].enabled = true;
				}
			}
			float lerpVal = 1.0f;
			
			if (yaw <= lhsEnd)
			{
				// Left edge: yaw 105 gives (130 - 105) / 50 = 0.5, halfway between defaultColor
				// and clear; yaw 80 gives 1, fully clear.
				lerpVal = Mathf.Abs(lhsEnd - yaw) / (lhsEnd - lhsStart);
			}
			else if (yaw >= rhsEnd)
			{
				// Mirror of the left edge: yaw 255 gives (255 - 230) / 50 = 0.5; yaw 280 gives 1,
				// fully clear.
				lerpVal = Mathf.Abs(rhsEnd - yaw) / (rhsStart - rhsEnd);	//Careful with this one.
			}
			else
			{
				lerpVal = 0.0f;
			}
			dimObjects[0].sharedMaterial.color = Color.Lerp(defaultColor, Color.clear, lerpVal);
		}
		else
		{
			if (enteredHotZone)
			{
				enteredHotZone = false;
				for (int i = 0; i < dimObjects.Length; i++)
				{
					dimObjects[i].enabled = false;
				}
			}
		}
	}
}
