/*
 * On each enable, reparents the baked GAF snail animation under snailPos, resets its local
 * position and rotation, shows its mesh and fires its Animator's "Play" trigger.
 */
using UnityEngine;
using GAF.Core;

public class EnableSnailGAF : MonoBehaviour
{
	public Transform snailPos;
	public GAFBakedAnimator snailVid;

	void OnEnable()
	{
		Transform t = snailVid.transform;
		t.parent = snailPos;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		snailVid.GetComponent<MeshRenderer>().enabled = true;
		snailVid.GetComponent<Animator>().SetTrigger("Play");
	}
}
