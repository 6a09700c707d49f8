/*
 * Dims the stage and fades in two spotlights over durationTime after go is called. Start caches
 * renderers, resets the shared stage material to white, hides both spotlights and disables itself
 * so Update does not run. go shows the spotlights, restarts the ramp and re-enables the component.
 * Update lerps the colours until the ramp passes durationTime, then disables itself again.
 */
using UnityEngine;
using MovementEffects;


public class StageDimmerAllMoodyForTheLadies : MonoBehaviour
{
	public Color colorToDimTheStageTo;
	public float durationTime;
	Color cachedColorForNoGC;
	Color spotlightProperColor;
	public GameObject spotLight;
	public GameObject spotlight2;
	SpriteRenderer spotLightRenderer;
	SpriteRenderer spotLightRenderer2;
	public GameObject anythingWithStageMaterial;
	Renderer sharedRenderer;
	public Renderer[] otherDimmedObjects;
	Ramp ramp;	
	// Use this for initialization
	void Start ()
	{
		ramp = new Ramp();
		sharedRenderer = anythingWithStageMaterial.GetComponent<Renderer>();
		// sharedMaterial changes every renderer that uses the stage material.
		sharedRenderer.sharedMaterial.color = Color.white;
		spotLightRenderer = spotLight.GetComponent<SpriteRenderer>();
		spotLightRenderer2 = spotlight2.GetComponent<SpriteRenderer>();
		spotlightProperColor = spotLightRenderer.color;
		cachedColorForNoGC = Color.white;
		// Transparent white; the spotlights fade from this to opaque white.
		cachedColorForNoGC.a = 0;
		spotLightRenderer.material.color = cachedColorForNoGC;
		spotLight.SetActive(false);
		spotlight2.SetActive(false);
		this.enabled = false;
	}

	public void go ()
	{
		spotLight.SetActive(true);
		spotlight2.SetActive(true);
		ramp.go();
		this.enabled = true;
	}

	void Update ()
	{       
		// Example: with durationTime 2, one second after go gives 0.5, so the spotlights are at
		// half alpha and the stage is halfway to colorToDimTheStageTo.
		float rampVal = ramp.uval(durationTime);

		spotLightRenderer.material.color = Color.Lerp(cachedColorForNoGC, Color.white, rampVal);
		spotLightRenderer2.material.color = Color.Lerp(cachedColorForNoGC, Color.white, rampVal);
		sharedRenderer.sharedMaterial.color = Color.Lerp(Color.white, colorToDimTheStageTo, rampVal);
		// Time advances after the colours are written, so the first frame after go uses 0.
		ramp.update(Time.deltaTime);
		if(ramp.time > durationTime)
		{
			this.enabled = false;
		}
	}
}
