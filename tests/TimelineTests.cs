/*
 * Drives the show's timeline and its handlers through the test host. `NewTimeline` builds one
 * scene in which every slot of `TimelineEvents` holds a real handler. The two timeline tests then
 * push cues, either live from a playing song or by direct calls, and check what each act shows.
 * The remaining tests build single handlers with the `Make`, `Prefab`, `Lit` and `Gafs` helpers.
 * They fire the handler's events and step frames or seconds with `Host`, asserting on renderers,
 * active flags, colours and elapsed `Time.time`.
 */
using System;
using System.Linq;
using GAF.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static EventTracks;
using static EventTriggers;

public class TimelineTests : EngineTest
{
	// Fields are set before Awake and OnEnable, as a scene loads them.
	static T Make<T>(Action<T> set) where T : Component { var go = Inactive(); var c = go.AddComponent<T>(); set(c); go.SetActive(true); return c; }
	static GameObject Go() => new GameObject("go");
	/// <summary>
	/// Each of the n clips sits on its own object, so a test can index `gafs[i]` and check one
	/// clip's renderer or playback alone.
	/// </summary>
	static GameObject[] Gafs(int n) => Enumerable.Range(0, n).Select(_ => New<GAFBakedMovieClip>().gameObject).ToArray();
	/// <summary>
	/// Visibility here means the renderer flag, not the object's active state, which some
	/// assertions check separately with `activeSelf`.
	/// </summary>
	static bool Shown(GameObject go) => go.GetComponent<Renderer>().enabled;
	static bool Playing(GameObject gaf) => gaf.GetComponent<GAFBakedMovieClip>().isPlaying();
	static float Alpha(Component c) => c.GetComponent<Renderer>().material.color.a;
	/// <summary>
	/// A fresh shared material lets assertions read the colour a handler wrote through
	/// `sharedMaterial`.
	/// </summary>
	static T Lit<T>() where T : Renderer { var r = New<T>(); r.sharedMaterial = new Material(Shader.Find("Standard")); return r; }
	// A prefab lies under an inactive holder, so that only its clones run.
	static GameObject Prefab(params Type[] types) { var p = new GameObject("prefab", types); p.transform.parent = Inactive().transform; return p; }

	static GafManager NewGafManager(Action<GafManager> set) => Make<GafManager>(g =>
	{
		// The chained assignment puts one empty array instance in all seven slots, so a test only
		// fills what it checks; `set` runs afterwards and replaces those slots.
		g.act1 = g.startingGAF = g.SoloGAF = g.jumboGAF = g.confettiGAF = g.act3 = g.act3Gaze = new GameObject[0];
		set(g);
	});

	/// <summary>
	/// Builds one act handler whose `Activate` turns `act` on, turns off `off`, plays `play` and
	/// acts on `hide`; the sky test passes the earlier acts as `off` so only the newest stays
	/// active.
	/// </summary>
	static ActivationManager Handler(GameObject act, GameObject[] off, Animator[] play, GameObject[] hide)
	{
		var m = New<ActivationManager>();
		(m.objectsToActivate, m.objectsToDeactivate, m.animatorsToPlay, m.objectsToDestroy) = (new[] { act }, off, play, hide);
		return m;
	}

	/// <summary>
	/// Returns a matched pair with `steps` steps each: renderer steps for the first, which is set
	/// to turn its objects on, and object steps for the Act 2 variant.
	/// </summary>
	static (NewStageEmergence, NewStageEmergenceAct2) Emergences(int steps)
	{
		var (e, e2) = (New<NewStageEmergence>(), New<NewStageEmergenceAct2>());
		e.turnOnOrOff = true;
		e.emergeSteps = Enumerable.Range(0, steps).Select(_ => new EmergeObjects { objects = new Renderer[] { New<MeshRenderer>() } }).ToArray();
		e2.emergeSteps = Objects(steps).Select(go => new EmergeObjectsAct2 { objects = new[] { go } }).ToArray();
		return (e, e2);
	}

