/*
 * Drives the intro flow and the small start-screen components through a scripted engine host,
 * advancing frames or simulated seconds with Host and asserting on panels, scene state and game
 * state. StartIntro builds the intro scene in code and begins main loading, and the long theory
 * walks it from the logos into the main scene in both view modes. The other tests each build one
 * component in place, then check its fades, gaze responses or scene changes at set times.
 * Destroyed Unity objects test false, which is how several checks confirm that a panel or
 * controller has gone.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static AppJobsTests;

public class IntroTests : EngineTest
{
	// The intro scene (panels start transparent; the warm welcome has four hidden images) and main
	// loading as GameManager.Start would begin it.
	internal static IntroSequenceHandler StartIntro(out GameManager gm)
	{
		// Returns the handler and, through the out parameter, the GameManager whose main loading
		// has begun. The scene's contents exist only once LoadScene runs the builder registered
		// here.
		gm = Rig();
		IntroSequenceHandler intro = null;
		Host.RegisterScene("IntroSequence", () =>
		{
			// Seeding inside the builder fixes the shuffle that the main test depends on. With
			// three images to view, the order 2, 3, 1 is shown and image 0 never is.
			UnityEngine.Random.InitState(0); // the warm welcome shuffles its images to 2, 3, 1, 0
			intro = New<IntroSequenceHandler>();
			// Each panel starts at alpha 0, so a later check for alpha 1 proves that the handler
			// faded that panel in.
			CanvasGroup Panel() { var p = Child<CanvasGroup>(intro); p.alpha = 0f; return p; }
			(intro.zalreTecLogoPanel, intro.ixbebexLogoPanel, intro.splashPanel, intro.headphonesPanel) = (Panel(), Panel(), Panel(), Panel());
			(intro.cardboardInstructionsPanel, intro.chooseViewModePanel, intro.loadingScreenCanvas) = (Panel(), Panel(), Panel());
			var welcome = intro.warmWelcomeController = Child<WarmWelcomeController>(intro, typeof(CanvasGroup));
			(welcome.maxImagesToView, welcome.imageDisplayTime) = (3, 0.5f);
			// Four disabled images, one more than maxImagesToView, so one of them stays unseen.
			for (int i = 0; i < 4; i++) Child<Image>(welcome).enabled = false;
			New<Director>().mainCamera = new GameObject("IntroCamera").transform;
		});
		SceneManager.LoadScene("IntroSequence");
		// One frame lets the loaded scene start before main loading is begun by name.
		Host.Frame();
		gm.StartCoroutine("LoadMainAsync");
		return intro;
	}

	/// <summary>
	/// Runs the same intro for handheld and cardboard. Only cardboard stops on the motion
	/// instructions, and only handheld pauses on the final tap.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void IntroRunsLogosSplashWarmWelcomeAndTheViewModeChoiceIntoMain(bool cardboard)
	{
		var intro = StartIntro(out var gm);
		// Eight seconds covers both logo panels, which are destroyed by then, and leaves the
		// splash fully shown.
		Host.Run(8f);
		Assert.False(intro.zalreTecLogoPanel || intro.ixbebexLogoPanel);
		Assert.Equal(1f, intro.splashPanel.alpha);

		var images = intro.warmWelcomeController.GetComponentsInChildren<Image>();
		intro.TappedContinueButton();
		Host.Run(4f);
		Assert.False(intro.splashPanel || intro.warmWelcomeController);
		// The last image viewed (index 1) stays enabled, while the two shown before it (2 and 3)
		// are cleared. Index 0 keeps its colour.
		Assert.Same(images[1], images.Single(i => i.enabled));
		Assert.Equal(2, images.Count(i => i.color == Color.clear));
		Assert.Equal(1f, intro.headphonesPanel.alpha);

		intro.TappedContinueButton();
		Host.Run(1f);
		Assert.Equal(1f, intro.chooseViewModePanel.alpha);
		intro.SelectViewMode(cardboard);
		Assert.Equal(cardboard ? ViewMode.Cardboard : ViewMode.Handheld, gm.viewMode);
		Host.Run(2f);
		if (cardboard) // the motion instructions stay until Continue
		{
			Assert.True(intro.cardboardInstructionsPanel.gameObject.activeSelf);
			intro.TappedContinueButton();
			Host.Frame();
		}
		// Main must be the active scene and the only one left, so the intro scene has been
		// unloaded.
		Assert.Equal("main", SceneManager.GetActiveScene().name);
		Assert.Equal(1, SceneManager.sceneCount);
		gm.StartGame();
		Tap(0.5f, 0.5f);
		Host.Frame();
		// A centre tap after StartGame pauses the handheld game but not the cardboard one.
		Assert.Equal(!cardboard, GameManager.isPaused);
	}

	/// <summary>
	/// The async load is expected to report 0.9 and hold there for a frame before the level
	/// activates. At that point the slider and the percent text show 90, and the level's builder
	/// has not run yet.
	/// </summary>
	[Fact]
	public void SplashSceneLoadsTheLevelWithTheSliderAndTextFollowingProgress()
	{
		StartBehindExpiryCheck();
		bool loaded = false;
		Host.RegisterScene("level", () => loaded = true);
		var splash = New<SplashSceneController>();
		(splash.level, splash.progressBar, splash.textField) = ("level", New<Slider>(), New<Text>());
		Host.Frame();
		Host.Frame();
		Assert.Equal(0.9f, splash.progressBar.value);
		Assert.Equal("90", splash.textField.text);
		Assert.False(loaded);
		Host.Frame();
		Assert.Equal("level", SceneManager.GetActiveScene().name);
		Assert.True(loaded);
	}

	/// <summary>
	/// In cardboard, the 360 splash deactivates itself on its first frame. In handheld,
	/// PressedStart shows the black image, fades it to white over about a second and then hides the
	/// splash.
	/// </summary>
	[Fact]
	public void Splash360HidesInCardboardAndPressedStartFadesToWhiteThenHides()
	{
		var gm = StartBehindExpiryCheck();
		gm.viewMode = ViewMode.Cardboard;
		var hidden = New<Splash360Controller>();
		Host.Frame();
		Assert.False(hidden.gameObject.activeSelf);

		gm.viewMode = ViewMode.Handheld;
		var splash = New<Splash360Controller>();
		var image = splash.blackImage = New<Image>();
		image.gameObject.SetActive(false);
		Host.Frame();
		splash.PressedStart();
		Assert.True(image.gameObject.activeSelf);
		Host.Run(0.5f);
		Assert.InRange(image.color.a, 0.4f, 0.6f);
		Host.Run(0.6f);
		Assert.Equal(Color.white, image.color);
		Assert.False(splash.gameObject.activeSelf);
	}

	/// <summary>
	/// About half filled at 0.25 s puts a full fill near 0.5 s. The click fires once there and the
	/// fill resets to 0.
	/// </summary>
	[Fact]
	public void SplashGazeButtonFillsWhileGazedAndClicksOnceFull()
	{
		StartBehindExpiryCheck();
		var button = New<SplashGazeButton>();
		button.triggerButton = New<Button>();
		int clicks = 0;
		button.triggerButton.onClick.AddListener(() => clicks++);
		Host.Frame();
		button.SetGazingBool(true);
		Host.Run(0.25f);
		Assert.InRange(button.myRadialImage.fillAmount, 0.45f, 0.55f);
		Assert.Equal(0, clicks);
		Host.Run(0.3f);
		Assert.Equal(1, clicks);
		Assert.Equal(0f, button.myRadialImage.fillAmount);
	}

	/// <summary>
	/// The reticle hides at once, and the screen is about half faded at 0.25 s of the 0.5 s
	/// fadeTime. Only after the fade do the iris, the song and the soundfield start. Then the
	/// screen, the button and its four child canvases are off, and the state is Content.
	/// </summary>
	[Fact]
	public void PlayButtonFadesOutStartsTheSongAndTheGame()
	{
		var gm = MainLoaded();
		gm.gameState = GameManager.GameState.Title;
		gm.SetViewMode(ViewMode.Handheld);
		gm.gvrReticle = Object.FindObjectOfType<GvrReticle>();
		var play = New<UIPlayButton>();
		play.fadeTime = 0.5f;
		var iris = New<Animator>();
		iris.enabled = false;
		play.iris = iris.gameObject;
		var children = Enumerable.Range(0, 4).Select(_ => Child<Canvas>(play).gameObject).ToArray();
		var screen = CameraUIController.instance.screen;
		Host.Frame();

		play.PressedStartButton();
		Assert.False(gm.gvrReticle.gameObject.activeSelf);
		Host.Run(0.25f);
		Assert.InRange(screen.color.a, 0.4f, 0.6f);
		Assert.False(iris.enabled);
		Host.Run(1f);
		Assert.True(iris.enabled && AudioController.instance.timingAudioSource.isPlaying && AudioController.instance.gvrAudioSoundField.isPlaying);
		Assert.False(screen.gameObject.activeSelf || play.gameObject.activeSelf || children.Any(c => c.activeSelf));
		Assert.Equal(GameManager.GameState.Content, gm.gameState);
	}

	/// <summary>
	/// Gazing at the exit button turns it green and leaving turns it white. A trigger while gazed
	/// turns it blue and quits, and it stays blue after the gaze leaves.
	/// </summary>
	[Fact]
	public void ExitButtonTurnsGreenWhiteThenBlueAndQuitsOnce()
	{
		MainLoaded();
		var exit = New<UIExitButton>();
		var image = exit.GetComponent<Image>();
		var gaze = EventSystem.current.GetComponent<GazeInputModule>();
		Host.Frame();
		gaze.gazeObject = exit.gameObject;
		Host.Frame();
		Assert.Equal(Color.green, image.color);
		gaze.gazeObject = null;
		Host.Frame();
		Assert.Equal(Color.white, image.color);
		gaze.gazeObject = exit.gameObject;
		GvrViewer.Instance.Triggered = true;
		Host.Frame();
		Assert.Equal(Color.blue, image.color);
		Assert.True(Host.quit);
		gaze.gazeObject = null;
		Host.Frame();
		Assert.Equal(Color.blue, image.color);
	}

	/// <summary>
	/// A tap starts a one-second fade. The audio and the soundfield wait until alpha reaches 1.
	/// </summary>
	[Fact]
	public void RestartGameTouchFadesInThenPlaysAudioAndSoundfield()
	{
		StartBehindExpiryCheck();
		var restart = new GameObject("Restart", typeof(AudioSource), typeof(CardboardAudioSoundfield)).AddComponent<RestartGame>();
		(restart.fadeImage, restart.fadeTime) = (New<Image>(), 1f);
		restart.fadeImage.color = Color.clear;
		restart.audioSource = restart.GetComponent<AudioSource>();
		restart.audioSource.clip = AudioClip.Create("restart", 10000, 1, 1000, false);
		restart.audioSoundfield = restart.GetComponent<CardboardAudioSoundfield>();
		Tap(0.5f, 0.5f);
		Host.Run(0.5f);
		Assert.InRange(restart.fadeImage.color.a, 0.4f, 0.6f);
		Assert.False(restart.audioSource.isPlaying);
		Host.Run(0.6f);
		Assert.True(restart.fadeImage.color.a >= 1f && restart.audioSource.isPlaying && restart.audioSoundfield.isPlaying);
	}

	/// <summary>
	/// The overlay stays while main is loaded beside another scene and goes once main is unloaded.
	/// DestroyDirector removes the director, and the restart screen turns act1Fade off. In
	/// Instahand mode a new overlay is gone after one frame.
	/// </summary>
	[Fact]
	public void OverlayGoesWhenOneSceneIsLeftDirectorGoesAfterAFrameRestartScreenHidesAct1Fade()
	{
		var gm = StartBehindExpiryCheck();
		SceneManager.LoadScene("main", LoadSceneMode.Additive);
		Host.Frame();
		var overlay = New<BlackTransitionOverlay>();
		NewDirector();
		New<DestroyDirector>();
		var act1Fade = new GameObject("Act1Fade");
		var restartScreen = new GameObject("RestartScreen");
		restartScreen.SetActive(false);
		// The field is set while the object is inactive, so it is in place when OnEnable runs on
		// activation.
		restartScreen.AddComponent<RestartScreenController>().act1Fade = act1Fade;
		restartScreen.SetActive(true);
		Host.Run(0.2f);
		Assert.True(overlay);
		Assert.False(Director.instance || act1Fade.activeSelf);
		SceneManager.UnloadScene("main");
		Host.Run(0.1f);
		Assert.False(overlay);

		gm.viewMode = ViewMode.Instahand;
		SceneManager.LoadScene("main", LoadSceneMode.Additive);
		Host.Frame();
		overlay = New<BlackTransitionOverlay>();
		Host.Frame();
		Assert.False(overlay);
	}

	[Fact]
	public void PlayMoveGoesToTheGazePositionWhileGazedAndBackToRest()
	{
		MainLoaded();
		// The counter is static and is reset so that earlier tests cannot affect it.
		PlayMove.PlayCounter = 0;
		var move = New<PlayMove>();
		var material = move.gameObject.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit"));
		var gaze = EventSystem.current.GetComponent<GazeInputModule>();
		Host.Frame();
		// Gazing moves the object to its gaze position and tints it cyan. Losing the gaze returns
		// it to rest and to white.
		gaze.gazeObject = move.gameObject;
		Host.Run(0.5f);
		Near(move.restartGazePosition, move.transform.position);
		Assert.Equal(Color.cyan, material.color);
		gaze.gazeObject = null;
		Host.Run(0.5f);
		Near(move.restartRestingPosition, move.transform.position);
		Assert.Equal(Color.white, material.color);
	}
}
