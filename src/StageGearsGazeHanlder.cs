/*
 * Links every instance in the scene so that one gaze triggers them all. At Start, each instance
 * finds all instances and caches their Animator and GazeBasedTrigger. Gazing at any of them fires
 * Play on every animator, then disables every instance and every gaze trigger.
 */
using UnityEngine;

public class StageGearsGazeHanlder : MonoBehaviour, IGazeEnterTriggerHandler
{
	StageGearsGazeHanlder[] gears;
	Animator[] anims;
	GazeBasedTrigger[] gbts;
	int debugCounter;
	#region IGazeEnterTriggerHandler implementation

	void IGazeEnterTriggerHandler.HandleTrigger ()
	{
		int count = gears.Length;
		for (int i = 0; i < count; i++)
		{
			anims[i].SetTrigger("Play");
		}
		for (int i = 0; i < count; i++)
		{
			gears[i].enabled = false;
		}
		for (int i = 0; i < count; i++)
		{
			gbts[i].enabled = false;
		}
	}

	#endregion
		// Use this for initialization
		void Start ()
		{
			// Only instances on active objects are found, so gears that are inactive at this
			// moment are left out of the group.
			gears = FindObjectsOfType <StageGearsGazeHanlder>();
			anims = new Animator[gears.Length];
			gbts = new GazeBasedTrigger[gears.Length];

			for (int i = 0; i < gears.Length; i++)
			{
				anims[i] = gears[i].GetComponent<Animator>();
				gbts[i] = gears[i].GetComponent<GazeBasedTrigger>();
			}

		}

}
