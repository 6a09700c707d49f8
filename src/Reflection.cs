using UnityEngine;

/* A reflection that can be edited from the editor freely. 
 * Makes it useful for editing non standard objects like billboards.
 * No debug prints or EXPENSIVE calls to GameObject.Find or Vector3.Normalize and no fancy math are used to get the effect.
 */

public class Reflection : MonoBehaviour 
{
	public GameObject source;
	// If the reflection plane is offset from the floor/ceiling, the Source Object position can be used diectly,
	// and the addition of positionOffset will keep the Reflected Object in the correct vertical offset.
	public Vector3 positionOffset = Vector3.zero;

	// Use this for initialization
	void Start () 
	{
	}

	void Update () 
	{
		transform.position = new Vector3(source.transform.position.x, -source.transform.position.y - 5.0f, source.transform.position.z) + positionOffset;
		transform.rotation = source.transform.rotation;
		transform.localScale = source.transform.localScale;
	}

}
