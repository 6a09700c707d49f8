/*
 * After each timeline event, rampVal falls linearly from 1 to 0 over duration seconds, and other
 * components read it.
 */
using UnityEngine;

public class RampTriggers : MonoBehaviour, ITimelineBasicHandler
{
	public float duration;
	public float rampVal;
	float time = 0.0f;
	float dur;
	void Awake ()
	{
		// dur is the per-second slope. For example, duration 2 gives -0.5, so rampVal is 0.5 after
		// one second and 0 after two.
		dur = -1.0f / duration;
	}

	void Update ()
	{
		if(time > duration)
		{
			return;
		}
		time += Time.deltaTime;
		rampVal = Mathf.Max((time * dur) + 1.0f, 0.0f);
	}
	#region ITimelineBasicHandler implementation
	void ITimelineBasicHandler.HandleEvent ()
	{
		time = 0.0f;
	}
	#endregion
}
