/*
 * Checks the gaze handlers. Each target carries a GazeBasedTrigger with a range of 10 next to the
 * handler under test. It is built inactive 10 m ahead along z and activated only after its setup
 * has run. Head points the Director's main camera at yaw 90, away from the targets. Look swings
 * the camera to a new yaw over 15 frames and then holds it, so a handler sees a gaze enter when
 * the camera comes within range and an exit when it leaves. The tests then check animator bools,
 * clip playback, renderer flags, particle rates and shader floats. Off reports whether a trigger
 * has disabled itself after firing.
 */
using System;
using System.Reflection;
using GAF.Core;
using Spine.Unity;
using SWS;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class GazeTests : EngineTest
{
	class Recorder : MonoBehaviour, IGazeEnterTriggerHandler, IGazeExitTriggerHandler
	{
		/// <summary>
		/// Counts the enter and exit calls made by the trigger.
		/// </summary>
		public int enters, exits;
		void IGazeEnterTriggerHandler.HandleTrigger() => enters++;
		void IGazeExitTriggerHandler.HandleTrigger() => exits++;
	}

	// The head looks 90 degrees right of the targets, which stand 10 m ahead.
	static void Head() => NewDirector().mainCamera.rotation = Quaternion.Euler(0, 90, 0);

	// A target with a GazeBasedTrigger of 10 degrees, built inactive and activated after setup, as a scene loads.
	static T Target<T>(Action<T> setup = null) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		go.transform.position = new Vector3(0, 0, 10);
		go.AddComponent<GazeBasedTrigger>().range = 10;
		T handler = go.AddComponent<T>();
		setup?.Invoke(handler);
		go.SetActive(true);
		return handler;
	}

	// Turns the head to the yaw over a quarter second, then holds it.
	static void Look(float yaw, float hold = 1.1f)
	{
		Transform camera = Singleton<Director>.instance.mainCamera;
		// Maps the current yaw into -180 to 180 so that Lerp takes the short way round. For
		// example, 270 becomes -90, so a turn to 0 passes through -60 and -30 rather than down
		// from 270.
		float from = Mathf.Repeat(camera.eulerAngles.y + 180, 360) - 180;
		for (int i = 1; i <= 15; i++)
		{
			// i runs from 1 to 15, so the last frame lands exactly on yaw. Each step is a
			// fifteenth of the turn, for example 6 degrees when turning from 90 to 0.
			camera.rotation = Quaternion.Euler(0, Mathf.Lerp(from, yaw, i / 15f), 0);
			Host.Frame();
		}
		// Tests pass a hold of 0 to check state right after the turn, before any timer has run.
		Host.Run(hold);
	}

	static T Child<T>(Component parent) where T : Component
	{
		T child = New<T>();
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	static T Disabled<T>() where T : Behaviour
	{
		T behaviour = New<T>();
		behaviour.enabled = false;
		return behaviour;
	}

	static bool Off(Component c) => !c.GetComponent<GazeBasedTrigger>().enabled;
	static bool Played(Component c, string trigger = "Play") => c.GetComponentInChildren<Animator>().GetBool(trigger);
	static float Rate(ParticleSystem ps) => ps.emission.rate.constant;
	/// <summary>
	/// GetField returns null for a wrong field name, so SetValue would then throw a
	/// NullReferenceException.
	/// </summary>
	static void SetPrivate(object o, string field, object value) =>
		o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);

	static GAFBakedMovieClip Clip()
	{
		GAFBakedMovieClip clip = New<GAFBakedMovieClip>();
		// Clips play once instead of looping, so the tests can see them stop.
		clip.settings.wrapMode = GAFInternal.Data.GAFWrapMode.Once;
		return clip;
	}

	/// <summary>
	/// Returns the new shared material so tests can read shader values from it.
	/// </summary>
	static Material NewMaterial(Component c) => c.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);

	[Fact]
	public void GazeBasedTriggerEntersWithinRangeAndExitsWhenTheViewLeaves()
	{
		StartBehindExpiryCheck();
		Head();
		var recorder = Target<Recorder>();
		// A yaw of 15 is outside the range of 10 and a yaw of 5 is inside it. Only the second look
		// enters, and the third look exits.
		Look(15);
		Assert.Equal(0, recorder.enters);
		Look(5);
		Assert.Equal((1, 0), (recorder.enters, recorder.exits));
		Look(15);
		Assert.Equal((1, 1), (recorder.enters, recorder.exits));
	}

	[Fact]
	public void GazeBasedTriggerNeedsADirectorWaitsOutPauseAndCooldownAndFollowsAMovingTarget()
	{
		StartBehindExpiryCheck();
		var orphan = Target<Recorder>(); // built before any Director
		Host.Frame();
		// Without a Director, the trigger switches itself off after one frame.
		Assert.True(Off(orphan));

		Head();
		var recorder = Target<Recorder>();
		// While the game is paused with a time scale of 0, the gaze does not count. One unpaused
		// frame then delivers the enter.
		GameManager.isPaused = true;
		Time.timeScale = 0;
		Look(0);
		Assert.Equal(0, recorder.enters);
		GameManager.isPaused = false;
		Time.timeScale = 1;
		Host.Frame();
		Assert.Equal(1, recorder.enters);
		// The exit waits out a delay: none is recorded right after the turn, and one is recorded
		// after a further 0.8 seconds.
		Look(90, 0);
		Assert.Equal(0, recorder.exits);
		Host.Run(0.8f);
		Assert.Equal(1, recorder.exits);

		// A trigger aims where its target stood at Start unless told that the target moves.
		var fixedAim = Target<Recorder>();
		var moving = Target<Recorder>(r => r.GetComponent<GazeBasedTrigger>().directionIsStatic = false);
		Host.Frame();
		// The head is at yaw 90, where x = 10 lies, so only the trigger that rereads its target's
		// position sees the gaze.
		fixedAim.transform.position = moving.transform.position = new Vector3(10, 0, 0);
		Host.Frame();
		Assert.Equal((0, 1), (fixedAim.enters, moving.enters));
	}

	[Fact]
	public void AnimatorHandlersPlayWhenLookedAt()
	{
		StartBehindExpiryCheck();
		Head();
		var animated = Target<AnimatorGazeTriggerHandler>();
		var skybox = Disabled<Animator>();
		var crown = Target<CrownGazeTriggerHandler>(h => { h.gameObject.AddComponent<Animator>(); h.skyboxAnim = skybox; });
		var robot = Disabled<Animator>();
		var pelvis = new GameObject("Pelvis");
		pelvis.SetActive(false);
		var robotHandler = Target<RobotGazeHandler>(h => { h.robot = robot.gameObject; h.robotPelvis = pelvis; });
		var pov = Target<povPlatformHandler>(h => h.anim = New<Animator>());
		var spine = Target<SpineGazeHandler>(h => Child<Animator>(h).gameObject.AddComponent<MeshRenderer>());
		var batEye = Target<BatEyeGazeHandler>(h => { h.gameObject.AddComponent<Animator>(); h.gameObject.AddComponent<MeshRenderer>(); });
		var gear = Target<StageGearsGazeHanlder>(h => h.gameObject.AddComponent<Animator>());
		// This gear stands behind the head at z = -10, outside any gaze from yaw 0, yet the test
		// expects it to play and switch itself off as well.
		var farGear = Target<StageGearsGazeHanlder>(h => { h.gameObject.AddComponent<Animator>(); h.transform.position = new Vector3(0, 0, -10); });
		Host.Frame();
		// Before any gaze, the spine renderer and the bat eye's animator are off. The gaze must
		// turn them on.
		Assert.False(spine.GetComponentInChildren<Renderer>().enabled);
		Assert.False(batEye.GetComponent<Animator>().enabled);

		Look(0);
		Assert.True(Played(animated) && Off(animated));
		Assert.True(Played(crown, "Gaze") && skybox.enabled && Off(crown));
		Assert.True(Played(robot) && robot.enabled && pelvis.activeSelf);
		Assert.True(Played(pov.anim) && !pov.enabled);
		Assert.True(Played(spine) && spine.GetComponentInChildren<Renderer>().enabled && Off(spine));
		Assert.True(batEye.GetComponent<Animator>().enabled && Off(batEye));
		Assert.True(Played(gear) && Played(farGear) && Off(farGear) && !farGear.enabled);
	}

	[Fact]
	public void MotionAndClipHandlersStartWhenLookedAt()
	{
		StartBehindExpiryCheck();
		Head();
		var snail = Target<SnailTvGazeBasedTrigger>(h => h.rotateComponent = Disabled<Rotate>());
		var head = Target<FlyingHeadControllerC>(h => h.gameObject.AddComponent<splineMove>());
		var pitDemon = Target<PitDemonGazeTrigger>(h => { h.gameObject.AddComponent<Animator>(); h.movieClip = Child<GAFBakedMovieClip>(h); });
		var skeletons = Target<SkeletonFallGazeTrigger>(h => Child<GAFBakedMovieClip>(h));
		// The clip starts hidden, so the look must both play it and show it.
		var gaf = Target<TriggerGAFOnGaze>(h => Child<GAFBakedMovieClip>(h).GetComponent<Renderer>().enabled = false);
		Look(0);
		Assert.True(snail.rotateComponent.enabled && Off(snail));
		Assert.True(head.GetComponent<splineMove>().isMoving && Off(head));
		Assert.True(Played(pitDemon) && pitDemon.movieClip.isPlaying() && Off(pitDemon));
		Assert.True(skeletons.GetComponentInChildren<GAFBakedMovieClip>().isPlaying() && Off(skeletons));
		var clip = gaf.GetComponentInChildren<GAFBakedMovieClip>();
		Assert.True(clip.isPlaying() && clip.GetComponent<Renderer>().enabled);
		Look(90);
		// Right after looking back, the clip must be past frame 60, so the second gaze does not
		// send it back to its start.
		Look(0, 0);
		Assert.True(clip.currentFrameNumber > 60);
	}

	[Fact]
	public void EnterExitHandlersSetWhileGazedAndResetOnLeaving()
	{
		StartBehindExpiryCheck();
		Head();
		var balloon = Target<BalloonGazeHandler>(h => { h.anim = New<Animator>(); h.triggerName = "Pop"; });
		var crowd = Target<CrowdParticleGazeTriggerHandler>();
		var source = New<ParticleColorSource>();
		var sampler = Target<GazeColorSampler>(h => { h.particleSource = source; h.setParticleColor = Color.red; });
		var flashes = New<ParticleSystem>();
		var crowdBehaviour = New<CrowdBehaviour>();
		SetPrivate(crowdBehaviour, "cameraFlashPS", flashes);
		var module = new GameObject("EventSystem", typeof(EventSystem), typeof(GazeInputModule)).GetComponent<GazeInputModule>();

		Look(0);
		// Pointing the input module's gazeObject at the crowd raises the camera-flash rate to 50.
		// Clearing it brings the rate back to 1.
		module.gazeObject = crowdBehaviour.gameObject;
		Host.Frame();
		Assert.True(Played(balloon.anim, "Pop"));
		Assert.Equal(20, Rate(crowd.GetComponent<ParticleSystem>()));
		Assert.Equal((Color.red, sampler.gameObject), (source.particleColor, source.spawnPoint));
		Assert.Equal(50, Rate(flashes));

		Look(90);
		module.gazeObject = null;
		Host.Frame();
		// The balloon's trigger is destroyed once the gaze leaves, and Unity's == operator treats
		// a destroyed object as null.
		Assert.True(balloon.GetComponent<GazeBasedTrigger>() == null);
		Assert.Equal(1, Rate(crowd.GetComponent<ParticleSystem>()));
		Assert.Equal((Color.white, null), (source.particleColor, source.spawnPoint));
		Assert.Equal(1, Rate(flashes));
	}

	[Fact]
	public void GazeDescentAfterALongGazeFadesInFallsAndFadesOut()
	{
		StartBehindExpiryCheck();
		Head();
		var next = new GameObject("Next");
		next.SetActive(false);
		var descent = Target<GazeDescentHandler>(h =>
		{
			h.gameObject.AddComponent<SpriteRenderer>();
			h.startAlpha = 0.2f;
			// The first duration is 1.5 seconds. A 1.1-second hold falls short and leaves state
			// -1, while a 2.2-second hold starts the descent.
			h.durations = new[] { 1.5f, 0.5f, 0.5f, 0.5f };
			h.acceleration = new Vector3(0, -0.01f, 0);
			h.activateNext = next;
		});
		var sprite = descent.GetComponent<SpriteRenderer>();
		Look(0);
		Look(90);
		Assert.Equal(-1, descent.state);

		Look(0, 2.2f);
		Assert.True(next.activeSelf && sprite.color.a > 0.8f);
		Host.Run(1);
		Assert.Equal(-2, descent.state);
		// State -2 marks the end: the sprite has faded out and has fallen below y = 0 under the
		// downward acceleration.
		Assert.True(sprite.color.a < 0.01f && descent.transform.position.y < 0);
	}

	[Fact]
	public void FeatherFloatsOnItsKnotAfterAGaze()
	{
		StartBehindExpiryCheck();
		Head();
		var knot = Disabled<Knot>();
		(knot.radius, knot.numMeridians, knot.numLongtitude, knot.duration) = (1, 2, 3, 2);
		knot.child = new GameObject("Child");
		knot.child.transform.SetParent(knot.transform, false);
		var feather = Target<GazeFeaatherFloating>(h =>
		{
			h.gameObject.AddComponent<SpriteRenderer>();
			h.parentMotionBehavior = knot.gameObject;
			h.durations = new[] { 0.5f, 0.5f, 0.5f, 0.5f };
			h.acceleration = new Vector3(0, 0.001f, 0);
		});
		// After one frame, before any gaze, the knot's child is already at x = 1.5 while the knot
		// itself stays disabled.
		Host.Frame();
		Assert.Equal(new Vector3(1.5f, 0, 0), knot.child.transform.localPosition);

		Look(0);
		Assert.True(knot.enabled && knot.child.transform.localPosition != new Vector3(1.5f, 0, 0));
		Host.Run(1);
		Assert.Equal(-2, feather.state);
		// The upward acceleration lifts the knot above y = 0 as the feather fades out.
		Assert.True(feather.GetComponent<SpriteRenderer>().color.a < 0.01f && knot.transform.localPosition.y > 0);
	}

	[Fact]
	public void SpinePlanetsPopOutAndPlanetBFiresItsNeedle()
	{
		StartBehindExpiryCheck();
		Head();
		var planetA = Target<SpinePlanetATriggerHandler>();
		var needle = New<NeedleBehavior>();
		needle.transform.position = new Vector3(0, 0, 10);
		// A time scale of 0 holds planet B's skeleton still until the gaze sets it to 1.
		var planetB = Target<SpinePlanetBTriggerHandler>(h => { h.gameObject.AddComponent<SkeletonAnimation>().timeScale = 0; h.needle = needle.gameObject; });
		Look(0, 0.6f);
		Assert.InRange(planetA.transform.position.y, 3, 6);
		Assert.InRange(planetB.transform.position.y, 6.9f, 7.21f);
		Assert.Equal(1, planetB.GetComponent<SkeletonAnimation>().timeScale);
		Host.Run(1.5f);
		Assert.InRange(planetA.transform.position.y, 7.5f, 7.9f);
		Assert.InRange(planetB.transform.position.y, 0, 0.3f);
		// The needle starts at the target's spot and must end 10 m further along z.
		Assert.Equal(new Vector3(0, 0, 20), needle.transform.position);
	}

	[Fact]
	public void BackCaveShowsTheGhoulsThenTheEvilEyeOnTheNextGaze()
	{
		StartBehindExpiryCheck();
		Head();
		var cave = Target<Act3BackCaveGazeTriggerHandler>(h => { h.ghouls = new[] { Clip(), Clip() }; h.evilEye = Clip(); });
		// The first gaze shows the ghouls and the second shows the evil eye, so the eye must stay
		// hidden until the second gaze.
		GameObject ghoul = cave.ghouls[1].gameObject, eye = cave.evilEye.gameObject;
		Look(0, 0.5f);
		Assert.True(ghoul.activeSelf && cave.ghouls[1].isPlaying() && !eye.activeSelf);
		Host.Run(5);
		Assert.False(ghoul.activeSelf);

		Look(90);
		Look(0, 0.5f);
		Assert.True(eye.activeSelf && cave.evilEye.isPlaying());
		// Half a second into the second gaze, the eye's x scale must lie between 0.3 and 0.7.
		Assert.InRange(eye.transform.localScale.x, 0.3f, 0.7f);
		Host.Run(1);
		Assert.False(eye.activeSelf || ghoul.activeSelf);
	}

	static splineMove Bat()
	{
		var bat = New<splineMove>();
		// Each bat's animator child has a hidden mesh renderer, which the batmen must show when
		// they fly.
		Child<Animator>(bat).gameObject.AddComponent<MeshRenderer>().enabled = false;
		return bat;
	}

	static bool Flying(Component bat) => bat.GetComponentInChildren<Animator>().GetBool("Flying") && bat.GetComponent<splineMove>().isMoving;

	[Fact]
	public void BatGazeTriggerSendsTheBatsThenTheBatmenOnTheNextGaze()
	{
		StartBehindExpiryCheck();
		Head();
		var bats = new splineMove[8];
		for (int i = 0; i < 8; i++) bats[i] = Bat();
		var renderers = new Renderer[5];
		// Batman i pairs with renderer i - 3 in the check below.
		for (int i = 0; i < 5; i++) (renderers[i] = New<MeshRenderer>()).enabled = false;
		var trigger = Target<BatGazeTrigger>(h =>
		{
			(h.bat1, h.bat2, h.bat3) = (bats[0], bats[1], bats[2]);
			(h.batman1, h.batman2, h.batman3, h.batman4, h.batman5) = (bats[3], bats[4], bats[5], bats[6], bats[7]);
			h.batmanRend = renderers;
		});
		// After the first gaze, bats 0 to 2 fly and batman 3 does not. The batmen fly only on a
		// second gaze, after which the trigger switches itself off.
		Look(0, 1.3f);
		Assert.True(Flying(bats[0]) && Flying(bats[2]) && !Flying(bats[3]));
		Look(90);
		Look(0, 2.1f);
		for (int i = 3; i < 8; i++) Assert.True(Flying(bats[i]) && bats[i].GetComponentInChildren<Renderer>().enabled && renderers[i - 3].enabled);
		Assert.True(Off(trigger));
	}

	[Fact]
	public void BatTriggerHandlerSetsItsBatsFlyingUntilTheyIdle()
	{
		StartBehindExpiryCheck();
		Head();
		var bats = new Animator[3];
		for (int i = 0; i < 3; i++) bats[i] = new GameObject("Bat", typeof(splineMove), typeof(BatAnimationHelper)).GetComponent<Animator>();
		var handler = Target<BatTriggerHandler>(h => h.childBatAnimators = bats);
		Look(0, 1.6f);
		Assert.All(bats, b => Assert.True(Flying(b)));
		// Sending StopFlying to one bat clears only that bat's flag. SetBatsIdling clears the
		// others, and a further gaze sets all three flying again.
		bats[0].SendMessage("StopFlying");
		Assert.False(bats[0].GetBool("Flying"));

		handler.SetBatsIdling();
		Assert.False(bats[1].GetBool("Flying"));
		Look(90);
		Look(0, 1.6f);
		Assert.All(bats, b => Assert.True(b.GetBool("Flying")));
	}

	[Fact]
	public void BatBlinkPlaysOnceAndItsDeactivatorHidesItMidway()
	{
		StartBehindExpiryCheck();
		Head();
		// The deactivator gets the blink handler's own clip. It must hide the object and stop the
		// clip by 2.5 seconds, leaving it at frame 71.
		var blink = Target<BatBlinkGazeTriggerHandler>(h => h.gameObject.AddComponent<GhoulGAFDeactivator>().clip = h.GetComponent<GAFBakedMovieClip>());
		var clip = blink.GetComponent<GAFBakedMovieClip>();
		blink.GetComponent<Renderer>().enabled = false;
		Look(0, 0.1f);
		Assert.True(blink.GetComponent<Renderer>().enabled && clip.isPlaying() && Off(blink));
		Host.Run(2.5f);
		Assert.False(blink.gameObject.activeSelf || clip.isPlaying());
		Assert.Equal(71, clip.currentFrameNumber);
	}

	[Fact]
	public void PsychedelicHandlersRampTheirShadersWhileGazedAndTheOrbitRises()
	{
		StartBehindExpiryCheck();
		Head();
		var psychedelic = Target<PsychedelicGazeHandler>(h => NewMaterial(h));
		var rise = New<Animator>();
		var orbit = Target<PsychedelicGazeHandlerOrbit>(h => { NewMaterial(h); SetPrivate(h, "anim", rise); });
		// After 5.5 seconds of gaze, the plain handler's amplitude is 0.25 and the orbit's is 0,
		// and the orbit has risen above y = 1.
		Look(0, 5.5f);
		Material material = psychedelic.GetComponent<Renderer>().sharedMaterial, orbitMaterial = orbit.GetComponent<Renderer>().sharedMaterial;
		Assert.Equal(0.25f, material.GetFloat("_AmpMultiplier"));
		Assert.Equal(0f, orbitMaterial.GetFloat("_AmpMultiplier"));
		Assert.True(rise.GetBool("Rise") && orbit.transform.position.y > 1);

		Look(90, 0);
		float hue = material.GetFloat("_HueShift"), orbitHue = orbitMaterial.GetFloat("_HueShift");
		Assert.True(hue > 0);
		Host.Run(1);
		// The hue shifts are positive when the view leaves and then stay fixed over the following
		// second.
		Assert.Equal((hue, orbitHue), (material.GetFloat("_HueShift"), orbitMaterial.GetFloat("_HueShift")));
	}
}