	// The main scene's timeline: its acts and their handlers, and what End's credits need.
	static (TimelineEvents, GafManager, Image) NewTimeline(GameManager gm)
	{
		// The tag makes this camera the main camera for code that looks it up.
		New<Camera>().tag = "MainCamera";
		var te = New<TimelineEvents>();
		var song = te.GetComponent<AudioSource>();
		te.gameObject.AddComponent<AudioController>().timingAudioSource = song;
		// 35,700 samples at 100 Hz make a 357 s mono clip, long enough for the first test to play
		// past 20 s.
		song.clip = AudioClip.Create("song", 357 * 100, 1, 100, false);
		// Gets an `Animator` and a spline mover because the tests later check its `Play` flag and
		// `isMoving`.
		te.windcock = new GameObject("windcock", typeof(Animator), typeof(SWS.splineMove));
		// Each slot holds the project's handler class.
		var notes = New<MusicalNoteSpawner>();
		(notes.musicalNotePrefabs, notes.oneEveryXEvents, notes.parent) = (new[] { Prefab() }, 1, notes.transform);
		var hearts = New<HeartSpawner>();
		(hearts.heartPrefab, hearts.parent) = (Prefab(), hearts.transform);
		var particles = New<AllParticleFlash>();
		particles.particleGroups = new[] { particles.gameObject };
		// The lifetime handler sits under the particle group so `GetComponentInChildren` finds its
		// `ParticleSystem` when lifetimes are checked.
		New<ParticleLifetimeAct2>().gameObject.AddComponent<ParticleSystem>().transform.parent = particles.transform;
		// `_ExponentTop` is read back from this skybox material after `horizon_top`.
		RenderSettings.skybox = new Material(Shader.Find("Sky"));
		var sky = New<SkyFlashes>();
		(sky.topValues, sky.topColors) = (new[] { new horizonAnim(), new horizonAnim { start = 5f, end = 5f } }, new[] { new colorAnim() });
		var lights = New<StageMeshFlashes>();
		(lights.renderers, lights.TrackEvents) = (new[] { Lit<MeshRenderer>() }, EventTracks.horizon_top);
		// The second choreography entry is solid red, so one `horizon_top` step should leave the
		// stage light's material red.
		lights.flashChoreography = new StaticMeshFlashScript { choreography = new[] { new MeshFlashes(), new MeshFlashes { flashes = new StaticFlashData { colorStart = Color.red, colorEnd = Color.red } } } };
		// Two objects become the trio and its reflection; their fades get empty renderer lists, so
		// they touch nothing else.
		var trio = Objects(2).Select(go => { go.AddComponent<DancerFade>().renderers = new GameObject[0]; return go; }).ToArray();
		var dancers = Make<DancerController>(d => (d.dancerTrio, d.dancerTrio_reflection, d.dancer1Particles, d.dancer2Particles, d.dancer3Particles, d.correction) = (trio[0], trio[1], Go(), Go(), Go(), Inactive().AddComponent<FirstDancerReflectionCorrection>()));
		var band = Make<BandController>(b => (b.stageParts, b.leftTronBackground2, b.rightTronBackground2, b.particles, b.leftTronCharacter1) = (new GameObject[0], Go(), Go(), Go(), Gafs(1)[0]));
		var tron = New<JumbotronFlashes>();
		// Left disabled so its own updates don't run, yet the Act 2 cues still set and clear its
		// `useGuitar` flag.
		tron.enabled = false;
		var flashes = New<Act3Flashes>();
		(flashes.duration, flashes.redColor, flashes.floorFogSpriteRed) = (0.01f, Color.red, Lit<SpriteRenderer>());
		(flashes.heroMaterialRenderer, flashes.accntMaterialRenderer, flashes.robotRoofMaterialRenderer) = (Lit<MeshRenderer>(), Lit<MeshRenderer>(), Lit<MeshRenderer>());
		(te.pianoHandler, te.heartHandler, te.act2DanceParticles, te.act2SkyBoxAnimators) = (notes.gameObject, hearts.gameObject, particles.gameObject, sky.gameObject);
		(te.act2DanceController, te.act2BandController, te.act3Flashes) = (dancers.gameObject, band.gameObject, flashes.gameObject);
		// `act1Gaf` is checked at the end of the timeline test, where it should be off once the
		// delay has run.
		te.freddieAct1 = Make<FreddieController>(f => f.act1Gaf = Go()).gameObject;
		(te.act2JumbotronLights, te.act2BandLights, te.act2ParticleContainers) = (new[] { tron.gameObject }, new[] { lights.gameObject }, new[] { Inactive() });
		((te.act1Emergence, te.act2Emergence), te.act3Emergence) = (Emergences(1), Emergences(1).Item1);
		(te.acts, te.credits, te.reverseSphere) = (Objects(6), Go(), Go());
		// Every act gets a handler with empty lists, so switching acts changes only which act is
		// active.
		te.actHandlers = te.acts.Select(act => Handler(act, new GameObject[0], new Animator[0], new GameObject[0])).ToArray();
		var gafs = NewGafManager(g => g.act3 = Gafs(1));
		// The chained assignment returns the `Image` itself, the screen that must turn black and
		// then hide around the credits.
		var screen = New<CameraUIController>().screen = New<Image>();
		New<ToggleCardboard>().cardboardButton = New<Button>();
		new GameObject("EventSystem", typeof(EventSystem), typeof(GazeInputModule));
		(gm.gvrReticle = New<GvrReticle>()).gameObject.SetActive(false);
		gm.SetViewMode(ViewMode.Handheld);
		var credits = te.credits.AddComponent<CreditScreenController>();
		te.credits.AddComponent<CreditPanelChooser>();
		(credits.credits2D, credits.blackImage2d, credits.creditsPanels) = (New<Canvas>(), New<Image>(), Objects(4));
		return (te, gafs, screen);
	}

