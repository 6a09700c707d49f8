using UnityEngine;

/* Oscillates the scale of the object over time, based on scale1 and scale2.
 * */

public class PingPongScale : MonoBehaviour 
{
	private Transform thisTransform;
	public float speed = 1.0f;
	public Vector3 scale1 = Vector3.one;
	public Vector3 scale2 = Vector3.one;
	
	private void Start ()
	{
		thisTransform = transform;
	}
	
	private void Update () 
	{
		Vector3 v = Vector3.one;
		v.x = Mathf.PingPong(Time.time * speed, scale2.x - scale1.x) + scale1.x;
		v.y = Mathf.PingPong(Time.time * speed, scale2.y - scale1.y) + scale1.y;
		v.z = Mathf.PingPong(Time.time * speed, scale2.z - scale1.z) + scale1.z;
		thisTransform.localScale = v;
	}
}
