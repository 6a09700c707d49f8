/*
 * On each enable, restarts one animator state at a random normalized start time up to
 * maxStartPoint. With speedOffset set, it also applies a random playback speed from 0.1 to 1, so
 * copies of the same animation fall out of step.
 */
using UnityEngine;

public class Act5AnimOffset : MonoBehaviour {
    public Animator anim;
    public string animStateName;
    private float startPoint;
    public float maxStartPoint;
    private float speed;
    public bool speedOffset = false;

	// Use this for initialization
	void Start () {
        
	}

    private void OnEnable()
    {
        speed = Random.Range(.1f, 1.0f);
        startPoint = Random.Range(0, maxStartPoint);

        if (!speedOffset)
        {
            // Layer -1 lets the Animator play the first state named animStateName.
            anim.Play(animStateName, -1, startPoint);
        }
        else
        {
            anim.speed = speed;
            anim.Play(animStateName, -1, startPoint);
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
