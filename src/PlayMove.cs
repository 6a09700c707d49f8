using UnityEngine;

[RequireComponent(typeof(Collider))]
public class PlayMove : MonoBehaviour, IGvrGazeResponder
{
	public GameObject PlayButton;
	public Transform target;
	public Vector3 restartGazePosition = new Vector3(0f, 1.7f, 1.72f);
	public Vector3 restartRestingPosition = new Vector3(0f, 1.7f, 2f);
	public float smoothFactor = 2f;

	// 1 while the button is moving to its gaze position, 0 while it returns to rest
	public static int PlayCounter = 0;

	void Start()
	{
		SetGazedAt(false);
	
		// Initializes the button location
		transform.position = new Vector3(0f, 1.7f, 2f);
	}
	
	void Update()
	{
		// PlayCounter is static, so all PlayMove instances share it and move together.
		if (PlayCounter == 1)
		{
			// Lerps the button to "show" selection
			transform.position = Vector3.Lerp(transform.position, restartGazePosition, Time.deltaTime * smoothFactor + 0.2f);
		}
		if (PlayCounter == 0)
		{	
			// Lerps the button back to "original" location
			transform.position = Vector3.Lerp(transform.position, restartRestingPosition, Time.deltaTime * smoothFactor + 0.2f);
		}
	}
	
    /** 
     * Sets the color of the GameObject that has the GazeResponder.
     *
     * Changes the color to cyan if gazed at and white if not,
     * and moves the button forward or backward accordingly.
     */
    public void SetGazedAt(bool gazedAt)
    {
        // Renderer.material gives this object its own material instance, so other objects sharing
        // the material keep their color.
        GetComponent<Renderer>().material.color = gazedAt ? Color.cyan : Color.white;
		
		// Call the forward and backward functions
		if (gazedAt == true)
			{
				PlayForward();
			}
			else 
			{
				PlayBackward();
			}			
    }
    
	
	// Switch the counter between the resting and gaze states
	public void PlayForward() {
		if (PlayCounter == 0) {
			PlayCounter = 1;
		} 
	}
	public void PlayBackward() {
		if (PlayCounter == 1) {
			PlayCounter = 0;
		} 
	}
	
	public void OnGazeEnter()
	{	
		SetGazedAt(true);
	}
	
	public void OnGazeExit()
	{
		SetGazedAt(false);
	}
	
	public void OnGazeTrigger()
	{

	}
}
