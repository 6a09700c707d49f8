/*
 * Start records the particle system's base start lifetime. Flash restarts a Ramp, and each Update
 * then sets the start lifetime to base × (1 + 2 × ramp.dval(0.5)), stopping once the ramp's time
 * reaches 0.5 seconds.
 */
using UnityEngine;

public class ParticleLifetimeAct2 : MonoBehaviour {

	const float duration = 0.5f;
	const float boost = 2.0f;
	ParticleSystem ps;
	float baseLifetime;
	Ramp ramp;
	bool flashing;

	void Start () {
		ps = GetComponent<ParticleSystem>();
		baseLifetime = ps.startLifetime;
	}

	public void Flash () {
		ramp.go();
		flashing = true;
	}

	void Update () {
		if (!flashing)
			return;
		ps.startLifetime = baseLifetime * (1.0f + boost * ramp.dval(duration));
		flashing = ramp.time < duration;
		ramp.update(Time.deltaTime);
	}
}