	[Fact]
	public void DescriptorsSendTheShippedTimelineWhileTheSongPlays()
	{
		var (te, _, _) = NewTimeline(StartBehindExpiryCheck());
		te.act1Emergence = Emergences(4).Item1; // StageLoading at 13, 15, 17 and 19 s
		var song = te.GetComponent<AudioSource>();
		var descriptors = te.gameObject.AddComponent<TimelineDescriptors>();
		song.Play();
		// NextSection at 0.5 s and 12 s opens Act 1 (section 2); piano notes from 12.25 s, the windcock at 20 s.
		Host.Run(25f, () => song.time >= 20.1f);
		song.Pause();
		Assert.True(te.sections == 2 && te.acts[1].activeSelf && !te.acts[2].activeSelf);
		Assert.True(te.pianoHandler.transform.childCount > 0 && te.heartHandler.transform.childCount > 0 && te.windcock.GetComponent<Animator>().GetBool("Play"));
		// `Guitar` is expected to track song time in whole sixtieths of a second, e.g. at 20.1 s:
		// 1206 / 21600 ≈ 0.055833, compared to six places.
		Assert.Equal((int)(song.time * 60) / 21600.0, descriptors.Guitar, 6);
	}

	[Fact]
	public void TimelineEventsReachEachActAndEndBringsTheCredits()
	{
		var gm = StartBehindExpiryCheck();
		var (te, gafs, screen) = NewTimeline(gm);
		Host.Frame();
		// A frame must pass so the acts' start-up runs before the first cue; no act and no credits
		// should be on yet.
		Assert.DoesNotContain(te.acts.Append(te.credits), go => go.activeSelf);
		// The first test finds Act 1 at section 2, so two increments make the loop's first pass
		// Act 1, its second section 3 (Act 2) and its third Act 3.
		te.incrementSection();
		te.incrementSection();
		// Each emergence has one step: a StageLoading sent to another act's would throw.
		foreach (var (tracks, cues) in new[] { (new[] { StageLoading, piano_scene1 }, new[] { _01b_Windcock }),
			(new[] { StageLoading, particle_pulse, horizon_top }, new[] { PARTICLES_ON, LED_GUITAR_ON, _02_Ballet_Solo, ACT2_BLUE_FREDDIE }),
			(new[] { StageLoading, Opera_Hero }, new[] { _06_Opera, RED }) })
		{
			foreach (var track in tracks) te.triggerBasicEvent(track);
			// `RED` goes out on the colour channel and every other cue on the animation channel.
			foreach (var cue in cues) te.triggerTriggerEvent(cue, cue == RED ? Colors : Animations);
			if (te.sections == 3) // Act 2 turns its particles and LED guitar on, then off with the duet
			{
				Assert.True(te.act2ParticleContainers[0].activeSelf && te.act2JumbotronLights[0].GetComponent<JumbotronFlashes>().useGuitar);
				// Sends the duet and both OFF cues before leaving Act 2, so the later assertions
				// can check that the guitar and particles were switched off.
				foreach (var cue in new[] { _03_Ballet_Duette, PARTICLES_OFF, LED_GUITAR_OFF }) te.triggerTriggerEvent(cue, Animations);
			}
			te.incrementSection();
		}
		Host.Frame();
		// One `piano_scene1` event with `oneEveryXEvents` at 1 should spawn exactly one note, and
		// one heart is expected as well.
		Assert.True(te.pianoHandler.transform.childCount == 1 && te.heartHandler.transform.childCount == 1);
		Assert.True(te.act2DanceParticles.GetComponentInChildren<ParticleSystem>().startLifetime > 5f && RenderSettings.skybox.GetFloat("_ExponentTop") == 5f);
		Assert.Equal(Color.red, te.act2BandLights[0].GetComponent<StageMeshFlashes>().renderers[0].sharedMaterial.color);
		Assert.True(te.act2DanceController.GetComponent<DancerController>().dancerTrio.activeSelf && Playing(te.act2BandController.GetComponent<BandController>().leftTronCharacter1));
		Assert.False(te.act2JumbotronLights[0].GetComponent<JumbotronFlashes>().useGuitar || te.act2ParticleContainers[0].activeSelf);
		// The duet places the trio's reflection at height 0.32.
		Assert.Equal(0.32f, te.act2DanceController.GetComponent<DancerController>().dancerTrio_reflection.transform.position.y); // the duet's trio
		Assert.Equal(Color.red, te.act3Flashes.GetComponent<Act3Flashes>().heroMaterialRenderer.sharedMaterial.color); // RED's hero ramp restarts
		// Each single-step emergence got exactly one `StageLoading`, so the object of its one step
		// should now be on.
		Assert.True(te.act1Emergence.emergeSteps[0].objects[0].enabled && te.act2Emergence.emergeSteps[0].objects[0].activeSelf && te.act3Emergence.emergeSteps[0].objects[0].enabled);
		Assert.True(te.windcock.GetComponent<Animator>().GetBool("Play") && te.windcock.GetComponent<SWS.splineMove>().isMoving);
		// Section n activates `acts[n-1]`: two increments plus three in the loop leave section 5,
		// so `acts[4]`.
		Assert.True(Shown(gafs.act3[0]) && Playing(gafs.act3[0]) && te.acts[4].activeSelf);

		// Section 6 activates the last act before `End` is sent.
		te.incrementSection();
		float end = Time.time;
		te.triggerTriggerEvent(End, Animations);
		Host.Run(6f, () => te.credits.activeSelf);
		// The credits are expected 5 s after `End`, within ±0.05 s, with the screen image black by
		// then.
		Assert.True(Time.time - end > 4.95f && Time.time - end < 5.05f && screen.color == Color.black);
		// By the time the credits show, every act and the reverse sphere should be off and the
		// view recentred exactly once.
		Assert.True(!te.reverseSphere.activeSelf && !te.acts.Any(a => a.activeSelf) && GvrViewer.Instance.recenterCount == 1);
		Host.Run(3f, () => gm.gameState == GameManager.GameState.Credits);
		// The game state should reach `Credits` within 7.05 s of `End`, with the screen image
		// hidden and the reticle back.
		Assert.True(Time.time - end < 7.05f && !screen.gameObject.activeSelf && gm.gvrReticle.gameObject.activeSelf);
		Host.Run(1.1f); // 8 s after the solo
		Assert.False(te.freddieAct1.GetComponent<FreddieController>().act1Gaf.activeSelf);
	}

