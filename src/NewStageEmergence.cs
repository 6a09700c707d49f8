/*
 * Switches groups of objects one step per HandleEvent call, with counter tracking the next step.
 * When turnOnOrOff is true, Start first sets every object to the opposite state so each step can
 * flip its group.
 */
using UnityEngine;

public class NewStageEmergence : MonoBehaviour
{
    public EmergeObjects[] emergeSteps = new EmergeObjects[12];
    public bool turnOnOrOff;   //turn the objects on or off
    int counter;

    public void Start () 
    {
        for (int i = 0; i < emergeSteps.Length; i++)
        {
            // When turnOnOrOff is false, Start changes nothing, and objects keep their scene state
            // until their step disables them.
            if (turnOnOrOff == true)
            {
                for (int j = 0; j < emergeSteps[i].objects.Length; j++)
                {
                    emergeSteps[i].objects[j].enabled = !turnOnOrOff;
                }
            }
        }
    }

	public void HandleEvent ()
    {
        //turn all the objects on or off
        for (int i = 0; i < emergeSteps[counter].objects.Length; i++)
        {
            emergeSteps[counter].objects[i].enabled = turnOnOrOff;
        }

        counter++;
    }
}
