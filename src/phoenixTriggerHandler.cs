using UnityEngine;

public class phoenixTriggerHandler : MonoBehaviour {

	public Animator phoenixAnim;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Each method sets the Animator trigger of the same name, so the controller must define those
	/// triggers.
	/// </summary>
	void Glide()
	{
		phoenixAnim.SetTrigger("Glide");
	}

	void Flap()
	{
		phoenixAnim.SetTrigger("Flap");
	}

	void Relax()
	{
		phoenixAnim.SetTrigger("Relax");
	}

	void Fly()
	{
		phoenixAnim.SetTrigger("Fly");
	}
}