	[Fact]
	public void ActsSwitchAndApplyTheirSky()
	{
		StartBehindExpiryCheck();
		var (eye, head, sphere) = (New<Camera>(), New<Camera>(), New<MeshRenderer>());
		head.tag = "MainCamera";
		Make<SkyboxManager>(s => (s.MainCamera, s.leftEye, s.rightEye, s.skyboxSphere, s.skyboxes) = (head, eye, eye, sphere, new[] { new Material(Shader.Find("Sky 1")), new Material(Shader.Find("Sky 5")) }));
		var acts = Enumerable.Range(0, 6).Select(_ => Inactive().AddComponent<ActManager>().gameObject).ToArray();
		var (animator, prop) = (New<Animator>(), New<MeshRenderer>());
		var skies = acts.Select((act, i) =>
		{
			Handler(act, acts.Take(i).ToArray(), new[] { animator }, new[] { prop.gameObject }).Activate();
			// When the sphere is on, its material names the sky; otherwise the head and eye
			// cameras' clear flags are recorded.
			return sphere.gameObject.activeSelf ? sphere.sharedMaterial.name : $"{head.clearFlags} {eye.clearFlags}";
		}).ToArray();
		// Acts 2 and 6 use the sphere with the first and second skybox, act 3 clears to a solid
		// colour, and the rest use the camera skybox.
		Assert.Equal(new[] { "Skybox Skybox", "Sky 1", "Color Color", "Skybox Skybox", "Skybox Skybox", "Sky 5" }, skies);
		// Each activation switched off every earlier act, so only the sixth remains; the shared
		// animator was told to play and the prop's renderer is off.
		Assert.True(acts[5].activeSelf && !acts.Take(5).Any(a => a.activeSelf) && animator.GetBool("Play") && !prop.enabled);
		// A fresh settings asset applying itself should turn the sky sphere off.
		ScriptableObject.CreateInstance<ActSettings>().ApplySettings();
		Assert.False(sphere.gameObject.activeSelf);
	}

