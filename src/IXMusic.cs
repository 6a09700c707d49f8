using UnityEngine;

public class IXMusic : MonoBehaviour {

    private AudioSource audioSource;
	// Use this for initialization
	void Start () {
        audioSource = GetComponent<AudioSource>();
        DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
        if (audioSource.isPlaying)
        {
            // adjustments due to scene timeScale changes
            audioSource.time += Time.deltaTime - Time.deltaTime/Time.timeScale;
        }
	}
}
