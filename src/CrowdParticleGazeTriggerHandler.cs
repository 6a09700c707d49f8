/*
 * Switches this object's particle emission rate between 20 while it is gazed at and 1 otherwise,
 * by swapping two preset curves.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CrowdParticleGazeTriggerHandler : MonoBehaviour, IGazeEnterTriggerHandler, IGazeExitTriggerHandler {
    ParticleSystem.EmissionModule emission;

    ParticleSystem.MinMaxCurve slowRate = new ParticleSystem.MinMaxCurve(1);
    ParticleSystem.MinMaxCurve fastRate = new ParticleSystem.MinMaxCurve(20);

    void IGazeEnterTriggerHandler.HandleTrigger() {
        emission.rate = fastRate;
    }

    void IGazeExitTriggerHandler.HandleTrigger() {
        emission.rate = slowRate;
    }

    private void Start() {
        // The emission module is cached once in Start and still writes through to the particle
        // system.
        emission = GetComponent<ParticleSystem>().emission;
    }

}
