/*
 * Each frame, measures the object's linear and angular velocity from how its transform changed
 * since the last frame. Both are smoothed with an exponential moving average, and their scaled
 * magnitudes are written to the material's _Saturation and _Blending. Start disables the component
 * when the renderer's material uses none of the three accepted shaders. SetMaterial replaces the
 * material being driven.
 */
using UnityEngine;

public class VelocityTracker : MonoBehaviour

{
		private const string kRequiredShaderName = "Ixbebex/Dancers";
		private const string kRequiredShaderNameNoCull = "Ixbebex/Dancers No Cull";
		private const string kRequiredShaderPsychedelic = "Ixbebex/Psychedelic";
		public Renderer renderer;
		private Material material;

		private Vector3 lastPosition;
		private Vector3 deltaPosition;
		private Vector3 velocity;

		private Quaternion lastRotation;
		private float magnitude;
		private Vector3 axis;
		private Vector3 angularVelocity;

		private float lastDeltaTime;

		[Range (0, 1)]
		public float transitionSpeed;

		private float maxVelocity = 0.75f;
		private float maxAngularVelocity = 720f;

		private Vector3 lastVelocity = Vector3.zero;
		private Vector3 lastAngularVelocity = Vector3.zero;

		// Use this for initialization
		void Start ()
		{
				lastPosition = transform.position;
				lastRotation = transform.rotation;
		
				// With no renderer set, material stays unassigned until SetMaterial provides one.
				if (renderer != null) {
						material = renderer.material;
						if (material == null || (material.shader.name != kRequiredShaderName && material.shader.name != kRequiredShaderNameNoCull && material.shader.name != kRequiredShaderPsychedelic)) {
							Debug.LogWarning ("The referenced renderer is not using the \"Ixbebex/Dancers\" shader.");
							enabled = false;
						}
				}
		}

		public void SetMaterial (Material mat)
		{
			material = mat;
		}
	
		// Update is called once per frame
		void Update ()
		{
			float dT = 0f;

			// This handles it if, somehow, delta time gets set to 0
			// Which happens occasionally through code execution in a
			// build, but never while in editor.
			if (Time.deltaTime == 0f) {
				dT = lastDeltaTime;
			} else {
				dT = Time.deltaTime;
			}

			deltaPosition = transform.position - lastPosition;
			lastPosition = transform.position;

			velocity = deltaPosition / dT;

			// transitionSpeed is the smoothing weight: 0 keeps the previous value and 1 takes the
			// raw velocity. Example: with 0.25, the new value is 0.75·old + 0.25·current.
			lastVelocity = lastVelocity * (1f - transitionSpeed) + velocity * transitionSpeed;

			Quaternion deltaRotation = transform.rotation * Quaternion.Inverse (lastRotation);
			// ToAngleAxis returns degrees, so angular velocity is in degrees per second, the same
			// unit as maxAngularVelocity.
			deltaRotation.ToAngleAxis (out magnitude, out axis);
			lastRotation = transform.rotation;

			angularVelocity = axis * magnitude / dT;

			lastAngularVelocity = lastAngularVelocity * (1f - transitionSpeed) + angularVelocity * transitionSpeed;

			if (Time.deltaTime != 0f)
				lastDeltaTime = Time.deltaTime;

			// Normalizes both speeds, so 1 means 0.75 units/s or 720°/s.
			float velocityMag = lastVelocity.magnitude / maxVelocity;
			float angularVelocityMag = lastAngularVelocity.magnitude / maxAngularVelocity;

			// Example: 0.75 units/s with no rotation gives velocityMag 1, so saturation is 1.45
			// and blend is 0.25. Saturation is clamped to [0.45, 4.5] and blend to [0, 1].
			float saturation = velocityMag + 0.45f;
			saturation = Mathf.Clamp (saturation, 0.45f, 4.5f);
			float blend = (velocityMag) / 4 + angularVelocityMag;
			blend = Mathf.Clamp (blend, 0f, 1f);

			material.SetFloat ("_Saturation", saturation);
			material.SetFloat ("_Blending", blend);
		}
}
