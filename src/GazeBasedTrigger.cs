using UnityEngine;

/// <summary>
/// This is a triggering system based on user gaze at a design time set distance from this object.
/// It uses a circular range of detection. The trigger delegates the actual handling to any class that
/// implements the IGazeEnterTriggerHandler or IGazeExitTriggerHandler interface.
/// </summary>
public class GazeBasedTrigger : MonoBehaviour {

    public enum ShapeType {
        Circular, XOnly, YOnly
    }
    public ShapeType rangeShape;
    public float range;
    public bool directionIsStatic = true;
    private float triggersPerSecond = 1;
    private float triggerCooldown;
    private Vector3 gazeDirection;
    private Vector3 playerCurrentLookDirection;
    private IGazeEnterTriggerHandler gazeEnterTriggerHandler;
    private IGazeExitTriggerHandler gazeExitTriggerHandler;
    private bool entered;
    private bool hasEnterTrigger;
    private bool hasExitTrigger;


	// Use this for initialization
	void Start () {

        if (Singleton<Director>.instance == null || Singleton<Director>.instance.mainCamera == null)
        {
            enabled = false;
            return;
        }

        gazeDirection = (transform.position - Singleton<Director>.instance.mainCamera.position).normalized;
        gazeEnterTriggerHandler = GetComponent<IGazeEnterTriggerHandler>();
        gazeExitTriggerHandler = GetComponent<IGazeExitTriggerHandler>();

        if (gazeEnterTriggerHandler != null)
            hasEnterTrigger = true;
        if (gazeExitTriggerHandler != null)
            hasExitTrigger = true;

    }
	
	void Update () {

        if (GameManager.isPaused == true)
            return;
        if (triggerCooldown > 0)
            triggerCooldown = triggerCooldown > Time.deltaTime ? triggerCooldown - Time.deltaTime : 0;

        // Apply trigger only at trigger window set by triggers per second
        if (triggerCooldown <= 0)
        {
            if (!directionIsStatic)
                gazeDirection = (transform.position - Singleton<Director>.instance.mainCamera.position).normalized;
            playerCurrentLookDirection = Singleton<Director>.instance.mainCamera.TransformDirection(Vector3.forward);
            float delta = Vector3.Angle(gazeDirection, playerCurrentLookDirection);
            if (!entered && delta < range)
            {
                entered = true;
                triggerCooldown = 1 / triggersPerSecond;
                if (hasEnterTrigger)
                    gazeEnterTriggerHandler.HandleTrigger();
            }
            else if (entered && delta > range)
            {
                entered = false;
                if (hasExitTrigger)
                    gazeExitTriggerHandler.HandleTrigger();
            }
        }



    }
}
