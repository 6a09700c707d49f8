using UnityEngine;

public class StartFade : MonoBehaviour {

    public DancerController danceController;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        
        
    }


    void Fade()
    {
        danceController.startFade = true;
    }
}
