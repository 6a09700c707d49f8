/*
 * Deactivates every GameObject in every step at Start. Each HandleEvent then activates the next
 * step's group in array order and advances counter, so the number of calls must stay within
 * emergeSteps.Length.
 */
using UnityEngine;

public class NewStageEmergenceAct2 : MonoBehaviour
{
    public EmergeObjectsAct2[] emergeSteps = new EmergeObjectsAct2[12];
    int counter;

    public void Start () 
    {
        for (int i = 0; i < emergeSteps.Length; i++)
        {
            for (int j = 0; j < emergeSteps[i].objects.Length; j++)
            {
                emergeSteps[i].objects[j].SetActive(false);
            }
        }
    }

	public void HandleEvent ()
    {
        for (int i = 0; i < emergeSteps[counter].objects.Length; i++)
        {
            emergeSteps[counter].objects[i].SetActive(true);
        }

        counter++;
    }
}