	[Fact]
	public void Act4And3ControllersOnEnable()
	{
		StartBehindExpiryCheck();
		New<CardboardBRUtil>().vRRotationObject = NewDirector().mainCamera;
		var gafs = NewGafManager(g => { g.SoloGAF = g.jumboGAF = Gafs(1); g.act3 = g.act3Gaze = Gafs(1); });
		var bat = New<BatBlinkGazeTriggerHandler>();
		var gaze = bat.gameObject.AddComponent<GazeBasedTrigger>();
		var (skeleFall, shared, transition) = (New<MeshRenderer>(), Lit<MeshRenderer>(), New<Animator>());
		bat.enabled = gaze.enabled = skeleFall.enabled = transition.enabled = false;
		Host.Frame();
		// Act 3's GAF is turned on first, so the next assertion shows that enabling
		// `Act4Controller` hides, stops and deactivates it.
		gafs.ActivateAct3GAF();
		Make<Act4Controller>(a => a.transitionObjects = new[] { transition });
		Assert.False(Shown(gafs.act3[0]) || Playing(gafs.act3[0]) || gafs.act3Gaze[0].activeSelf);
		float start = Time.time;
		// The transition animator is expected to switch on 40 s after `Act4Controller` is enabled,
		// within ±0.05 s.
		Host.Run(41f, () => transition.enabled);
		Assert.InRange(Time.time - start, 39.95f, 40.05f);
		gafs.ActivateSoloGAF();
		gafs.ActivateJumboGAF();
		// Enabling `Act3Controller` should hide the solo and jumbo GAFs just turned on, recentre
		// once, and re-enable the gaze trigger, bat handler and skeleton renderer.
		Make<Act3Controller>(a =>
		{
			a.gameObject.AddComponent<CameraReset>();
			(a.act2SharedMaterial, a.skeleFallRenderer, a.animationViewManager) = (shared, skeleFall, Go());
			(a.Act3GazeTrigger, a.Act3Handler) = (new[] { gaze }, new[] { bat });
		});
		Assert.False(Shown(gafs.SoloGAF[0]) || Shown(gafs.jumboGAF[0]));
		Assert.True(GvrViewer.Instance.recenterCount == 1 && gaze.enabled && bat.enabled && skeleFall.enabled);
	}

