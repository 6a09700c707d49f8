/*
 * Raises the camera-flash emission rate to 50 while a pointer is over the crowd and drops it to 1
 * when the pointer leaves. With no particle system assigned, both handlers do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using GAF.Assets;

public class CrowdBehaviour : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    [SerializeField] private ParticleSystem cameraFlashPS;

    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData) {
        if (cameraFlashPS == null) return;

        // The emission module forwards writes to its particle system, so setting rate on this
        // local copy takes effect.
        var emission = cameraFlashPS.emission;
        emission.rate = new ParticleSystem.MinMaxCurve(50f);
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData) {
        if (cameraFlashPS == null) return;

        var emission = cameraFlashPS.emission;
        emission.rate = new ParticleSystem.MinMaxCurve(1f);
    }
}
