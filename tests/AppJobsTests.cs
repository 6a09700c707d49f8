using System;
using System.Linq;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GameManager;

public class AppJobsTests : EngineTest
{
	/// <summary>
	/// Makes a GameObject named after T with the extra component types in more, parents it under
	/// parent keeping its world pose, then adds T and returns it, so Child&lt;Text&gt;(m) is a
	/// child named Text of the menu.
	/// </summary>
	internal static T Child<T>(Component parent, params Type[] more) where T : Component
	{
		var go = new GameObject(typeof(T).Name, more);
		go.transform.SetParent(parent.transform);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// One pause menu under the GameManager, with the CanvasGroup whose alpha the pause test reads
	/// and three distinct sprites so Assert.Same can tell which volume sprite is shown; it starts
	/// inactive.
	/// </summary>
	static PauseMenu Menu(GameManager gm)
	{
		var m = Child<PauseMenu>(gm, typeof(CanvasGroup));
		m.remainingSongTimeText = Child<Text>(m);
		m.volumeButtonImage = Child<Image>(m);
		(m.highVolumeSprite, m.mediumVolumeSprite, m.lowVolumeSprite) = (new Sprite(), new Sprite(), new Sprite());
		m.gameObject.SetActive(false);
		return m;
	}

	// What the main scene holds for the app flow.
	internal static void MainScene()
	{
		new GameObject("EventSystem", typeof(EventSystem), typeof(GazeInputModule));
		New<GvrViewer>().VRModeEnabled = false;
		New<GvrReticle>();
		NewDirector();
		var song = new GameObject("Song", typeof(GvrAudioSoundfield)).AddComponent<AudioSource>();
		song.clip = AudioClip.Create("song", 357000, 1, 1000, false);
		song.gameObject.AddComponent<AudioController>();
		New<VideoController>().mediaPlayers = new[] { New<MediaPlayer>() };
		New<CameraUIController>().screen = New<Image>("Screen");
	}

	// Behind the expiry check: the GameManager's own children (kept across loads); main registered.
	internal static GameManager Rig()
	{
		var gm = StartBehindExpiryCheck();
		gm.pauseMenu2D = Menu(gm);
		gm.pauseMenu3D = Menu(gm);
		gm.pauseMenu3DPivot = Child<Canvas>(gm).transform;
		var toggle = Child<ToggleCardboard>(gm);
		toggle.cardboardButton = Child<Button>(toggle);
		gm.toggleButtonUI = toggle.gameObject;
		Host.RegisterScene("main", MainScene);
		return gm;
	}

	/// <summary>
	/// One frame is enough because LoadScene queues its operation already at 0.9 progress, so the
	/// stub's per-frame pass loads it at once.
	/// </summary>
	internal static GameManager MainLoaded()
	{
		var gm = Rig();
		SceneManager.LoadScene("main", LoadSceneMode.Additive);
		Host.Frame();
		return gm;
	}

	/// <summary>
	/// View mode and GvrViewer's VR flag are set to agree, the reticle built by main is handed to
	/// the GameManager, and the song is started before one frame runs.
	/// </summary>
	static GameManager Content(ViewMode mode)
	{
		var gm = MainLoaded();
		gm.gameState = GameState.Title;
		gm.SetViewMode(mode);
		gm.gvrReticle = UnityEngine.Object.FindObjectOfType<GvrReticle>();
		GvrViewer.Instance.VRModeEnabled = mode == ViewMode.Cardboard;
		gm.StartGame();
		AudioController.instance.StartSong();
		Host.Frame();
		return gm;
	}

	/// <summary>
	/// Takes x,y pairs as fractions of the screen and sets one touch per pair, so Tap(0.5f, 0.5f)
	/// touches the centre; an odd trailing value is dropped, and Tap() with no values leaves no
	/// touches.
	/// </summary>
	internal static void Tap(params float[] xy) => Input.touches = Enumerable.Range(0, xy.Length / 2)
		.Select(i => new Touch { position = new Vector2(xy[2 * i] * Screen.width, xy[2 * i + 1] * Screen.height) }).ToArray();

	/// <summary>
	/// Compares by distance within 0.01, so small float errors from rotations and Euler angles do
	/// not fail a check.
	/// </summary>
	internal static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{expected} != {actual}");

	/// <summary>
	/// Gives the camera an offset position plus pitch 10, yaw 90 and roll 30, so tests can check
	/// that the cardboard menu pivot takes the position, pitch and yaw but not the roll.
	/// </summary>
	static Transform TurnCamera()
	{
		Transform cam = Director.instance.mainCamera;
		cam.position = new Vector3(1, 2, 3);
		cam.rotation = Quaternion.Euler(10, 90, 30);
		return cam;
	}

	[Fact]
	public void WarmWelcomeLoadsMainAndWaitsThenWakeMainSceneFinishesIntoTheViewMode()
	{
		var intro = IntroTests.StartIntro(out var gm);
		gm.toggleButtonUI.SetActive(false);
		Host.Run(1f);
		// The async load of main is held at 0.9 and not activated until a view mode is chosen, so
		// only the intro scene is loaded.
		Assert.Equal(0.9f, gm.MainLevelAsyncLoad.progress);
		Assert.Equal(1, SceneManager.sceneCount);

		intro.SelectViewMode(true);
		Host.Run(1f);
		Assert.Equal(GameState.Title, gm.gameState);
		Assert.Equal(2, SceneManager.sceneCount);
		Assert.True(GvrViewer.Instance.VRModeEnabled);
		Assert.True(gm.toggleButtonUI.activeSelf);
		Assert.True(gm.gvrReticle);
		Assert.True(intro.cardboardInstructionsPanel.gameObject.activeSelf);
		Host.Run(8f);
		Assert.Equal("main", SceneManager.GetActiveScene().name);
		Assert.Equal(1, SceneManager.sceneCount);
	}

	[Theory]
	[InlineData(ViewMode.Handheld)]
	[InlineData(ViewMode.Cardboard)]
	public void PauseReachesAudioVideoAndMenuAndUnpauseUndoesIt(ViewMode mode)
	{
		var gm = Content(mode);
		bool cardboard = mode == ViewMode.Cardboard;
		var song = AudioController.instance.timingAudioSource;
		var field = AudioController.instance.gvrAudioSoundField;
		var video = UnityEngine.Object.FindObjectOfType<MediaPlayer>().Control;
		var menu = cardboard ? gm.pauseMenu3D : gm.pauseMenu2D;
		var cam = TurnCamera();
		// The clip from MainScene is 357000 samples at 1000 Hz, 357 s; at 100.5 s, 256.5 s remain,
		// shown as 4:16 with the half second dropped.
		song.time = 100.5f;
		// Cardboard pauses through the viewer's trigger, handheld through a tap at the screen
		// centre.
		if (cardboard) GvrViewer.Instance.Triggered = true;
		else Tap(0.5f, 0.5f);
		Host.Run(0.3f);
		Assert.True(isPaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(song.isPlaying || field.isPlaying || video.IsPlaying());
		Assert.Equal("4:16", menu.remainingSongTimeText.text);
		Assert.Equal(1f, menu.GetComponent<CanvasGroup>().alpha);
		Assert.Equal(cardboard, gm.gvrReticle.gameObject.activeSelf);
		if (cardboard)
		{
			Near(cam.position, gm.pauseMenu3DPivot.position);
			Near(new Vector3(10, 90, 0), gm.pauseMenu3DPivot.eulerAngles);
		}

		gm.UnPauseGame();
		Host.Run(0.3f);
		Assert.False(isPaused || menu.gameObject.activeSelf || gm.gvrReticle.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(song.isPlaying && field.isPlaying && video.IsPlaying());
	}

	[Fact]
	public void TapsNearTheEdgesDoNotPauseButLosingFocusDoes()
	{
		var gm = Content(ViewMode.Handheld);
		// Four touches at once, each close to one edge (x 0.05 and 0.95, y 0.1 and 0.95), must not
		// pause, while losing focus pauses at once without waiting for a frame.
		Tap(0.05f, 0.5f, 0.95f, 0.5f, 0.5f, 0.1f, 0.5f, 0.95f);
		Host.Frame();
		Assert.False(isPaused);
		gm.SendMessage("OnApplicationFocus", false);
		Assert.True(isPaused);
	}

	[Fact]
	public void ToggleVolumeCyclesLowMediumHighOnBothMenusAndTheSoundfield()
	{
		var gm = Content(ViewMode.Handheld);
		var field = AudioController.instance.gvrAudioSoundField;
		// From the starting level the toggles go Low, Medium, High with soundfield volumes 0.5,
		// 0.75 and 1; both menus, not only the one in use, must show the matching sprite.
		foreach (var (level, volume) in new[] { (VolumeLevel.Low, 0.5f), (VolumeLevel.Medium, 0.75f), (VolumeLevel.High, 1f) })
		{
			gm.ToggleVolume();
			Assert.Equal(level, gm.volumeLevel);
			Assert.Equal(volume, field.volume);
			foreach (var m in new[] { gm.pauseMenu2D, gm.pauseMenu3D })
				Assert.Same(level == VolumeLevel.Low ? m.lowVolumeSprite : level == VolumeLevel.Medium ? m.mediumVolumeSprite : m.highVolumeSprite, m.volumeButtonImage.sprite);
		}
	}

	[Fact]
	public void BackButtonSwitchesToHandheldAndTheToggleButtonBackToCardboard()
	{
		var gm = Content(ViewMode.Cardboard);
		var gaze = EventSystem.current.GetComponent<GazeInputModule>();
		var toggle = gm.toggleButtonUI.GetComponent<ToggleCardboard>();
		// The back button leaves cardboard, turning off VR and gaze input and showing the
		// cardboard button; a tap then pauses, as handheld allows.
		GvrViewer.Instance.BackButtonPressed = true;
		Host.Frame();
		Assert.Equal(ViewMode.Handheld, gm.viewMode);
		Assert.False(GvrViewer.Instance.VRModeEnabled || gaze.enabled);
		Assert.True(toggle.cardboardButton.gameObject.activeSelf);
		Tap(0.5f, 0.5f);
		Host.Run(0.3f);
		Assert.True(isPaused);

		toggle.TappedToggleModeButton();
		Host.Run(0.3f);
		Assert.Equal(ViewMode.Cardboard, gm.viewMode);
		Assert.True(GvrViewer.Instance.VRModeEnabled && gaze.enabled);
		Assert.False(isPaused || gm.pauseMenu2D.gameObject.activeSelf || toggle.cardboardButton.gameObject.activeSelf);
	}

	[Fact]
	public void RestartFromThePauseMenuReloadsMainThroughTransitionToTitle()
	{
		var gm = Content(ViewMode.Handheld);
		int mains = 0;
		bool transition = false;
		// Registering both builders again lets the test see the transition scene run and count how
		// often main is rebuilt.
		Host.RegisterScene("transition", () => transition = true);
		Host.RegisterScene("main", () => { mains++; MainScene(); });
		// Changing the volume first shows that the restart sets it back to High.
		gm.ToggleVolume();
		Tap(0.5f, 0.5f);
		Host.Run(0.3f);

		gm.pauseMenu2D.PressedRestartButton();
		Host.Run(9f);
		Assert.True(transition);
		Assert.Equal(1, mains);
		Assert.Equal("main", SceneManager.GetActiveScene().name);
		Assert.Equal(GameState.Title, gm.gameState);
		Assert.Equal(VolumeLevel.High, gm.volumeLevel);
		Assert.Same(gm.pauseMenu2D.highVolumeSprite, gm.pauseMenu2D.volumeButtonImage.sprite);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(isPaused || gm.canTapToPause);
		Assert.True(EventSystem.current.GetComponent<GazeInputModule>().enabled && gm.gvrReticle);
	}

	// Exits from the GameManager, the pause menu and the credits; a second credits press must not start the fade anew.
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void ExitFadesToBlackThenQuits(int entry)
	{
		var gm = Content(ViewMode.Handheld);
		var credits = New<CreditScreenController>();
		credits.exitApplicationButtons = new GameObject("ExitButtons");
		var screen = CameraUIController.instance.screen;
		// entry picks the way out: 0 the GameManager, 1 the 2D pause menu, 2 the credits; start is
		// read after the call, so the 2.5 to 2.6 s window counts from the press.
		new Action[] { gm.ExitApplication, gm.pauseMenu2D.PressedExitAppButton, credits.PressedExitButton }[entry]();
		float start = Time.unscaledTime;
		Assert.False(gm.toggleButtonUI.GetComponent<ToggleCardboard>().cardboardButton.gameObject.activeSelf);
		Host.Run(0.5f);
		credits.exitApplicationButtons.SetActive(true);
		// Had this second press restarted the fade, the quit would come about 3 s after start,
		// outside the window checked below.
		if (entry == 2) credits.PressedExitButton();
		Host.Run(0.6f);
		Assert.Equal(Color.black, screen.color);
		Assert.True(screen.gameObject.activeSelf && credits.exitApplicationButtons.activeSelf);
		Assert.False(Host.quit);
		Host.Run(2f);
		Assert.InRange(Host.quitTime - start, 2.5f, 2.6f);
	}

	[Fact]
	public void RecenterButtonRecentresAndTheCardboardMenuFollowsAFrameLater()
	{
		var gm = Content(ViewMode.Cardboard);
		var cam = TurnCamera();
		gm.PressedRecenterButton();
		Assert.Equal(1, GvrViewer.Instance.recenterCount);
		Assert.NotEqual(cam.position, gm.pauseMenu3DPivot.position);
		Host.Frame();
		Near(cam.position, gm.pauseMenu3DPivot.position);
		Near(new Vector3(10, 90, 0), gm.pauseMenu3DPivot.eulerAngles);
	}

	[Fact]
	public void UnloadIntroSceneLeavesMainAndFadesInOnceItIsAloneThenCompleteGameGoesToCredits()
	{
		var gm = Rig();
		GameObject logo = null;
		Host.RegisterScene("IntroSequence", () => logo = new GameObject("Logo"));
		// Both loads run in the same frame in queue order, the intro as Single and then main
		// added, so the intro stays active until UnloadIntroScene makes main active.
		SceneManager.LoadScene("IntroSequence");
		SceneManager.LoadScene("main", LoadSceneMode.Additive);
		Host.Frame();
		var cam = Director.instance.mainCamera.GetComponent<Camera>();
		var screen = CameraUIController.instance.screen;

		gm.UnloadIntroScene();
		Assert.Equal("main", SceneManager.GetActiveScene().name);
		Assert.False(logo || cam.enabled);
		Assert.Equal(Color.black, screen.color);
		Host.Frame();
		Assert.True(cam.enabled);
		Host.Run(0.5f);
		Assert.InRange(screen.color.a, 0.4f, 0.7f);
		Host.Run(1f);
		Assert.False(screen.gameObject.activeSelf);
		Assert.Equal(Color.clear, screen.color);

		// Set first so the test sees CompleteGame clear it.
		gm.canTapToPause = true;
		gm.CompleteGame();
		Assert.Equal(GameState.Credits, gm.gameState);
		Assert.True(gm.HasCompletedContent && !gm.canTapToPause);
	}

	[Fact]
	public void CameraUIFadeRunsInUnscaledTimeThenHides()
	{
		StartBehindExpiryCheck();
		var ui = New<CameraUIController>();
		var screen = ui.screen = New<Image>();
		Host.Frame();
		// The twin is made after the first controller has run a frame; one frame later the first
		// is still the instance and the twin is destroyed.
		var twin = New<CameraUIController>();
		Host.Frame();
		Assert.True(CameraUIController.instance == ui && !twin);
		// With time scale 0 the fade must still advance on unscaled time: halfway through 1 s from
		// red to blue, blue is near 0.5.
		Time.timeScale = 0f;
		ui.Fade(Color.red, Color.blue, 1f);
		Host.Run(0.5f);
		Assert.InRange(screen.color.b, 0.4f, 0.6f);
		Assert.True(screen.gameObject.activeSelf);
		Host.Run(0.6f);
		Assert.Equal(Color.blue, screen.color);
		Assert.False(screen.gameObject.activeSelf);
	}
}