	[Fact]
	public void BandDancersOperaAndFreddieFollowTheirCues()
	{
		StartBehindExpiryCheck();
		var gafs = NewGafManager(g => { g.startingGAF = g.jumboGAF = Gafs(1); g.SoloGAF = Gafs(2); g.confettiGAF = Gafs(4); });
		var dimmer = New<StageDimmerAllMoodyForTheLadies>();
		(dimmer.spotLight, dimmer.spotlight2, dimmer.anythingWithStageMaterial) = (Lit<SpriteRenderer>().gameObject, Lit<SpriteRenderer>().gameObject, Lit<MeshRenderer>().gameObject);
		var (gaf, tron) = (Gafs(4), Objects(3));
		ITimelineTriggerHandler band = Make<BandController>(b =>
		{
			(b.danceMountains, b.stageParts, b.particles, b.act2StageDimmer) = (Go(), new[] { tron[0] }, Go(), dimmer);
			(b.leftTronCharacter1, b.rightTronCharacter1, b.stageJohn, b.stageRoger) = (gaf[0], gaf[1], gaf[2], gaf[3]);
			(b.leftTronBackground1, b.leftTronBackground2, b.rightTronBackground1, b.rightTronBackground2) = (tron[1], tron[2], Go(), Go());
		});
		Host.Frame();
		foreach (var cue in new[] { _03b_Drummer_Stage, ACT2_STAGE_GAF, ACT2_BLUE_FREDDIE, ACT2_RED_FREDDIE, _05_Brian_JumboJohn_JumboRoger, _05b_DrummerIN })
			band.HandleEvent(cue);
		// `tron[0]` is a stage part, `tron[1]` the first left background and `tron[2]` the second;
		// after the cues only the middle one is off.
		Assert.Equal(new[] { true, false, true }, tron.Select(go => go.activeSelf));
		Assert.True(gaf.Concat(gafs.SoloGAF).Concat(gafs.jumboGAF).All(g => Shown(g) && Playing(g)) && Shown(gafs.startingGAF[0]) && dimmer.enabled);
		// 24.1 s after the drummer cues, the second solo clip should be gone, and only the second
		// confetti clip of the four shown.
		Host.Run(24.1f);
		Assert.True(!gafs.SoloGAF[1].activeSelf && Shown(gafs.confettiGAF[1]) && !Shown(gafs.confettiGAF[2]));

		var fades = Enumerable.Range(0, 4).Select(_ => Lit<MeshRenderer>().gameObject.AddComponent<DancerFade>()).ToArray();
		foreach (var fade in fades) fade.renderers = new[] { fade.gameObject };
		var (trio, reflection, tracker, correction) = (fades[0].gameObject, fades[1].gameObject, New<VelocityTracker>(), New<FirstDancerReflectionCorrection>());
		ITimelineTriggerHandler dancers = Make<DancerController>(d =>
		{
			(d.dancerTrio, d.dancerTrio_reflection, d.dancer1FadeEffect, d.dancer1ReflectionFadeEffect) = (trio, reflection, fades[2], fades[3]);
			(d.dancer1Particles, d.dancer2Particles, d.dancer3Particles, d.correction) = (Go(), Go(), Go(), correction);
			(d.dancer1VelocityTracker, d.dancer1ReflectionVelocityTracker, d.dancer1IceMaterial) = (tracker, tracker, new Material(Shader.Find("Ice")));
		});
		// These three animation-event receivers share one object, so each `SendMessage` below
		// reaches the one method with that name.
		var clip = new GameObject("Dancer1", typeof(FadeOutDancer1), typeof(StartFade), typeof(ChangeDancer1Material));
		clip.GetComponent<FadeOutDancer1>().dancer1Fade = fades[2];
		clip.GetComponent<StartFade>().danceController = clip.GetComponent<ChangeDancer1Material>().dC = (DancerController)dancers;
		tracker.enabled = correction.enabled = false;
		Host.Frame();
		dancers.HandleEvent(_02_Ballet_Solo);
		Assert.True(trio.activeSelf && reflection.activeSelf);
		clip.SendMessage("ChangeMaterial");
		clip.SendMessage("FadeDancer1");
		Host.Run(0.2f);
		// 0.2 s after the material change and fade start, the reflection's saturation is expected
		// at 0.45 or more and dancer 1's alpha below 0.2.
		Assert.True(fades[3].GetComponent<Renderer>().sharedMaterial.GetFloat("_Saturation") >= 0.45f && Alpha(fades[2]) < 0.2f);
		dancers.HandleEvent(_03_Ballet_Duette);
		Host.Run(4.6f);
		// 4.6 s into the duet both the trio and its reflection should be nearly opaque.
		Assert.True(Alpha(trio.transform) > 0.95f && Alpha(reflection.transform) > 0.8f);
		clip.SendMessage("Fade");
		Host.Run(0.6f);
		Assert.False(trio.activeSelf || reflection.activeSelf);

		var (stage, opera, act1Gaf, controller) = (Inactive(), Gafs(1)[0], Gafs(1)[0], Go());
		// The stage holder starts inactive, so the assertion shows that the opera cue activates
		// the controller's parent.
		controller.transform.parent = stage.transform;
		controller.AddComponent<OperaController>().operaGameObject = opera;
		controller.GetComponent<ITimelineEventHandler>().HandleEvent(_06_Opera, Animations);
		Assert.True(stage.activeSelf && Shown(opera) && !Playing(opera));
		Make<FreddieController>(f => f.act1Gaf = act1Gaf).GetComponent<ITimelineBasicHandler>().HandleEvent();
		// 8.1 s after Freddie's event, the opera clip should be playing and Freddie's Act 1 clip
		// off, an 8 s delay.
		Host.Run(8.1f);
		Assert.True(Playing(opera) && !act1Gaf.activeSelf);
	}

