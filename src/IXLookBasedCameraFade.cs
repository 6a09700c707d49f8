/*
 * Each frame sets the VRCameraFade ramp offset from how far this object faces away from
 * targetTransform on the horizontal plane: 0 when facing it, up to 0.9 when facing directly away.
 * Without a target, the offset is set to 0 once and never updated.
 */
using UnityEngine;
using VRStandardAssets.Utils;

[RequireComponent(typeof (VRCameraFade))]
public class IXLookBasedCameraFade : MonoBehaviour
{
    private const float kMaxFadeOpacity = 0.9f;
    private const float kMinFadeOpacity = 0f;

    public Transform targetTransform;

    private VRCameraFade vrCameraFade;


    // Use this for initialization
    private void Start()
    {
        vrCameraFade = GetComponent<VRCameraFade>();
        if (targetTransform == null)
            vrCameraFade.rampOffset = 0;
    }

    // Update is called once per frame
    private void Update()
    {
        UpdateFade();
    }

    private void UpdateFade()
    {
        if (targetTransform == null)
            return;
        Vector3 targetToSelfDir = targetTransform.position - transform.position;
        // Dropping y means that looking up or down doesn't change the fade.
        targetToSelfDir.y = 0;
        targetToSelfDir = targetToSelfDir.normalized;

        Vector3 selfFacingDir = transform.TransformDirection(Vector3.forward);
        selfFacingDir.y = 0;
        selfFacingDir = selfFacingDir.normalized;

        float targetingDelta = Vector3.Dot(targetToSelfDir, selfFacingDir);  // 1 when directly in front, -1 when directly behind
        // For example, a target 90° to the side gives a dot of 0, then 1 - 0.5 = 0.5, which is
        // scaled to 0.45 below.
        targetingDelta = 1 - (targetingDelta + 1) / 2f;     // normalized to 0 when directly in front; 1 when behind
        targetingDelta *= kMaxFadeOpacity;
        vrCameraFade.rampOffset = targetingDelta;
    }
}
