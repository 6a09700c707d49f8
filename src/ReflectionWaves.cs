using UnityEngine;

public class ReflectionWaves : MonoBehaviour
{
	public RampTriggers ramp;
	public float multiplier;
	Material mat;
	int ampl;
	int val;
	// Use this for initialization
	void Start ()
	{
		mat = GetComponent<Renderer>().material;
		ampl = Shader.PropertyToID("_AmpMultiplier");
		val = Shader.PropertyToID("_Val");
	}
	
	// Update is called once per frame
	void Update ()
	{
		mat.SetFloat(ampl, multiplier * ramp.rampVal);
		mat.SetFloat(val, (ramp.rampVal * ramp.rampVal) + 1.0f);
	}
}
