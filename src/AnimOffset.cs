/*
 * Each time the object is enabled, restarts the animator's named state at a random normalized
 * point. With speedOffset set, it also gives the animator a random playback speed.
 */
using UnityEngine;

public class AnimOffset : MonoBehaviour 
{
	public Animator anim;
	public string animStateName;
	private float startPoint;
	private float speed;
	public bool speedOffset;
	// Use this for initialization
	void Start ()
	{
	}
	
	void OnEnable ()
	{
		// speed falls between 0.1 and 1 and startPoint between 0 and 1; speed is drawn every
		// enable but only applied when speedOffset is set.
		speed = Random.Range(0.1f, 1f);
		startPoint = Random.Range(0f, 1f);
		if (!speedOffset)
		{
			anim.Play(animStateName, -1, startPoint);	
		}
		else
		{
			anim.speed = speed;
			anim.Play(animStateName, -1, startPoint);	
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
