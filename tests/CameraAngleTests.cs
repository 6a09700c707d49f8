/*
 * Checks the camera-angle triggers, the credit screens and the credit panels by turning a head
 * transform through sequences of yaws, then checking which clips play, which renderers show and
 * which panels are active. Each test first calls StartBehindExpiryCheck and then builds components
 * through the helpers below. Turn changes the yaw stored in the shared angle and facing fields, so
 * a test that uses NewAngle or Trigger must call it before it turns. On requires that a clip's
 * playing state and its renderer's enabled state agree. Active writes activeSelf flags as a string
 * of x and - so the asserts stay short.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GAF.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CameraAngleTests : EngineTest
{
	/// <summary>
	/// NewAngle, Trigger and Turn all use this field. Trigger reuses it once it is set, so every
	/// trigger in one test reads the same head.
	/// </summary>
	CameraAngleUpdater angle;
	/// <summary>
	/// Holds the head's current yaw in degrees and starts at 0 in each test instance. A first
	/// Turn(0) therefore spends exactly one frame at zero, because the do-while runs at least once.
	/// </summary>
	float facing;

	CameraAngleUpdater NewAngle()
	{
		angle = New<CameraAngleUpdater>();
		angle.cameraHead = new GameObject("Head").transform;
		return angle;
	}

	// Turns the head to each yaw in steps of at most 10 degrees, one frame a step.
	void Turn(params float[] yaws)
	{
		foreach (float yaw in yaws)
			do
			{
				// MoveTowards moves at most 10 degrees per step and lands exactly on yaw, so the
				// != check ends the loop. For example, a turn from 0 to 50 takes five frames: 10,
				// 20, 30, 40, 50.
				facing = Mathf.MoveTowards(facing, yaw, 10f);
				angle.cameraHead.rotation = Quaternion.Euler(0f, facing, 0f);
				Host.Frame();
			} while (facing != yaw);
	}

	// A camera-angle trigger (they share these fields) with its thresholds at 35 and 65 degrees.
	T Trigger<T>(GameObject on = null) where T : Component
	{
		// Using dynamic lets one helper set angle, lhs and rhs on any trigger type that has these
		// members. A missing member fails at run time, not at compile time. Passing on puts this
		// trigger on the same object as an existing one.
		dynamic trigger = (on ?? new GameObject()).AddComponent<T>();
		trigger.angle = angle ?? NewAngle();
		trigger.lhs = 35f;
		trigger.rhs = 65f;
		return trigger;
	}

	static GAFBakedMovieClip NewClip()
	{
		var clip = New<GAFBakedMovieClip>();
		// Clips start hidden so that On can require the renderer to follow the playing state from
		// the first frame.
		clip.GetComponent<Renderer>().enabled = false;
		return clip;
	}

	// Whether the clip plays and shows (they must agree).
	static bool On(GAFBakedMovieClip clip)
	{
		// The test fails at once if a clip plays while hidden or shows while stopped.
		Assert.Equal(clip.isPlaying(), clip.GetComponent<Renderer>().enabled);
		return clip.isPlaying();
	}

	/// <summary>
	/// Writes one character per object, in order. For example, objects that are active, inactive,
	/// active give "x-x".
	/// </summary>
	static string Active(IEnumerable<GameObject> objects) => string.Concat(objects.Select(o => o.activeSelf ? "x" : "-"));

	static CreditPanelChooser NewChooser(GameObject go)
	{
		var chooser = go.AddComponent<CreditPanelChooser>();
		// Five sprites. Every exit button compares against sprite 4, so in the paging test a 4 in
		// the panel string lines up with an active exit button.
		chooser.creditPanels = Enumerable.Range(0, 5).Select(_ => new Sprite()).ToArray();
		chooser.clockwisePanels = Enumerable.Range(0, 4).Select(_ => New<SpriteRenderer>()).ToArray();
		chooser.exitButtons = chooser.clockwisePanels.Select(_ => New<ExitButtonToggler>()).ToArray();
		// Exit button i watches clockwise panel i.
		for (int i = 0; i < 4; i++)
			(chooser.exitButtons[i].rend, chooser.exitButtons[i].compareImage) = (chooser.clockwisePanels[i], chooser.creditPanels[4]);
		return chooser;
	}

	static CreditScreenController NewCreditScreen()
	{
		var go = new GameObject();
		// The credit object starts inactive, so the chooser and the controller wake only when it
		// is activated, after all their fields are set.
		go.SetActive(false);
		NewChooser(go);
		var screen = go.AddComponent<CreditScreenController>();
		screen.splashScreen = new GameObject();
		screen.credits2D = New<Canvas>();
		screen.blackImage2d = New<Image>();
		// The black image starts hidden, and the end-credits test checks that it is still hidden
		// ten seconds after the credits start.
		screen.blackImage2d.gameObject.SetActive(false);
		screen.creditsPanels = Objects(4);
		screen.exitApplicationButtons = new GameObject();
		screen.topAndBottomExitButtons = new GameObject();
		screen.topAndBottomExitButtons.SetActive(false);
		return screen;
	}

	[Fact]
	public void YawCrossingZeroReadsAsASmallTurnBothWays()
	{
		StartBehindExpiryCheck();
		NewAngle();
		Turn(0, -10);
		// The yaw is rounded because it is read back from a rotation. The asserts require the
		// signed value -10, so a small turn across zero is not read as a jump of nearly 360
		// degrees.
		Assert.Equal((0f, -10f), (angle.prevYaw, MathF.Round(angle.yaw, 3)));
		Turn(0);
		Assert.Equal((-10f, 0f), (MathF.Round(angle.prevYaw, 3), angle.yaw));
	}

	[Fact]
	public void GroupPlaysItsObjectsInTurnUntilUtilGAFOff()
	{
		StartBehindExpiryCheck();
		GAFBakedMovieClip a = NewClip(), b = NewClip();
		var trigger = Trigger<AnimationGroupCameraTrigger>();
		trigger.objects = new[] { a.gameObject, null, b.gameObject };
		var act = new GameObject("Act");
		// Act starts inactive, so UtilGAFOff wakes with AnimViewManager already set.
		act.SetActive(false);
		act.AddComponent<UtilGAFOff>().AnimViewManager = trigger.gameObject;
		act.SetActive(true);

		Turn(0, 50);
		Assert.True(On(a));
		Turn(100);
		Assert.False(On(a));
		// This turn enters the 35 to 65 band twice more. Afterwards a is off and b plays, so the
		// null slot between them does not stop the group from reaching b.
		Turn(50, 0, 50);
		Assert.False(On(a));
		Assert.True(On(b));
		Turn(0);
		Assert.False(On(b));

		// Deactivating the UtilGAFOff object stops the group: turning back into the band leaves a
		// off.
		act.SetActive(false);
		Turn(50);
		Assert.False(On(a));
	}

	[Fact]
	public void SuperGroupPlaysGroupsReleasesHorseAndShot()
	{
		StartBehindExpiryCheck();
		GAFBakedMovieClip a1 = NewClip(), a2 = NewClip(), b = NewClip(), c = NewClip(), shot = NewClip(), horseClip = NewClip();
		var trigger = Trigger<AnimationSuperGroupCameraTrigger>();
		trigger.objects = new[]
		{
			new AnimGroupObjectsHelper { groupObjects = new[] { a1.gameObject, a2.gameObject } },
			new AnimGroupObjectsHelper { groupObjects = new[] { b.gameObject }, okayForShot = true },
			new AnimGroupObjectsHelper { groupObjects = new[] { c.gameObject } },
		};
		// The permission trigger shares the super-group's object and its 35 and 65 thresholds. The
		// shot later fires only together with b, the only group marked okayForShot.
		var permission = Trigger<GAFSingleShotPermissionCameraTrigger>(trigger.gameObject);
		permission.objectShot = shot.gameObject;
		permission.timesSeenBeforeShot = 1;
		var horse = New<HorseDemonGazeTrigger>();
		horse.m_splineMove = horseClip.gameObject.AddComponent<SWS.splineMove>();
		horse.m_renderer = horseClip.GetComponent<Renderer>();
		horse.tEvents = New<TimelineEvents>();
		horse.tEvents.enabled = false;
		(horse.superGroup, horse.groupIndexToPlayWith) = (trigger, 1);
		UnityEngine.Random.InitState(0); // the groups shuffle to 0, 2, 1

		Turn(0, 50);
		Assert.True(On(a1) && On(a2));
		Assert.False(On(shot));
		Turn(100);
		Assert.False(On(a1) || On(a2));
		Assert.False(horse.m_splineMove.isMoving);

		// The horse stays still after the group has played and stopped. Setting sections to 4 on
		// the disabled TimelineEvents and running one frame is what starts it moving and shows its
		// clip.
		horse.tEvents.sections = 4;
		Host.Frame();
		Assert.True(horse.m_splineMove.isMoving);
		Assert.True(On(horseClip));

		Turn(50);
		Assert.True(On(c));
		Assert.False(On(b) || On(shot)); // seen often enough, but the guardian refuses c's group
		Turn(0, 50);
		Assert.True(On(b) && On(shot));
		Turn(0);
		Assert.False(On(b) || On(shot));
		// When the shot stops, its object is deactivated as well as hidden.
		Assert.False(shot.gameObject.activeSelf);
	}

	[Fact]
	public void CleverOneShotPlaysLoopThenShotThenLoop()
	{
		StartBehindExpiryCheck();
		GAFBakedMovieClip loop = NewClip(), shot = NewClip();
		var clever = Trigger<AnimationCleverOneShotWithLoop>();
		(clever.objectLoop, clever.objectShot, clever.timesSeenBeforeShot) = (loop.gameObject, shot.gameObject, 1);

		// The first viewing plays the loop. With timesSeenBeforeShot at 1, leaving and coming back
		// swaps the loop for the shot.
		Turn(0, 50);
		Assert.True(On(loop));
		Turn(100, 50);
		Assert.False(On(loop));
		Assert.True(On(shot));
		// Runs for up to three seconds until the loop plays again. At that point the shot must be
		// stopped between frames 65 and 72.
		Host.Run(3f, () => loop.isPlaying());
		Assert.InRange(shot.currentFrameNumber, 65, 72);
		Assert.False(On(shot));
		Assert.True(On(loop));
	}

	[Fact]
	public void FallingSkelesPlayTheirShotsOneAfterTheOther()
	{
		StartBehindExpiryCheck();
		GAFBakedMovieClip shot1 = NewClip(), shot2 = NewClip();
		var skele1 = Trigger<GAFSingleShotCameraTrigger>();
		var skele2 = Trigger<GAFSingleShotCameraTrigger>();
		(skele1.objectShot, skele2.objectShot) = (shot1.gameObject, shot2.gameObject);
		// The second skeleton starts disabled, and FallingSkeleActivator switches it on once the
		// first skeleton is done. With deactivateWhenTimesSeenIncreases set, a later viewing stops
		// its shot.
		skele2.enabled = skele2.usingPreciseDeactivate = false;
		skele2.deactivateWhenTimesSeenIncreases = true;
		var activator = New<FallingSkeleActivator>();
		(activator.skele1CameraTrigger, activator.skele2CameraTrigger) = (skele1, skele2);

		Turn(0, 50);
		Assert.True(On(shot1));
		// Waits up to four seconds for skele1 to disable itself, which the test expects at frame
		// 99 or 100 of its shot.
		Host.Run(4f, () => !skele1.enabled);
		Assert.InRange(shot1.currentFrameNumber, 99, 100);
		Assert.False(On(shot1));
		Assert.False(shot1.gameObject.activeSelf);
		Assert.True(skele2.enabled);

		Turn(100, 50);
		// Checks only after the full four seconds, so the assert does not depend on exactly when
		// shot2 starts.
		Host.Run(4f);
		Assert.True(On(shot2));
		Turn(100, 50);
		Assert.False(On(shot2));
	}

	[Fact]
	public void SingleObjectShowsBetweenItsThresholdsFromEitherSide()
	{
		StartBehindExpiryCheck();
		var trigger = Trigger<SingleObjectCameraTrigger>();
		trigger.rend = New<MeshRenderer>();
		trigger.rend.enabled = false;

		// The band is 35 to 65. The value 50 lies inside it, while 0 and 100 lie outside, so the
		// sequence enters the band from below and then from above.
		foreach (var (yaw, shown) in new[] { (50f, true), (100f, false), (50f, true), (0f, false) })
		{
			Turn(yaw);
			Assert.Equal(shown, trigger.rend.enabled);
		}
	}

	[Fact]
	public void HeadTurnsPageCreditPanelsAndShowExitOnTheLast()
	{
		StartBehindExpiryCheck();
		var tracker = New<SimpleCameraPanelTracker>();
		tracker.angle = NewAngle();
		var chooser = tracker.chooser = NewChooser(tracker.gameObject);

		Turn(0);
		// Each expected string lists, for each clockwise panel, the index of its sprite in
		// creditPanels, followed by which exit buttons are active. For example, at 90 degrees
		// "0124 ---x" means panel 3 shows sprite 4 and only its exit button is on. Turning back
		// from 360 undoes the paging step by step.
		foreach (var (yaw, shown) in new[] { (90f, "0124 ---x"), (180f, "0123 ----"), (270f, "4123 x---"), (360f, "4023 x---"),
			(270f, "4023 x---"), (180f, "4123 x---"), (90f, "0123 ----"), (0f, "0124 ---x") })
		{
			Turn(yaw);
			// IndexOf gives -1 for a sprite that is not in creditPanels, which would put "-1" into
			// the string and fail the comparison.
			Assert.Equal(shown, string.Concat(chooser.clockwisePanels.Select(p => Array.IndexOf(chooser.creditPanels, p.sprite)))
				+ " " + Active(chooser.exitButtons.Select(b => b.gameObject)));
		}
	}

	[Fact]
	public void CreditsFromTitleResetThePanelsAndGoBackToTitle()
	{
		var gameManager = StartBehindExpiryCheck();
		var screen = NewCreditScreen();
		var chooser = screen.GetComponent<CreditPanelChooser>();
		// A nonzero starting index shows that pressing the credits button resets the chooser to 0.
		chooser.index = 3;

		screen.PressedCreditsButtonFromTitle();
		Assert.Equal(GameManager.GameState.Credits, gameManager.gameState);
		Assert.Equal((true, false), (screen.gameObject.activeSelf, screen.splashScreen.activeSelf));
		Assert.Equal(0, chooser.index);
		// One press must recenter the view exactly once.
		Assert.Equal(1, GvrViewer.Instance.recenterCount);

		screen.PressedBackToTitleButton();
		Assert.Equal(GameManager.GameState.Title, gameManager.gameState);
		Assert.Equal((false, true), (screen.gameObject.activeSelf, screen.splashScreen.activeSelf));
	}

	[Theory]
	[InlineData(ViewMode.Cardboard)]
	[InlineData(ViewMode.Handheld)]
	public void EndCreditsFollowTheViewModeAndForceExitAfter160s(ViewMode mode)
	{
		var gameManager = StartBehindExpiryCheck();
		var gaze = New<EventSystem>().gameObject.AddComponent<GazeInputModule>();
		New<CameraUIController>().screen = New<Image>();
		var toggle = New<ToggleCardboard>();
		toggle.cardboardButton = New<Button>();
		gameManager.toggleButtonUI = toggle.gameObject;
		// The view mode is set before the credit screen is built, and one frame passes before
		// start is taken from unscaled time.
		gameManager.SetViewMode(mode);
		var screen = NewCreditScreen();
		Host.Frame();
		float start = Time.unscaledTime;

		screen.ToggleEndCreditsOn();
		bool vr = mode == ViewMode.Cardboard;
		Assert.Equal(!vr, screen.credits2D.gameObject.activeSelf);
		Assert.Equal(vr, gaze.enabled);
		Assert.Equal(vr ? "xxxx" : "----", Active(screen.creditsPanels));
		// Just over ten seconds in, the top and bottom exit buttons show only in Cardboard mode.
		Host.Run(10.1f);
		Assert.Equal(vr, screen.topAndBottomExitButtons.activeSelf);
		Assert.False(screen.blackImage2d.gameObject.activeSelf);

		Host.Run(160f);
		Assert.False(screen.exitApplicationButtons.activeSelf);
		// The quit comes 162.4 to 162.7 seconds after the credits start, which is about 2.5
		// seconds beyond the 160-second forced exit.
		Assert.InRange(Host.quitTime - start, 162.4f, 162.7f);
	}

	[Fact]
	public void Credits2DPagesWithinItsImagesAndExitsAfterFade()
	{
		StartBehindExpiryCheck();
		var credits = New<CreditsController2D>();
		credits.cSController = NewCreditScreen();
		credits.cSController.gameObject.SetActive(true);
		credits.creditImages = Enumerable.Range(0, 3).Select(i => New<Image>()).ToArray();
		foreach (Image image in credits.creditImages.Skip(1)) image.gameObject.SetActive(false);
		string Shown() => Active(credits.creditImages.Select(i => i.gameObject));

		// Going left from the first image stays on it, and three steps right stop at the third
		// image. Paging is therefore clamped to the three images and does not wrap around.
		credits.GoLeftOnePanel();
		Assert.Equal("x--", Shown());
		for (int i = 0; i < 3; i++) credits.GoRightOnePanel();
		Assert.Equal("--x", Shown());
		credits.GoLeftOnePanel();
		Assert.Equal("-x-", Shown());

		float start = Time.time;
		credits.PressedExitButton();
		Host.Run(5f);
		// The quit comes 4 to 4.1 seconds after the exit button is pressed.
		Assert.InRange(Host.quitTime - start, 4f, 4.1f);
	}

	[Fact]
	public void CreditsPanelPositionShowsTheNewPanelInItsPlace()
	{
		StartBehindExpiryCheck();
		var position = New<CreditsPanelPosition>();
		position.transform.position = new Vector3(1f, 2f, 3f);
		position.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		GameObject[] panels = Objects(2);
		// Each panel gets one child, and SetNewPanel is judged by where that child ends up.
		foreach (GameObject panel in panels) new GameObject().transform.parent = panel.transform;
		panels[1].SetActive(false);

		position.SetNewPanel(panels[0]);
		position.SetNewPanel(panels[1]);
		Assert.Equal("-x", Active(panels));
		Assert.Equal(new Vector3(1f, 2f, 3f), panels[1].transform.GetChild(0).position);
		Assert.Equal(90f, panels[1].transform.GetChild(0).eulerAngles.y, 3);
	}
}
