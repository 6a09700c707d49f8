using MovementEffects;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OffsetGAF : MonoBehaviour {
	/// <summary>
	/// The gafs. These objects have to be grabbed manually from the asset.
	/// </summary>
	public MeshRenderer[] gafMeshRenderers;
	public float activeOffset;

    /// <summary>
    /// Disable all gafs at start.
    /// </summary>
    void Awake() {
        for (int i = 0; i < gafMeshRenderers.Length; i++) {
            gafMeshRenderers[i].enabled = false;
        }
    }

	/// <summary>
	/// Loops the delay to enable the gafs.
	/// </summary>
	void OnEnable() {
		MovementEffects.Timing.RunCoroutine(DelayStart(gafMeshRenderers));
	}

    /// <summary>
    /// Delays the start for each GAF.
    /// </summary>
    IEnumerator<float> DelayStart(MeshRenderer[] gos) {
        for (int i = 0; i < gos.Length; i++) {
            yield return MovementEffects.Timing.WaitForSeconds(activeOffset);
            gos[i].enabled = true;
        }
    }
}
