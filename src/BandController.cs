/*
 * Drives the act-two stage show from timeline triggers. Awake hides the stage parts, the second
 * pair of jumbotron backgrounds and the flash particles, and each recognised trigger then plays
 * GAF baked clips, reveals stage pieces or switches jumbotron content. Work outside this component
 * goes to the GafManager singleton and the act-two stage dimmer, so GafManager.instance must exist
 * before any trigger that uses it arrives. Triggers not listed in the switch fall through to the
 * default case and are ignored.
 */
using UnityEngine;

public class BandController : MonoBehaviour, ITimelineTriggerHandler {

    public GameObject danceMountains;

    [Header("Stage Parts")]
    public GameObject[] stageParts;

    [Header("Stage GAF")]
    public GameObject stageRoger;
    public GameObject stageJohn;

    [Header("Jumbotron Ch 1")]
    public GameObject leftTronCharacter1;
    public GameObject rightTronCharacter1;
    public GameObject leftTronBackground1;
    public GameObject rightTronBackground1;

    [Header("Jumbotron Ch 2")]
    public GameObject leftTronCharacter2;
    public GameObject rightTronCharacter2;
    public GameObject leftTronBackground2;
    public GameObject rightTronBackground2;

    [Header("Mood Lighting")]
    public StageDimmerAllMoodyForTheLadies act2StageDimmer;

    [Header("Flashes")]
    public GameObject particles;

    /// <summary>
    /// Hiding these in Awake means they appear only once their triggers fire, and the later
    /// triggers rely on this starting state.
    /// </summary>
    private void Awake() {
        DeActivateObjextInArray(stageParts);
        leftTronBackground2.SetActive(false);
        rightTronBackground2.SetActive(false);
        particles.SetActive(false);
    }

    void ITimelineTriggerHandler.HandleEvent(EventTriggers trigger) {
        switch (trigger) {
            case EventTriggers.ACT2_BLUE_FREDDIE:
                // gotoAndPlay(1) restarts the clip from its first frame, so a repeated trigger
                // replays it from the beginning.
                leftTronCharacter1.GetComponent<GAF.Core.GAFBakedMovieClip>().gotoAndPlay(1);
                break;
            case EventTriggers.ACT2_RED_FREDDIE:
                rightTronCharacter1.GetComponent<GAF.Core.GAFBakedMovieClip>().gotoAndPlay(1);
                break;
            case EventTriggers.ACT2_STAGE_GAF:
                stageJohn.GetComponent<GAF.Core.GAFBakedMovieClip>().gotoAndPlay(1);
                stageRoger.GetComponent<GAF.Core.GAFBakedMovieClip>().gotoAndPlay(1);

                break;
            // Swaps the dance-mountain scenery for the stage parts, then starts GafManager's
            // starting and confetti animations; the arguments 24 and 2 are passed through
            // unchanged.
            case EventTriggers._03b_Drummer_Stage: //End of cutscene 2
                danceMountains.SetActive(false);
                ActivateObjectsInArray(stageParts);
                GafManager.instance.ActivateStartingGAF();
                GafManager.instance.ActivateConfettiGAF(24, 2);
                break;
            case EventTriggers._05_Brian_JumboJohn_JumboRoger:
                //paganini solo
                GafManager.instance.ActivateSoloGAF();
                GafManager.instance.DeActivateConfettiGAF(10);
                //change lighting
                act2StageDimmer.enabled = true;
                act2StageDimmer.go();
                break;
            case EventTriggers._05b_DrummerIN:
                //swithc jumbotron
                leftTronBackground2.SetActive(true);
                rightTronBackground2.SetActive(true);
                leftTronBackground1.SetActive(false);
                rightTronBackground1.SetActive(false);
                GafManager.instance.ActivateJumboGAF();
                particles.SetActive(true);
                break;
            default:
                break; 
        }
    }

    /// <summary>
    /// Activates every element in order; the loop stops at the first element that throws, leaving
    /// earlier ones already active.
    /// </summary>
    private void ActivateObjectsInArray(GameObject[] gos) {
        for (int i = 0; i < gos.Length; i++) {
            gos[i].SetActive(true);
        }
    }

    private void DeActivateObjextInArray(GameObject[] gos) {
        for (int i = 0; i < gos.Length; i++) {
            gos[i].SetActive(false);
        }
    }
}
