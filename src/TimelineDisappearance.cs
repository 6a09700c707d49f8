/*
 * Turns off groups of objects in a fixed order, one group per timeline event. Start looks up the
 * IDisactivatableObject component on each object of every step. Each HandleEvent calls TurnOff on
 * every object in the current step, then moves counter on to the next step.
 */
using UnityEngine;

public class TimelineDisappearance : MonoBehaviour, ITimelineBasicHandler {

	int counter = 0;
	public DisappearanceData[] disappearSteps = new DisappearanceData[12];

	public void Start() 
    {
		for (int i = 0; i < disappearSteps.Length; i++)
        {
			disappearSteps [i].calls = new IDisactivatableObject[disappearSteps [i].objects.Length];
			for (int j = 0; j < disappearSteps [i].objects.Length; j++)
            {
				// Resolving the components once here means HandleEvent does not need GetComponent
				// calls.
				disappearSteps [i].calls [j] = disappearSteps [i].objects [j].GetComponent<IDisactivatableObject> ();
			}
		}
	}

    public void HandleEvent()
    {
	    for (int i = 0; i < disappearSteps[counter].calls.Length; i++)
        {
		    disappearSteps[counter].calls[i].TurnOff();
	    }
	    counter++;
    }
}
