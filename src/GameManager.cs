/*
 * Singleton that survives scene loads and moves the app through WarmWelcome, Title, Content and
 * Credits. Start first runs an expiry check that can divert to an expiration scene. In WarmWelcome
 * it preloads "main" additively with activation held back until WakeMainScene releases it, after
 * which MainSceneWasLoaded wires up the reticle and intro handler. During Content the game pauses
 * on focus loss, on central taps in handheld mode, or on the Cardboard trigger, and SetViewMode
 * picks the 2D or 3D PauseMenu. The static isPaused, GamePause and VolumeChanged let other scripts
 * follow pause and volume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Globalization;
using System.IO;

/// <summary>
/// Central class for regulating game states. 
/// </summary>
public class GameManager : MonoBehaviour {
    /// <summary>
    /// Stored by SaveDate and LoadDate as the DateTime.ToBinary long written as text, not through a
    /// serializer.
    /// </summary>
    [Serializable]
    class PlayData {
        public DateTime lastPlayTime;
    }

    public enum VolumeLevel { Low, Medium, High };

    public enum GameState{
        WarmWelcome,
        Title,
        Content,
        Credits
    };
    /// <summary>
    /// The Inspector value decides which branch Start takes.
    /// </summary>
    public GameState gameState = GameState.WarmWelcome;

    private bool loadingMain;
    private AsyncOperation mainLevelAsyncLoad;

    private bool contentCompleted;

    /// <summary>
    /// Static, kept in step with Time.timeScale by PauseGame and UnPauseGame, and reset by Restart.
    /// </summary>
    public static bool isPaused;
    public PauseMenu pauseMenu2D, pauseMenu3D;
	public Transform pauseMenu3DPivot;

    /// <summary>
    /// Chosen from the view mode in Start (Title branch) or SetViewMode; PauseGame, UnPauseGame and
    /// Restart act on it.
    /// </summary>
    private PauseMenu currentPauseMenu;

    public delegate void PauseEvent(bool v);
    /// <summary>
    /// Invoked with true on pause and false on unpause, only when something is subscribed.
    /// </summary>
    public static PauseEvent GamePause;

	public delegate void VolumeChangeEvent(VolumeLevel v);
    public static VolumeChangeEvent VolumeChanged;

	public VolumeLevel volumeLevel = VolumeLevel.High;

    /// <summary>
    /// The first instance persists across loads; a later duplicate destroys itself at once and
    /// returns so the rest of its Awake does nothing.
    /// </summary>
    void Awake () {
	if (instance == null) {
	    instance = this;
	    DontDestroyOnLoad (gameObject);
	} else if (instance != this) {
	    DestroyImmediate (gameObject);
	    return;
	}
    }

    public static GameManager instance = null;
    public ViewMode viewMode;
	public GameObject toggleButtonUI;

    /// <summary>
    /// Update pauses on a tap only while this is true; it is set for handheld Content and cleared
    /// for Cardboard, Credits and after Restart.
    /// </summary>
    public bool canTapToPause = false;

    public bool HasCompletedContent {
        get {
            return contentCompleted;
        }
    }

    public AsyncOperation MainLevelAsyncLoad {
        get {
            return mainLevelAsyncLoad;
        }
    }

    /// <summary>
    /// Not serialized, so it starts at 0 each run until SetResolution fills it in at runtime.
    /// </summary>
    [System.NonSerialized]
    public int desiredRenderTextureWidth = 0;
    [System.NonSerialized]
    public int desiredRenderTextureHeight = 0;

    [System.NonSerialized]
    public GvrReticle gvrReticle;

    IEnumerator Start() {
        Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

		// When expired, the expiration scene is already loading, so neither state branch runs.
		if (CheckExpiration())
			yield break;

        if (gameState == GameState.WarmWelcome) {
            StartCoroutine(LoadMainAsync());
            EventSystem.current.GetComponent<GazeInputModule>().enabled = false;
        } else if (gameState == GameState.Title) {
			bool usingCardboard = GvrViewer.Instance.VRModeEnabled;
			if (usingCardboard) {
				viewMode = ViewMode.Cardboard;
				currentPauseMenu = pauseMenu3D;
			} else {
				viewMode = ViewMode.Handheld;
				currentPauseMenu = pauseMenu2D;
			}
			gvrReticle = FindObjectOfType<GvrReticle>();
			EventSystem.current.GetComponent<GazeInputModule>().enabled = true;
        }
    }

	[SerializeField]
	bool pauseGameOnUnfocus = true;
	void OnApplicationFocus(bool focusStatus){
		if (gameState == GameState.Content) {
			if (pauseGameOnUnfocus && focusStatus == false)
				PauseGame();
		}
	}

    /// <summary>
    /// With allowSceneActivation false, Unity holds the load at progress 0.9 and isDone stays
    /// false, so the wait below ends only after WakeMainScene allows activation.
    /// </summary>
    IEnumerator LoadMainAsync() {
        if (loadingMain)
            yield break;

		mainLevelAsyncLoad = null;
		mainLevelAsyncLoad = SceneManager.LoadSceneAsync("main", LoadSceneMode.Additive);

        mainLevelAsyncLoad.allowSceneActivation = false;

        yield return new WaitUntil(() => mainLevelAsyncLoad.isDone == true);
        
        MainSceneWasLoaded();
    }

    /// <summary>
    /// Scaled time stops here; the menu fade and WaitForSecondsRealtime use unscaled time and keep
    /// running. In Cardboard the reticle is shown and the 3D menu is placed in front of the camera
    /// before it fades in.
    /// </summary>
    void PauseGame() {
        Time.timeScale = 0f;
        if (GamePause != null)
            GamePause(true);
        isPaused = true;

		if (viewMode == ViewMode.Cardboard) {
			gvrReticle.gameObject.SetActive(true);

			Recenter3DPauseMenu();
		}

        currentPauseMenu.ShowPauseMenu();
    }
        
    public void UnPauseGame() {
        // While a menu fade is running, the call is ignored rather than queued.
        if (PauseMenu._isPausing)
            return;
        
        currentPauseMenu.ClosePauseMenu();

		if (viewMode == ViewMode.Cardboard) {
			gvrReticle.gameObject.SetActive(false);
		}

        Time.timeScale = 1f;
        if (GamePause != null)
            GamePause(false);
        isPaused = false;
    }

	/// <summary>
	/// Cycles High to Low to Medium to High; for example, starting at High, three presses give Low,
	/// Medium, High. Both menus are updated so their icons agree whichever one is current.
	/// </summary>
	public void ToggleVolume() {
        if (volumeLevel == VolumeLevel.High)
        {
            volumeLevel = VolumeLevel.Low;
        }
        else if (volumeLevel == VolumeLevel.Medium)
        {
            volumeLevel = VolumeLevel.High;
        }
        else {
            volumeLevel = VolumeLevel.Medium;
        }
        pauseMenu2D.ToggleVolumeLevel(volumeLevel);
        pauseMenu3D.ToggleVolumeLevel(volumeLevel);
        if (VolumeChanged != null)
            VolumeChanged(volumeLevel);
    }

    /// <summary>
    /// Show the main scene and start the game
    /// </summary>
    public void WakeMainScene() {
        // Null when no preload was started, as when Start began in Title; then only the state
        // changes.
        if (mainLevelAsyncLoad != null) {
            mainLevelAsyncLoad.allowSceneActivation = true;
        }
        // Load the main scene already. The only difference here is that the    
        // start text will be enabled. This will become the 'Title' scene.
        gameState = GameState.Title;
    }

    /// <summary>
    /// Runs after the additive preload activates and again after Restart's reload. The reticle is
    /// looked up again because the one found earlier may belong to a scene that has since been
    /// unloaded.
    /// </summary>
    void MainSceneWasLoaded() {
        // The WarmWelcomeVideo can end up making the user's experience in VR unexpected
        GvrViewer.Instance.VRModeEnabled = viewMode == ViewMode.Cardboard ? true : false;
		toggleButtonUI.SetActive(true);
        if (IntroSequenceHandler.instance != null)
            IntroSequenceHandler.instance.OnMainSceneWasLoaded();

        gvrReticle = FindObjectOfType<GvrReticle>();
    }

    /// <summary>
    /// Cameras under the Director's camera are switched off and the screen covered in black before
    /// "IntroSequence" unloads. ReEnableCameras then brings them back once the unload completes.
    /// </summary>
    public void UnloadIntroScene() {
		// Make the new scene the main scene
		Scene mainScene = SceneManager.GetSceneByName("main");
		SceneManager.SetActiveScene(mainScene);
			
		Camera[] mainCameras = Director.instance.mainCamera.GetComponentsInChildren<Camera>();
		for (int i = 0; i < mainCameras.Length; i++) {
			mainCameras[i].enabled = false;
		}

		CameraUIController.instance.EnableSceen();
		CameraUIController.instance.Fade(Color.black, Color.black, 0.1f, 0, false);

		SceneManager.UnloadScene("IntroSequence");
		EventSystem.current.GetComponent<GazeInputModule>().enabled = true;
		StartCoroutine(ReEnableCameras(mainCameras));
    }

	IEnumerator ReEnableCameras(Camera[] cams){
		// sceneCount drops to 1 only when the intro scene has finished unloading.
		yield return new WaitWhile(() => SceneManager.sceneCount > 1);
		for (int i = 0; i < cams.Length; i++) {
			cams [i].enabled = true;
		}
		// Two frames pass with cameras on behind the black cover before it fades to clear over one
		// second, and the cover is disabled after that second.
		yield return null;
		yield return null;
		CameraUIController.instance.Fade(Color.black, Color.clear, 1.0f, 0f, true);
		yield return new WaitForSeconds(1);
		CameraUIController.instance.DisableScreen();
	}

    /// <summary>
    /// Records whether a GvrViewer exists so Update starts polling its trigger and back button. The
    /// state change applies only from Title.
    /// </summary>
    public void StartGame() {
        if (GvrViewer.Instance != null) {
            gvrViewerInstanceFound = true;
        }
        
        // if still in the main menu scene, start the game
        // and hide the title
        if (gameState == GameState.Title) {
            gameState = GameState.Content;
			if (viewMode == ViewMode.Handheld) {
				EventSystem.current.GetComponent<GazeInputModule>().enabled = false;
				FindObjectOfType<ToggleCardboard>().ShowButton();
                canTapToPause = true;
			} else {
				FindObjectOfType<ToggleCardboard>().HideButton();
			}
			gvrReticle.gameObject.SetActive(false);
        }
    }

	public void SwitchViewToHandheld(){
		if (instance.gameState != GameState.Content)
			return;

        // A paused game stays paused but moves to the 2D menu, with the 3D menu object switched
        // off.
        if (isPaused) {
            pauseMenu2D.ShowPauseMenu();
            pauseMenu3D.gameObject.SetActive(false);
        } else {
            canTapToPause = true;
        }

        gvrReticle.gameObject.SetActive(false);
        GvrViewer.Instance.VRModeEnabled = false;
		SetViewMode(ViewMode.Handheld);
		EventSystem.current.GetComponent<GazeInputModule>().enabled = false;
		FindObjectOfType<ToggleCardboard>().ShowButton();

	}

	/// <summary>
	/// The pivot takes the camera's position plus its pitch and yaw with roll dropped; for example,
	/// euler (10, 95, 4) becomes (10, 95, 0), so the menu stays level.
	/// </summary>
	void Recenter3DPauseMenu(){
		Transform cameraTransform = Director.instance.mainCamera;
		pauseMenu3DPivot.position = cameraTransform.position;
		Vector3 rotation = cameraTransform.rotation.eulerAngles;
		rotation = new Vector3 (rotation.x, rotation.y, 0);
		pauseMenu3DPivot.rotation = Quaternion.Euler (rotation);
	}

    bool gvrViewerInstanceFound = false;
	void Update () {

        // If the screen is touched during the content in handheld mode, pause the game
        if (Input.touchCount > 0)
        {
            // Only a new first touch starts the check, but every current touch is then tested by
            // index.
            if (Input.GetTouch(0).phase == TouchPhase.Began) {

                Touch[] myTouches = Input.touches;
                List<int> touchIds = new List<int>();

				for (int i = 0; i < myTouches.Length; i++) {
					touchIds.Add (i);
                }

                for (int i = 0; i < touchIds.Count; i++) {
                    float touchX = Input.GetTouch(touchIds[i]).position.x;
                    float touchY = Input.GetTouch(touchIds[i]).position.y;

                    // Positions become screen fractions, and touches in the border band are
                    // skipped: left or right 10%, bottom 15%, top 10%. On a 1000x2000 screen, (50,
                    // 1000) gives xPerc 0.05 and is skipped, while (500, 1000) gives 0.5, 0.5 and
                    // pauses if the flags allow.
                    float xPerc = touchX / Screen.width;
                    float yPerc = touchY / Screen.height;

                    if (xPerc < 0.1f || xPerc > 0.9f || yPerc < 0.15f || yPerc > 0.9f) {
                        continue;
                    } else {
                        if (canTapToPause && viewMode == ViewMode.Handheld && isPaused == false && gameState == GameState.Content && PauseMenu._isPausing == false) {
                            PauseGame();
                            // Stops after the first qualifying touch so PauseGame runs once per
                            // tap.
                            break;
                        }
                    }
                }
            }
        }

		// Polling starts only after StartGame has found a GvrViewer; the back button always drops
		// to handheld view.
		if (gvrViewerInstanceFound) {
			// Handle events
			if (GvrViewer.Instance.Triggered) {
				GvrTriggerPulled ();
			}

			if (GvrViewer.Instance.BackButtonPressed) {
				SwitchViewToHandheld ();
			}

		}

	}

	/// <summary>
	/// Acts only in Cardboard during Content. The trigger pauses when not paused and no fade is
	/// running. While paused, it re-centres the 3D menu unless the EventSystem's selected object is
	/// on the "UI" layer, in which case the button handles the press.
	/// </summary>
	void GvrTriggerPulled(){
		// In cardboard mode
		if (viewMode == ViewMode.Cardboard) {
            if (gameState == GameState.Content)
            {
                if (isPaused == false && PauseMenu._isPausing == false)
                {
                    PauseGame();
                }
                else if (isPaused == true)
                {

                    if (EventSystem.current.IsPointerOverGameObject())
                    {
                        PointerEventData data = new PointerEventData(EventSystem.current);
                        if (data.selectedObject != null)
                        {
                            if (data.selectedObject.layer == LayerMask.NameToLayer("UI"))
                            {
                                // Hits a pause menu button
                                return;
                            }
                        }
                    }
                    // Recenters at any other time
                    Recenter3DPauseMenu();
                }
            }
		}
	}

    /// <summary>
    /// Cardboard always uses the 3D menu without tap-to-pause; handheld uses the 2D menu and
    /// enables tapping only in Content.
    /// </summary>
    public void SetViewMode(ViewMode _viewMode){
		viewMode = _viewMode;
		if (viewMode == ViewMode.Cardboard) {
			currentPauseMenu = pauseMenu3D;
            canTapToPause = false;
        } else {
			currentPauseMenu = pauseMenu2D;
            if (gameState == GameState.Content)
            {
                canTapToPause = true;
            }
        }
	}

    /// <summary>
    /// After this, HasCompletedContent reports true and taps no longer pause.
    /// </summary>
    public void CompleteGame() {
        gameState = GameState.Credits;
        contentCompleted = true;
        canTapToPause = false;
    }

	public void RestartContent(){
		StartCoroutine (Restart ());
	}

	/// <summary>
	/// Because GameManager persists across loads, this coroutine outlives the single-mode loads
	/// below, and its waits use unscaled time because the game may be paused. It goes to
	/// "transition", reloads "main" with activation held, turns VR off before activation, then
	/// reruns MainSceneWasLoaded. After that it returns to Title with volume High, restores VR from
	/// viewMode, and clears the pause state last.
	/// </summary>
	IEnumerator Restart(){
		EventSystem.current.GetComponent<GazeInputModule>().enabled = false;
		gvrReticle.gameObject.SetActive(false);
		toggleButtonUI.SetActive(false);
        currentPauseMenu.ClosePauseMenu();

		// Wait a little for the volume control to fade away
		yield return StartCoroutine(WaitForSecondsRealtime(1.0f));
		GvrViewer.Instance.VRModeEnabled = false;
		SceneManager.LoadScene("transition");
		yield return StartCoroutine(WaitForSecondsRealtime(0.1f));
		GvrViewer.Instance.VRModeEnabled = viewMode == ViewMode.Cardboard ? true : false;
		yield return StartCoroutine(WaitForSecondsRealtime(1.0f));

        AsyncOperation mainReload = SceneManager.LoadSceneAsync("main");
        mainReload.allowSceneActivation = false;

        // Unity stops a held load at exactly 0.9 progress, so this waits for loading to finish
        // short of activation.
        yield return new WaitUntil(() => mainReload.progress == 0.9f);

        yield return StartCoroutine(WaitForSecondsRealtime(1.0f));

        yield return StartCoroutine(WaitForSecondsRealtime(1.0f));
        GvrViewer.Instance.VRModeEnabled = false;
		mainReload.allowSceneActivation = true;

		yield return new WaitUntil(() => mainReload.isDone == true);
		yield return StartCoroutine(WaitForSecondsRealtime(1.0f));

        MainSceneWasLoaded();

		gameState = GameState.Title;
		volumeLevel = VolumeLevel.High;
		pauseMenu2D.ToggleVolumeLevel(volumeLevel);
		pauseMenu3D.ToggleVolumeLevel(volumeLevel);
		GvrViewer.Instance.VRModeEnabled = viewMode == ViewMode.Cardboard ? true : false;
		yield return StartCoroutine(WaitForSecondsRealtime(1.0f));

        Time.timeScale = 1f;
        isPaused = false;
		canTapToPause = false;
		EventSystem.current.GetComponent<GazeInputModule>().enabled = true;
	}

    /// <summary>
    /// Counts unscaledDeltaTime frame by frame, so it works at timeScale 0. The &lt;= check means
    /// 1.0 s at 0.016 s per frame ends after 63 frames, at 1.008 s.
    /// </summary>
    IEnumerator WaitForSecondsRealtime(float seconds) {
        float timer = 0f;
        while (timer <= seconds) {
            yield return null;
            timer += Time.unscaledDeltaTime;
        }
    }

    public void PressedRecenterButton(){
		if (GvrViewer.Instance != null) {
			GvrViewer.Instance.Recenter ();
			if (viewMode == ViewMode.Cardboard) {
				// The 3D menu is re-placed one frame later, after the recenter has had a frame to
				// reach the camera.
				StartCoroutine (RecenterPauseMenu ());
			}
		}
	}

	IEnumerator RecenterPauseMenu(){
		yield return null;
		Recenter3DPauseMenu	();
	}

	void LoadExpirationScene(){
        SceneManager.LoadScene("Expiration", LoadSceneMode.Single);
	}

	public void ExitApplication(){
		toggleButtonUI.GetComponent<ToggleCardboard>().HideButton();
		StartCoroutine(ExitRoutine());
	}
		
	/// <summary>
	/// Fades to black over one second, then waits 2.5 s in real time before quitting.
	/// </summary>
	IEnumerator ExitRoutine(){
		CameraUIController.instance.EnableSceen();
		CameraUIController.instance.Fade(Color.clear, Color.black, 1f, 0f, false);
		yield return StartCoroutine(WaitForSecondsRealtime (2.5f));
		Application.Quit ();
	}
		
	/// <summary>
	/// Checks the app expiration date and last play time for cheats.
	/// </summary>
	/// <returns><c>true</c>, if the app has expired or the clock was turned back, <c>false</c> otherwise.</returns>
	bool CheckExpiration(){
		DateTime expireDate = new DateTime (2017, 5, 17); // May 17, 2017 

		// CompareTo is zero or positive when now is at or past the cut-off; the time is still
		// saved before diverting.
		int expDate = DateTime.Now.CompareTo (expireDate);
		if (expDate >= 0) {
			SaveDate ();
			LoadExpirationScene ();
			return true;
		}
			
		PlayData savedData;
		bool hasLastPlayed = LoadDate (out savedData);
		// A saved time later than now means the clock is behind a previous run; for example, saved
		// 10:00 and now 09:00 gives a negative result and expiry. Otherwise the current time is
		// saved.
		if (hasLastPlayed) {
			expDate = DateTime.Now.CompareTo (savedData.lastPlayTime);
			if (expDate < 0) {
				LoadExpirationScene ();
				return true;
			}
		}
		SaveDate ();
		return false;
	}

	void SaveDate(){
		PlayData playData = new PlayData ();
		playData.lastPlayTime = DateTime.Now;
		// Overwrites playInfo.dat under persistentDataPath, using invariant culture so LoadDate
		// can parse it on any locale.
		File.WriteAllText(Application.persistentDataPath + "/playInfo.dat", playData.lastPlayTime.ToBinary().ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Returns false with null data when the file is missing or its text is not a long; otherwise
	/// it rebuilds the time with FromBinary.
	/// </summary>
	bool LoadDate(out PlayData _data){
		if(File.Exists(Application.persistentDataPath + "/playInfo.dat")){
			long savedTime;
			if (long.TryParse(File.ReadAllText(Application.persistentDataPath + "/playInfo.dat"), NumberStyles.Integer, CultureInfo.InvariantCulture, out savedTime)) {
				PlayData data = new PlayData ();
				data.lastPlayTime = DateTime.FromBinary(savedTime);
				_data = data;
				return true;
			}
		}
		_data = null;
		return false;
	}
}
