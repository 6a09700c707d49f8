using UnityEngine;

public class WindowsCamControl : MonoBehaviour
{
	public float speedH = 2.0F;
	public float speedV = 2.0F;

	private float yaw = 0.0f;
	private float pitch = 0.0f;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		yaw += speedH * Input.GetAxis ("Mouse X");
		// Subtracted so that moving the mouse up tilts the view up, which is negative pitch.
		pitch -= speedV * Input.GetAxis ("Mouse Y");

		transform.eulerAngles = new Vector3 (pitch, yaw, 0.0f);
	}
}
