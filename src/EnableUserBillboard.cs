/*
 * Turns the listed billboard components on when this object is enabled and off when it is
 * disabled.
 */
using UnityEngine;

public class EnableUserBillboard : MonoBehaviour {

	public UserBillboard[] userBillboardsToToggle;

	void OnEnable()
	{
		for (int i = 0; i < userBillboardsToToggle.Length; i++) {
			userBillboardsToToggle [i].enabled = true;
		}
	}

	void OnDisable()
	{
		for (int i = 0; i < userBillboardsToToggle.Length; i++) {
			if (userBillboardsToToggle [i] != null) {
				userBillboardsToToggle [i].enabled = false;
			}
		}
	}
}
