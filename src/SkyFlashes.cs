/*
 * Animates the skybox's top exponent and top colour from timeline tracks. Each horizon_top or
 * horizon_top_hue event restarts one of two ramps and moves to the next entry of topValues or
 * topColors, holding at the last entry. Every frame, each ramp's 0-to-1 progress lerps the current
 * entry from start to end and writes it to RenderSettings.skybox. Setup waits a frame after
 * enable, skips the rest when there is no skybox, and sets rampBool to let Update run.
 */
using UnityEngine;
using System.Collections.Generic;
using MovementEffects;

/// <summary>
/// A time counter: go resets it, update adds time, uval rises from 0 to 1 and dval falls from 1 to
/// 0 over a duration, and both clamp once time reaches that duration.
/// </summary>
public struct Ramp
{
	public float time;
	public void go ()
	{
		time = 0;
	}
	public float dval (float duration)
	{
		// Example: time 0.5 with duration 2 gives dval 0.75 and uval 0.25.
		return time < duration ? 1.0f - time / duration : 0.0f;
	}
	public float uval (float duration)
	{
		return time < duration ? time / duration : 1.0f;
	}
	public void update (float delta)
	{
		time += delta;
	}
}

[System.Serializable]
public struct horizonAnim
{
	public float start;
	public float end;
	public float duration;
	public float update(float ramp)
	{
		return Mathf.Lerp(start, end, ramp);
	}
}

[System.Serializable]
public struct colorAnim
{
	public Color start;
	public Color end;
	public float duration;
	public Color update(float ramp)
	{
		return Color.Lerp(start, end, ramp);
	}
}

public class SkyFlashes : MonoBehaviour, ITimelineTrackHandler
{
	Ramp[] ramps;
	public horizonAnim[] topValues;
	public colorAnim[] topColors;
	int top;
	int topc;
	bool rampBool;
	int phTopVal;
	int phTopCol;


	#region ITimelineTrackHandler implementation

	void ITimelineTrackHandler.HandleEvent (EventTracks track)
	{
		switch (track)
		{
		case EventTracks.horizon_top:
			ramps[0].go();
			phTopVal = inc(phTopVal, topValues.Length);
			break;
		case EventTracks.horizon_top_hue:
			ramps[1].go();
			phTopCol = inc(phTopCol, topColors.Length);
			break;
		default:
			break;
		}
	}
	#endregion

	// Use this for initialization
	void Start ()
	{
	}

	void OnEnable ()
	{
		MovementEffects.Timing.RunCoroutine(DelayEnable());
	}

	IEnumerator<float> DelayEnable ()
	{
		// Waits one frame before reading RenderSettings.skybox.
		yield return 0.0f;
		if (RenderSettings.skybox == null)
		{
			yield break;
		}
		// Both ramps begin at time 0, so right after setup Update plays entry 0 from its start to
		// its end.
		ramps = new Ramp[2];
		for (int i = 0; i < 2; i++)
		{
			ramps[i] = new Ramp();
		}
		top = Shader.PropertyToID("_ExponentTop");
		topc = Shader.PropertyToID("_ColorTop");
		RenderSettings.skybox.SetFloat(top, topValues[0].end);
		RenderSettings.skybox.SetColor(topc, topColors[0].end);
		rampBool = true;
	}
	// Update is called once per frame
	void Update ()
	{
		if (!rampBool)
		{
			return;
		}
		for (int i = 0; i < ramps.Length; i++)
		{
			// Array elements are variables, so update changes the stored struct in place; copying
			// it into a local would lose the change.
			ramps[i].update(Time.deltaTime);
		}
		RenderSettings.skybox.SetFloat(top,topValues[phTopVal].update(ramps[0].uval(topValues[phTopVal].duration)));
		RenderSettings.skybox.SetColor(topc,topColors[phTopCol].update(ramps[1].uval(topColors[phTopCol].duration)));
	}

	int inc (int val, int len)
	{
		// Advances an index but holds at the last entry: with 3 entries it goes 0, 1, 2, 2.
		return (val + 1) < len ? val + 1 : val;
	}
}
