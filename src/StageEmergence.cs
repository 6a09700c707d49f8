/*
 * Runs a sequence of stage reveal steps from timeline events. Start hides each listed object's
 * Renderer and caches its IActivatableStageObject. Each HandleEvent applies the next step, calling
 * Accentuate on all its objects when the step's accent flag is set and TurnOn otherwise, then
 * advances counter.
 */
using UnityEngine;

public class StageEmergence : MonoBehaviour, ITimelineBasicHandler
{
    public EmergeData[] emergeSteps = new EmergeData[12];
    int counter;

    public void Start () 
    {
        for (int i = 0; i < emergeSteps.Length; i++)
        {
            // calls is built parallel to objects, so calls[j] belongs to objects[j].
            emergeSteps[i].calls = new IActivatableStageObject[emergeSteps[i].objects.Length];
            for (int j = 0; j < emergeSteps[i].objects.Length; j++)
            {
                emergeSteps[i].calls[j] = emergeSteps[i].objects[j].GetComponent<IActivatableStageObject>();
                emergeSteps[i].objects[j].GetComponent<Renderer>().enabled = false;
            }
        }


    }

	public void HandleEvent ()
    {
        for (int i = 0; i < emergeSteps[counter].calls.Length; i++)
        {
            if (emergeSteps[counter].accent)
            {
                emergeSteps[counter].calls[i].Accentuate();
            }
            else
            {
                emergeSteps[counter].calls[i].TurnOn();
            }
        }

        // counter is never reset, so the number of events must not exceed emergeSteps.Length.
        counter++;
    }
}
