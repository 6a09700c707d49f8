/*
 * Keeps the horse demon hidden until the timeline has reached section 4. From then on, the first
 * frame on which the super group's current position equals groupIndexToPlayWith starts its spline,
 * shows it, plays its clip from frame 1 and disables this component.
 */
using UnityEngine;

public class HorseDemonGazeTrigger : MonoBehaviour
{
    public SWS.splineMove m_splineMove;

    public Renderer m_renderer;

    public TimelineEvents tEvents;

    public AnimationSuperGroupCameraTrigger superGroup;

    [TooltipAttribute("Zero-indexed")] public int groupIndexToPlayWith;

    private void Start()
    {
        m_renderer.enabled = false;
    }

    private void Update()
    {
        if (tEvents.sections < 4)
        {
            return;
        }

        // CurrentObject is a position in the group's shuffled order, so which group is on show at
        // this index varies from run to run.
        if (superGroup.CurrentObject == groupIndexToPlayWith)
        {
            m_splineMove.StartMove();
            this.m_renderer.enabled = true;
            this.m_splineMove.GetComponentInChildren<GAF.Core.GAFBakedMovieClip>().gotoAndPlay(1);
            enabled = false;
        }
    }
}
