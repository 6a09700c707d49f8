/*
 * Reacts to timeline triggers for the ballet scene. _02_Ballet_Solo shows the trio object and its
 * reflection for the solo, and any other trigger fades the trio and its reflection in and turns
 * off the reflection correction a second later. Setting startFade to true makes the next Update
 * fade both out over half a second and then deactivate them. ChangeDancer1Material puts the first
 * dancer and its reflection on the ice material and enables their velocity trackers with the
 * renderers' materials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DancerController : MonoBehaviour, ITimelineTriggerHandler {

    public GameObject dancerTrio;
    public GameObject dancerTrio_reflection;

    public GameObject dancer1Particles;
    public GameObject dancer2Particles;
    public GameObject dancer3Particles;

    public DancerFade dancer1FadeEffect;
    public DancerFade dancer1ReflectionFadeEffect;

    public VelocityTracker dancer1VelocityTracker;
    public VelocityTracker dancer1ReflectionVelocityTracker;

    public FirstDancerReflectionCorrection correction;

    DancerFade dancerTrioFadeEffect;
    DancerFade dancerTrioReflectionFadeEffect;

    public bool startFade;

    public Material dancer1IceMaterial;


    public float reflectionAlpha = 0.85f;

    void ITimelineTriggerHandler.HandleEvent(EventTriggers trigger) {
        // Every trigger other than the solo one takes the else branch, so any other trigger sent
        // here restarts the trio fade-in.
        if(trigger == EventTriggers._02_Ballet_Solo) {
            MovementEffects.Timing.RunCoroutine(EnableGirl1());
        } else {
            MovementEffects.Timing.RunCoroutine(DisableGirl1());
            EnableTrio();
        }
    }

    void Awake() {
        dancer1Particles.SetActive(false);
        dancer2Particles.SetActive(false);
        dancer3Particles.SetActive(false);
    }

    void Start() {
        dancerTrio.SetActive(false);
        dancerTrio_reflection.SetActive(false);

        dancerTrioFadeEffect = dancerTrio.GetComponent<DancerFade>();
        dancerTrioReflectionFadeEffect = dancerTrio_reflection.GetComponent<DancerFade>();
    }

    IEnumerator<float> EnableGirl1() {
        // First dancer
        dancerTrio_reflection.transform.position = new Vector3(0,  0.0f, 0.1f);
        dancerTrio.SetActive(true);
        dancerTrio_reflection.SetActive(true);
        yield return MovementEffects.Timing.WaitForSeconds(0.1f);
    }

    IEnumerator<float> DisableGirl1() {
        yield return MovementEffects.Timing.WaitForSeconds(1f);
        correction.enabled = false;
    }

    void EnableTrio() {
        dancerTrio_reflection.transform.position = new Vector3(0, 0.32f, 0.1f);

        // Both fades run for 4.5 seconds with no delay, and the reflection stops at
        // reflectionAlpha (0.85 by default), so it stays slightly transparent.
        dancerTrioFadeEffect.FadeIn(1f, 4.5f, 0f);
        dancerTrioReflectionFadeEffect.FadeIn(reflectionAlpha, 4.5f, 0f);
    }

    IEnumerator<float> DisableTrio() {

        dancerTrioFadeEffect.FadeOut(1f, 0.5f);
        dancerTrioReflectionFadeEffect.FadeOut(reflectionAlpha, 0.5f);

        yield return MovementEffects.Timing.WaitForSeconds(0.5f);

        dancerTrio.SetActive(false);
        dancerTrio_reflection.SetActive(false);
    }

    void Update() {
        if(startFade == true)
        {
            MovementEffects.Timing.RunCoroutine(DisableTrio());
            // Resetting the flag means each request starts the fade-out only once.
            startFade = !startFade;
        }
    }
    public void ChangeDancer1Material()
    {
        Renderer meshRend = dancer1FadeEffect.GetComponent<Renderer>();
        Renderer reflRend = dancer1ReflectionFadeEffect.GetComponent<Renderer>();

        meshRend.material = dancer1IceMaterial;
        reflRend.material = dancer1IceMaterial;

        dancer1VelocityTracker.enabled = true;
        dancer1VelocityTracker.SetMaterial(meshRend.material);

        dancer1ReflectionVelocityTracker.enabled = true;
        dancer1ReflectionVelocityTracker.SetMaterial(reflRend.material);

    }
}
