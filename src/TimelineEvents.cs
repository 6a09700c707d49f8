/*
 * Routes timeline events to the scene objects of the current act. TimelineDescriptors calls
 * incrementSection as the song reaches each section, and calls triggerBasicEvent and
 * triggerTriggerEvent for other events. Both dispatchers switch on the sections counter first, so
 * the same track or trigger reaches different objects in different acts. Start must run before any
 * dispatch, since it caches the handler interfaces from the public GameObjects and hides every act
 * and the credits. The End trigger in section 6 starts a coroutine that fades to the credits and
 * completes the game.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
//AudioSource signals are always emitted based on the audio time. This makes all timeline scripts inherently synchronized.


[RequireComponent (typeof(AudioSource))]
public class TimelineEvents : MonoBehaviour {
	/// <summary>
	/// Counts the sections reached; the dispatchers treat 2, 3 and 4 as acts 1, 2 and 3, and 6 as
	/// the ending.
	/// </summary>
	public int sections = 0;


	//Act 1 Subscribers
	[Header("Act 1 Subscribers")]
	public GameObject freddieAct1;
	public GameObject pianoHandler;
	public GameObject heartHandler;
	public GameObject windcock;

	//Act 2 Subscribers
	[Header("Act 2 Subscribers")]
	public GameObject act2SkyBoxAnimators;
    public GameObject act2DanceParticles;
	public GameObject[] act2ParticleContainers;
	public GameObject act2DanceController;
	public GameObject act2BandController;
	public GameObject[] act2JumbotronLights;
	public GameObject[] act2BandLights;
	/// <summary>
	/// Interface views of the public objects above, resolved once in Start.
	/// </summary>
	ITimelineBasicHandler _pianoHandler;
	ITimelineBasicHandler _freddieAct1;
	ITimelineBasicHandler _heartHandler;
	ITimelineBasicHandler _act2DanceParticles;
	JumbotronFlashes[] _act2JumbotronLights;
	ITimelineTriggerHandler _act2DanceController;
	ITimelineTriggerHandler _act2BandController;
	ITimelineTrackHandler _act2SkyBoxAnimators;
	ITimelineTrackHandler[] _act2BandLights;

	//Act 3 Subscribers
	[Header("Act 3 Subscribers")]
	public GameObject act3Flashes;
	ITimelineTrackHandler _act3FlashesEvents;
	ITimelineTriggerHandler _act3FlashesColors;

    // Stage Emergence
    [Header("Emergence")]
    public NewStageEmergence act1Emergence;
    public NewStageEmergenceAct2 act2Emergence;
    public NewStageEmergence act3Emergence;

	//Acts
    [Header("Acts")]
	[Header("Act 4 Subscribers")]
	public GameObject[] acts;
	public GameObject credits;
	public GameObject reverseSphere;

	// binders for polymorphic triggers
    [Header("Handlers")]
    public ActivationManager[] actHandlers;



	// Use this for initialization
	void Start () {
        sections = 0;
		_pianoHandler = pianoHandler.GetComponent<ITimelineBasicHandler> ();
		_freddieAct1 = freddieAct1.GetComponent<ITimelineBasicHandler> ();
		_act2DanceParticles = act2DanceParticles.GetComponent<ITimelineBasicHandler> ();
		_heartHandler = heartHandler.GetComponent<ITimelineBasicHandler> ();
		_act2JumbotronLights = new JumbotronFlashes[act2JumbotronLights.Length];
		for (int i = 0; i < act2JumbotronLights.Length; i++)
			_act2JumbotronLights [i] = act2JumbotronLights [i].GetComponent <JumbotronFlashes>();
		_act2DanceController = act2DanceController.GetComponent<ITimelineTriggerHandler> ();
		_act2BandController = act2BandController.GetComponent<ITimelineTriggerHandler> ();
		_act2SkyBoxAnimators = act2SkyBoxAnimators.GetComponent<ITimelineTrackHandler> ();
		_act2BandLights = new ITimelineTrackHandler[act2BandLights.Length];
		for (int i = 0; i < _act2BandLights.Length; i++)
			_act2BandLights [i] = act2BandLights [i].GetComponent <ITimelineTrackHandler>();

		_act3FlashesColors = act3Flashes.GetComponent<ITimelineTriggerHandler> ();
		// The same act 3 object serves as both the track handler and the colour trigger handler.
		_act3FlashesEvents = act3Flashes.GetComponent<ITimelineTrackHandler> ();

		DisableAllActs ();
		credits.SetActive (false);
	}

	/// <summary>
	/// Post-increment activates the handler at the old count and then advances it: with sections at
	/// 1 it activates actHandlers[1] and sections becomes 2, so act 1 events start matching.
	/// </summary>
	public void incrementSection() {
			actHandlers[sections++].Activate();
    }

    /// <summary>
    /// Advances the count without activating any handler.
    /// </summary>
    public void incrementSectionWithoutTrigger() {
        sections++;
    }

	//Called when scheduler matched time to descriptors
	public void triggerBasicEvent(EventTracks index) {
        // In section 2, tracks other than the two listed are dropped; in sections 3 and 4, every
        // unlisted track falls through to the default handlers.
        switch (sections) {
            case 2: // Act 1
                switch (index) {
				case EventTracks.piano_scene1:
					_pianoHandler.HandleEvent ();
					_heartHandler.HandleEvent ();
					break;

                case EventTracks.StageLoading:
                    act1Emergence.HandleEvent();
                    break;
                default:
                    break;

                }

                break;
            case 3:
                //ACT 2
                switch (index) {
			case EventTracks.particle_pulse:
				_act2DanceParticles.HandleEvent ();
				break;

                case EventTracks.StageLoading:
                    act2Emergence.HandleEvent();
                 break;

			default:
				// Any other act 2 track goes to the sky box animators and then to every band light
				// in array order.
				_act2SkyBoxAnimators.HandleEvent(index);
				for (int i = 0; i < _act2BandLights.Length; i++)
					_act2BandLights [i].HandleEvent(index);
					break;
				
				}
				break;
			case 4:
				//ACT 3
				switch (index) {
				case EventTracks.StageLoading:
					act3Emergence.HandleEvent();
					break;
				default:
					_act3FlashesEvents.HandleEvent(index);
					break;
				}
				break;

			default:
				break;
		}
	}

	//Called when scheduler matches time to descriptors
	public void triggerTriggerEvent(EventTriggers trigger, EventTracks index) {
		// Switches first on track, then on section, then on trigger; Animations covers sections 2,
		// 3, 4 and 6, and Colors covers only section 4.
		switch (index) {
		case EventTracks.Animations:
			//ACT 1 - ANIMATIONS
			switch (sections) {
			case 2:
				switch (trigger) {
				case EventTriggers._01b_Windcock:
						// Both components are looked up again on every call.
						windcock.GetComponent<Animator>().SetTrigger("Play");
					windcock.GetComponent<SWS.splineMove>().StartMove();
					break;
                default:
                    break;
				}
				break;
			case 3:
				switch (trigger) {
				case EventTriggers._02_Ballet_Solo:
					// The ballet solo also fires the act 1 Freddie handler before the dance
					// controller.
					_freddieAct1.HandleEvent();
					_act2DanceController.HandleEvent (trigger);
					break;
				case EventTriggers._03_Ballet_Duette:
					_act2DanceController.HandleEvent (trigger);
					break;
				case EventTriggers.PARTICLES_ON:
					for (int i = 0; i < act2ParticleContainers.Length; i++)
						act2ParticleContainers [i].SetActive (true);
				break;
				case EventTriggers.PARTICLES_OFF:
					for (int i = 0; i < act2ParticleContainers.Length; i++)
						act2ParticleContainers [i].SetActive (false);
					break;
				case EventTriggers.LED_GUITAR_ON:
					for (int i = 0; i < _act2JumbotronLights.Length; i++)
							_act2JumbotronLights [i].useGuitar = true;
					break;
				case EventTriggers.LED_GUITAR_OFF:
					for (int i = 0; i < _act2JumbotronLights.Length; i++)
							_act2JumbotronLights [i].useGuitar = false;
					break;
				default:
					// Section 3 triggers not listed above go to the band controller.
					_act2BandController.HandleEvent(trigger);
					break;
					}
				break;
			case 4:
				switch (trigger) {
				case EventTriggers._06_Opera:
						GafManager.instance.ActivateAct3GAF();
						break;
					default:
						break;
				}
				break;
			case 6:
				switch (trigger) {
				case EventTriggers.End:
					StartCoroutine (LoadCreditsWithDelay (4.0f));
					break;
				default:
					break;
				}
				break;
			}
			break;
		case EventTracks.Colors:
			switch (sections) {
			case 4:
					_act3FlashesColors.HandleEvent (trigger);
					break;
			}
			break;
		}
	}

	void DisableAllActs() {
		for (int i = 0; i < acts.Length; i++) {
			acts [i].SetActive (false);
		}
	}

	/// <summary>
	/// Waits the given delay, then fades to black over 1 s and waits it out so the swap below
	/// happens unseen. It then shows the credits and fades back in over 2 s before disabling the
	/// overlay.
	/// </summary>
	IEnumerator LoadCreditsWithDelay(float delay) {
		yield return new WaitForSeconds (delay);

		FindObjectOfType<ToggleCardboard> ().HideButton ();
		CameraUIController.instance.EnableSceen ();
		CameraUIController.instance.Fade (Color.clear, Color.black, 1f, 0f, false);
		yield return new WaitForSeconds (1f);

		DisableAllActs ();
		// Recenters the view while the screen is black, before the credits are shown.
		GvrViewer.Instance.Recenter ();
		reverseSphere.SetActive (false);
		credits.SetActive (true);
		credits.GetComponent<CreditScreenController>().ToggleEndCreditsOn();
		CameraUIController.instance.Fade (Color.black, Color.clear, 2f, 0f, true);

		yield return new WaitForSeconds (2f);
		CameraUIController.instance.DisableScreen ();
		// Without a GameManager the credits stay up and the game is not completed.
		if (GameManager.instance != null) {
			GameManager.instance.gvrReticle.gameObject.SetActive (true);
			GameManager.instance.CompleteGame ();
		}
    }
}