	[Fact]
	public void HeartsAndNotesSpawnAndNotesFly()
	{
		StartBehindExpiryCheck();
		NewDirector();
		var parent = Go().transform;
		parent.position = new Vector3(10f, 2f, 0f);
		var note = Prefab(typeof(SpriteRenderer), typeof(MusicNoteMovementController));
		note.GetComponent<MusicNoteMovementController>().spriteRenderer = note.GetComponent<SpriteRenderer>();
		var (hearts, notes) = (New<HeartSpawner>(), New<MusicalNoteSpawner>());
		(hearts.heartPrefab, hearts.parent, notes.musicalNotePrefabs, notes.parent) = (Prefab(typeof(SpriteRenderer)), parent, new[] { note }, parent);
		((ITimelineBasicHandler)hearts).HandleEvent();
		// Four note events are expected to yield a single note.
		for (int i = 0; i < 4; i++) ((ITimelineBasicHandler)notes).HandleEvent();
		// The heart should appear within 2.6 units of the parent's position.
		Assert.InRange((hearts.transform.GetChild(0).position - parent.position).magnitude, 0f, 2.6f);
		Assert.Equal(1, notes.transform.childCount);
		var flying = notes.transform.GetChild(0);
		Assert.Equal(parent.position, flying.position);
		Host.Run(3f);
		Assert.True(flying.position != parent.position && flying.GetComponent<SpriteRenderer>().color.a < 1f);
		// By 12.1 s in total the note should have removed itself.
		Host.Run(9.1f);
		Assert.Equal(0, notes.transform.childCount);
	}

	[Fact]
	public void EmergencesTakeOneStepPerEvent()
	{
		StartBehindExpiryCheck();
		var floor = Lit<MeshRenderer>();
		// The floor starts at alpha 0.3; only the second, accented step should bring it to 1.
		floor.gameObject.AddComponent<FloorEmergenceTest>().initOpacity = 0.3f;
		var mesh = new GameObject("Mesh", typeof(MeshRenderer), typeof(MeshRendererActivator));
		var stage = New<StageEmergence>();
		stage.emergeSteps = new[] { new EmergeData { objects = new[] { floor.gameObject, mesh } }, new EmergeData { objects = new[] { floor.gameObject }, accent = true } };
		var ((emergence, act2), gone) = (Emergences(2), Objects(2));
		foreach (var go in gone) go.AddComponent<MeshRenderer>().gameObject.AddComponent<RendererDeactivator>();
		var vanish = New<TimelineDisappearance>();
		vanish.disappearSteps = gone.Select(go => new DisappearanceData { objects = new[] { go } }).ToArray();
		Host.Frame();
		for (int step = 0; step < 2; step++)
		{
			stage.HandleEvent();
			emergence.HandleEvent();
			act2.HandleEvent();
			vanish.HandleEvent();
			// The floor keeps its initial 0.3 after step 0 and reaches 1 after the accent step;
			// the mesh stays shown.
			Assert.True(Alpha(floor) == (step == 0 ? 0.3f : 1f) && Shown(mesh));
			// Step k turns on only the objects of step k, so step 1 first appears after the second
			// event.
			Assert.Equal(new[] { true, step == 1 }, emergence.emergeSteps.Select(s => s.objects[0].enabled));
			Assert.Equal(new[] { true, step == 1 }, act2.emergeSteps.Select(s => s.objects[0].activeSelf));
			// Disappearance also runs one step per event: the first hides `gone[0]`, the second
			// `gone[1]`.
			Assert.Equal(new[] { false, step == 0 }, gone.Select(Shown));
		}
	}
}
