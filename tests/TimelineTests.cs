using System;
using System.Linq;
using GAF.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TimelineTests : EngineTest
{
	// A component whose fields are set before its Awake and OnEnable, as a scene loads it.
	static T Make<T>(Action<T> set) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		var c = go.AddComponent<T>();
		set(c);
		go.SetActive(true);
		return c;
	}

	static GameObject[] Gos(int n, bool active = true) => Enumerable.Range(0, n).Select(i => { var go = new GameObject("go" + i); go.SetActive(active); return go; }).ToArray();
	static GameObject[] Gafs(int n) => Enumerable.Range(0, n).Select(i => New<GAFBakedMovieClip>("gaf" + i).gameObject).ToArray();
	static bool Shown(GameObject go) => go.GetComponent<Renderer>().enabled;
	static bool Playing(GameObject gaf) => gaf.GetComponent<GAFBakedMovieClip>().isPlaying();

	static T Lit<T>(string name = null) where T : Renderer
	{
		var r = New<T>(name);
		r.sharedMaterial = new Material(Shader.Find("Standard"));
		return r;
	}

	// A prefab lies under an inactive holder, so that only its clones run.
	static GameObject Prefab(params Type[] components)
	{
		var prefab = new GameObject("prefab", components);
		prefab.transform.parent = Gos(1, false)[0].transform;
		return prefab;
	}

	static GameObject NotePrefab()
	{
		var note = Prefab(typeof(SpriteRenderer), typeof(MusicNoteMovementController));
		note.GetComponent<MusicNoteMovementController>().spriteRenderer = note.GetComponent<SpriteRenderer>();
		return note;
	}

	static GafManager NewGafManager(Action<GafManager> set) => Make<GafManager>(g =>
	{
		g.act1 = g.startingGAF = g.SoloGAF = g.jumboGAF = g.confettiGAF = g.act3 = g.act3Gaze = new GameObject[0];
		set(g);
	});

	// The main scene's timeline with the Act 1 handlers, emergences of one step, six acts that the
	// six act handlers show in turn, and plain objects for the handlers these tests leave out.
	static TimelineEvents NewTimeline()
	{
		NewDirector();
		var te = New<TimelineEvents>("Timeline");
		te.GetComponent<AudioSource>().clip = AudioClip.Create("song", 357 * 100, 1, 100, false);
		te.pianoHandler = Make<MusicalNoteSpawner>(s => { s.musicalNotePrefabs = new[] { NotePrefab() }; s.parent = s.transform; }).gameObject;
		te.heartHandler = Make<HeartSpawner>(s => { s.heartPrefab = Prefab(typeof(SpriteRenderer)); s.parent = s.transform; }).gameObject;
		te.windcock = new GameObject("windcock", typeof(Animator), typeof(SWS.splineMove));
		te.freddieAct1 = te.act2SkyBoxAnimators = te.act2DanceParticles = te.act2DanceController = te.act2BandController = te.act3Flashes = Gos(1)[0];
		te.act2JumbotronLights = te.act2BandLights = new GameObject[0];
		te.act2ParticleContainers = Gos(2, false);
		te.act1Emergence = Make<NewStageEmergence>(e => { e.turnOnOrOff = true; e.emergeSteps = new[] { new EmergeObjects { objects = new Renderer[] { New<MeshRenderer>() } } }; });
		te.act3Emergence = Make<NewStageEmergence>(e => { e.turnOnOrOff = true; e.emergeSteps = new[] { new EmergeObjects { objects = new Renderer[] { New<MeshRenderer>() } } }; });
		te.act2Emergence = New<NewStageEmergenceAct2>();
		te.act2Emergence.emergeSteps = new[] { new EmergeObjectsAct2 { objects = Gos(1) } };
		te.acts = Gos(6);
		te.actHandlers = te.acts.Select(act =>
		{
			var m = New<ActivationManager>();
			m.objectsToActivate = new[] { act };
			m.objectsToDeactivate = m.objectsToDestroy = new GameObject[0];
			m.animatorsToPlay = new Animator[0];
			return m;
		}).ToArray();
		te.credits = Gos(1)[0];
		te.reverseSphere = Gos(1)[0];
		return te;
	}

	[Fact]
	public void DescriptorsPlayTheShippedTimelineIntoItsHandlersAndGuitarFollowsTheSamples()
	{
		StartBehindExpiryCheck();
		var te = NewTimeline();
		var descriptors = te.gameObject.AddComponent<TimelineDescriptors>();
		var song = te.GetComponent<AudioSource>();
		song.Play();

		Host.Run(1f, () => song.time >= 0.4f);
		Assert.Equal(0, te.sections);
		Assert.Equal((int)(song.time * 60) / 21600.0, descriptors.Guitar, 6);

		// The file's first NextSection events come at 0.5 s and 12 s, Act 1's first stage step at 13 s.
		Host.Run(20f, () => song.time >= 13.5f);
		Assert.Equal(2, te.sections);
		Assert.Equal(new[] { true, true, false }, te.acts.Take(3).Select(a => a.activeSelf));
		Assert.True(te.act1Emergence.emergeSteps[0].objects[0].enabled);
		Assert.Equal(3, te.heartHandler.transform.childCount);
		Assert.Equal((int)(song.time * 60) / 21600.0, descriptors.Guitar, 6);
	}

	[Fact]
	public void EventsReachTheCurrentActsHandlersAndEndBringsTheCreditsThenCompletesTheGame()
	{
		var gameManager = StartBehindExpiryCheck();
		var te = NewTimeline();
		var gafs = NewGafManager(g => g.act3 = Gafs(1));
		var button = New<Button>();
		New<ToggleCardboard>().cardboardButton = button;
		var screen = New<Image>("Screen");
		New<CameraUIController>().screen = screen;
		new GameObject("EventSystem", typeof(EventSystem), typeof(GazeInputModule));
		gameManager.gvrReticle = New<GvrReticle>();
		gameManager.gvrReticle.gameObject.SetActive(false);
		gameManager.SetViewMode(ViewMode.Handheld);
		var credits = te.credits.AddComponent<CreditScreenController>();
		te.credits.AddComponent<CreditPanelChooser>();
		credits.credits2D = New<Canvas>();
		credits.blackImage2d = New<Image>();
		credits.creditsPanels = Gos(4);
		Host.Frame();
		Assert.DoesNotContain(te.acts.Append(te.credits), go => go.activeSelf);

		// Each act's emergence has one step: a StageLoading sent to another act's would throw.
		te.incrementSection();
		te.incrementSection();
		te.triggerBasicEvent(EventTracks.StageLoading);
		te.triggerTriggerEvent(EventTriggers._01b_Windcock, EventTracks.Animations);
		Assert.True(te.acts[1].activeSelf);
		Assert.True(te.act1Emergence.emergeSteps[0].objects[0].enabled);
		Assert.True(te.windcock.GetComponent<Animator>().GetBool("Play"));
		Assert.True(te.windcock.GetComponent<SWS.splineMove>().isMoving);

		te.incrementSection();
		te.triggerBasicEvent(EventTracks.StageLoading);
		te.triggerTriggerEvent(EventTriggers.PARTICLES_ON, EventTracks.Animations);
		Assert.True(te.act2Emergence.emergeSteps[0].objects[0].activeSelf);
		Assert.All(te.act2ParticleContainers, c => Assert.True(c.activeSelf));

		te.incrementSection();
		te.triggerBasicEvent(EventTracks.StageLoading);
		te.triggerTriggerEvent(EventTriggers._06_Opera, EventTracks.Animations);
		Assert.True(te.act3Emergence.emergeSteps[0].objects[0].enabled);
		Assert.True(Shown(gafs.act3[0]) && Playing(gafs.act3[0]));

		te.incrementSection();
		te.incrementSection();
		float end = Time.time;
		te.triggerTriggerEvent(EventTriggers.End, EventTracks.Animations);
		Host.Run(4.5f);
		Assert.False(button.gameObject.activeSelf);
		Assert.InRange(screen.color.a, 0.4f, 0.6f);
		Assert.False(te.credits.activeSelf);

		Host.Run(2f, () => te.credits.activeSelf);
		Assert.InRange(Time.time - end, 4.95f, 5.05f);
		Assert.DoesNotContain(te.acts.Append(te.reverseSphere), go => go.activeSelf);
		Assert.True(credits.credits2D.gameObject.activeSelf);
		Assert.Equal(1, GvrViewer.Instance.recenterCount);

		Host.Run(3f, () => gameManager.HasCompletedContent);
		Assert.InRange(Time.time - end, 6.95f, 7.05f);
		Assert.Equal(GameManager.GameState.Credits, gameManager.gameState);
		Assert.False(screen.gameObject.activeSelf);
		Assert.True(gameManager.gvrReticle.gameObject.activeSelf);
	}

	[Fact]
	public void ActivationManagerSwitchesActsAndEachActAppliesItsSky()
	{
		StartBehindExpiryCheck();
		var cams = new[] { New<Camera>("Main Camera"), New<Camera>("Left"), New<Camera>("Right") };
		cams[0].tag = "MainCamera";
		var sky = Make<SkyboxManager>(s =>
		{
			(s.MainCamera, s.leftEye, s.rightEye) = (cams[0], cams[1], cams[2]);
			s.skyboxes = new[] { new Material(Shader.Find("Sky 1")), new Material(Shader.Find("Sky 5")) };
			s.skyboxSphere = New<MeshRenderer>("Sphere");
		});
		var acts = Gos(6, false);
		foreach (var act in acts) act.AddComponent<ActManager>();
		var animator = New<Animator>();
		var prop = New<MeshRenderer>();

		for (int i = 0; i < acts.Length; i++)
		{
			var m = New<ActivationManager>();
			m.objectsToDeactivate = acts.Take(i).ToArray();
			m.objectsToActivate = new[] { acts[i] };
			m.animatorsToPlay = new[] { animator };
			m.objectsToDestroy = new[] { prop.gameObject };
			m.Activate();
			Assert.Equal(i, Array.FindIndex(acts, a => a.activeSelf));
			bool sphere = i == 1 || i == 5;
			Assert.Equal(sphere, sky.skyboxSphere.gameObject.activeSelf);
			if (sphere) Assert.Same(sky.skyboxes[i / 5], sky.skyboxSphere.sharedMaterial);
			else Assert.All(cams, c => Assert.Equal(i == 2 ? CameraClearFlags.Color : CameraClearFlags.Skybox, c.clearFlags));
		}
		Assert.True(animator.GetBool("Play"));
		Assert.False(prop.enabled);
		ScriptableObject.CreateInstance<ActSettings>().ApplySettings();
		Assert.False(sky.skyboxSphere.gameObject.activeSelf);
	}

	[Fact]
	public void Act3And4ControllersOnEnableEndThePreviousActsGafsAndWakeTheirOwn()
	{
		StartBehindExpiryCheck();
		var head = NewDirector().mainCamera;
		New<CardboardBRUtil>().vRRotationObject = head;
		var gafs = NewGafManager(g => { g.SoloGAF = Gafs(2); g.jumboGAF = Gafs(1); g.act3 = Gafs(1); g.act3Gaze = Gafs(1); });
		var bat = New<BatBlinkGazeTriggerHandler>();
		var gaze = bat.gameObject.AddComponent<GazeBasedTrigger>();
		var shot = New<GAFSingleShotCameraTrigger>();
		(shot.objectShot, shot.angle) = (Gafs(1)[0], New<CameraAngleUpdater>());
		shot.angle.cameraHead = head;
		bat.enabled = gaze.enabled = shot.enabled = false;
		var shared = Lit<MeshRenderer>();
		shared.sharedMaterial.color = Color.red;
		var skeleFall = New<MeshRenderer>();
		skeleFall.enabled = false;
		Host.Frame();
		gafs.ActivateSoloGAF();
		gafs.ActivateJumboGAF();
		gafs.ActivateAct3GAF();

		Make<Act3Controller>(a =>
		{
			a.gameObject.AddComponent<CameraReset>();
			(a.act2SharedMaterial, a.skeleFallRenderer, a.animationViewManager) = (shared, skeleFall, shot.gameObject);
			(a.Act3GazeTrigger, a.Act3Handler) = (new[] { gaze }, new[] { bat });
		});
		Assert.DoesNotContain(gafs.SoloGAF.Concat(gafs.jumboGAF), Shown);
		Assert.Equal(1, GvrViewer.Instance.recenterCount);
		Assert.Equal(Color.white, shared.sharedMaterial.color);
		Assert.True(gaze.enabled && bat.enabled && skeleFall.enabled);
		float start = Time.time;
		Host.Run(1f, () => shot.enabled);
		Assert.InRange(Time.time - start, 0.09f, 0.12f);

		var transition = New<Animator>();
		transition.enabled = false;
		Make<Act4Controller>(a => a.transitionObjects = new[] { transition });
		Assert.False(Shown(gafs.act3[0]) || Playing(gafs.act3[0]) || gafs.act3Gaze[0].activeSelf);
		Host.Run(39.9f);
		Assert.False(transition.enabled);
		Host.Run(0.2f);
		Assert.True(transition.enabled);
	}

	[Fact]
	public void BandDancersOperaAndFreddieFollowTheirCues()
	{
		StartBehindExpiryCheck();
		var gafs = NewGafManager(g => { g.startingGAF = g.jumboGAF = Gafs(1); g.SoloGAF = Gafs(2); g.confettiGAF = Gafs(4); });
		var dimmer = New<StageDimmerAllMoodyForTheLadies>();
		(dimmer.spotLight, dimmer.spotlight2) = (Lit<SpriteRenderer>().gameObject, Lit<SpriteRenderer>().gameObject);
		dimmer.anythingWithStageMaterial = Lit<MeshRenderer>().gameObject;
		var trons = Gafs(4);
		var backs = Gos(4);
		var band = Make<BandController>(b =>
		{
			(b.danceMountains, b.stageParts, b.particles) = (Gos(1)[0], Gos(2), Gos(1)[0]);
			(b.leftTronCharacter1, b.rightTronCharacter1, b.stageJohn, b.stageRoger) = (trons[0], trons[1], trons[2], trons[3]);
			(b.leftTronBackground1, b.rightTronBackground1, b.leftTronBackground2, b.rightTronBackground2) = (backs[0], backs[1], backs[2], backs[3]);
			b.act2StageDimmer = dimmer;
		});
		DancerFade Fader()
		{
			var fade = Lit<MeshRenderer>().gameObject.AddComponent<DancerFade>();
			fade.renderers = new[] { fade.gameObject };
			return fade;
		}
		var fades = new[] { Fader(), Fader(), Fader(), Fader() };
		var trackers = new[] { New<VelocityTracker>(), New<VelocityTracker>() };
		trackers[0].enabled = trackers[1].enabled = false;
		var correction = New<FirstDancerReflectionCorrection>();
		(correction.leftFoot, correction.rightFoot, correction.reflectionTransform) = (fades[2].transform, fades[2].transform, fades[3].transform);
		var dancers = Make<DancerController>(d =>
		{
			(d.dancerTrio, d.dancerTrio_reflection, d.dancer1FadeEffect, d.dancer1ReflectionFadeEffect) = (fades[0].gameObject, fades[1].gameObject, fades[2], fades[3]);
			(d.dancer1Particles, d.dancer2Particles, d.dancer3Particles) = (Gos(1)[0], Gos(1)[0], Gos(1)[0]);
			(d.dancer1VelocityTracker, d.dancer1ReflectionVelocityTracker, d.correction) = (trackers[0], trackers[1], correction);
			d.dancer1IceMaterial = new Material(Shader.Find("Ixbebex/Dancers"));
		});
		// The animation events of the dancers' clips reach these receivers by name.
		var clip = new GameObject("Dancer1", typeof(FadeOutDancer1), typeof(StartFade), typeof(ChangeDancer1Material));
		clip.GetComponent<FadeOutDancer1>().dancer1Fade = fades[2];
		clip.GetComponent<StartFade>().danceController = clip.GetComponent<ChangeDancer1Material>().dC = dancers;
		Host.Frame();
		Assert.DoesNotContain(band.stageParts.Append(backs[2]).Append(band.particles).Append(dancers.dancer1Particles).Append(fades[0].gameObject), go => go.activeSelf);

		ITimelineTriggerHandler bandCues = band, danceCues = dancers;
		bandCues.HandleEvent(EventTriggers._03b_Drummer_Stage);
		foreach (var cue in new[] { EventTriggers.ACT2_STAGE_GAF, EventTriggers.ACT2_BLUE_FREDDIE, EventTriggers.ACT2_RED_FREDDIE }) bandCues.HandleEvent(cue);
		Assert.True(band.stageParts.All(p => p.activeSelf) && !band.danceMountains.activeSelf && Shown(gafs.startingGAF[0]));
		Assert.All(trons, t => Assert.True(Playing(t)));
		Host.Run(24.1f);
		Assert.Equal(new[] { true, true, false, false }, gafs.confettiGAF.Select(Shown));
		bandCues.HandleEvent(EventTriggers._05_Brian_JumboJohn_JumboRoger);
		Assert.True(gafs.SoloGAF.All(Shown) && Playing(gafs.SoloGAF[0]) && dimmer.enabled && dimmer.spotLight.activeSelf);
		Host.Run(3.6f);
		Assert.False(gafs.SoloGAF[1].activeSelf);
		bandCues.HandleEvent(EventTriggers._05b_DrummerIN);
		Assert.Equal(new[] { false, false, true, true }, backs.Select(b => b.activeSelf));
		Assert.True(Shown(gafs.jumboGAF[0]) && Playing(gafs.jumboGAF[0]) && band.particles.activeSelf);
		Host.Run(6.5f);
		Assert.DoesNotContain(gafs.confettiGAF, Shown);

		danceCues.HandleEvent(EventTriggers._02_Ballet_Solo);
		Assert.True(fades[0].gameObject.activeSelf && fades[1].gameObject.activeSelf);
		clip.SendMessage("ChangeMaterial");
		Host.Frame();
		Assert.Same(dancers.dancer1IceMaterial, fades[3].GetComponent<Renderer>().sharedMaterial);
		Assert.True(dancers.dancer1IceMaterial.GetFloat("_Saturation") >= 0.45f);
		clip.SendMessage("FadeDancer1");
		Host.Run(0.2f);
		Assert.True(fades[2].GetComponent<Renderer>().material.color.a < 0.2f);
		clip.SendMessage("SetDancer1Renderer", 0);
		Assert.False(fades[2].GetComponent<Renderer>().enabled);
		danceCues.HandleEvent(EventTriggers._03_Ballet_Duette);
		Host.Run(4.6f);
		Assert.Equal(0.32f, fades[1].transform.position.y);
		Assert.InRange(fades[0].GetComponent<Renderer>().material.color.a, 0.95f, 1f);
		Assert.InRange(fades[1].GetComponent<Renderer>().material.color.a, 0.8f, 0.85f);
		Assert.False(correction.enabled);
		clip.SendMessage("Fade");
		Host.Run(0.6f);
		Assert.False(fades[0].gameObject.activeSelf || fades[1].gameObject.activeSelf);

		var stage = Gos(1, false)[0];
		var opera = New<GAFBakedMovieClip>("Opera").gameObject;
		var operaController = new GameObject("OperaController");
		operaController.transform.parent = stage.transform;
		ITimelineEventHandler operaCues = operaController.AddComponent<OperaController>();
		((OperaController)operaCues).operaGameObject = opera;
		operaCues.HandleEvent(EventTriggers._06_Opera, EventTracks.Animations);
		Assert.True(stage.activeSelf && Shown(opera) && !Playing(opera));
		var act1Gaf = Gafs(1)[0];
		ITimelineBasicHandler freddie = Make<FreddieController>(f => f.act1Gaf = act1Gaf);
		freddie.HandleEvent();
		Host.Run(0.2f);
		Assert.True(Playing(opera));
		Host.Run(7.7f);
		Assert.True(act1Gaf.activeSelf);
		Host.Run(0.2f);
		Assert.False(act1Gaf.activeSelf);
	}

	[Fact]
	public void HeartsAndNotesSpawnAroundTheirParentAndNotesFlyFadeAndGo()
	{
		StartBehindExpiryCheck();
		NewDirector();
		var parent = new GameObject("Piano").transform;
		parent.position = new Vector3(10f, 2f, 0f);
		var hearts = Make<HeartSpawner>(s => { s.heartPrefab = Prefab(typeof(SpriteRenderer)); s.parent = parent; });
		var notes = Make<MusicalNoteSpawner>(s => { s.musicalNotePrefabs = new[] { NotePrefab() }; s.parent = parent; });
		((ITimelineBasicHandler)hearts).HandleEvent();
		var offset = hearts.transform.GetChild(0).position - parent.position;
		Assert.All(new[] { offset.x, offset.y, offset.z }, d => Assert.InRange(d, -1.5f, 1.5f));
		for (int i = 0; i < 3; i++) ((ITimelineBasicHandler)notes).HandleEvent();
		Assert.Equal(0, notes.transform.childCount);
		((ITimelineBasicHandler)notes).HandleEvent();
		var note = notes.transform.GetChild(0);
		Assert.Equal(parent.position, note.position);

		Host.Run(3f);
		Assert.NotEqual(parent.position, note.position);
		Assert.True(note.GetComponent<SpriteRenderer>().color.a < 1f);
		Host.Run(9.1f);
		Assert.Equal(0, notes.transform.childCount);
	}

	[Fact]
	public void EmergencesAndTheDisappearanceHandleOneStepPerEvent()
	{
		StartBehindExpiryCheck();
		var floor = Lit<MeshRenderer>("Floor");
		floor.sharedMaterial.color = new Color(1f, 0.5f, 0f, 1f);
		floor.gameObject.AddComponent<FloorEmergenceTest>().initOpacity = 0.3f;
		var mesh = new GameObject("Mesh", typeof(MeshRenderer), typeof(MeshRendererActivator));
		var stage = New<StageEmergence>();
		stage.emergeSteps = new[] { new EmergeData { objects = new[] { floor.gameObject, mesh } }, new EmergeData { objects = new[] { floor.gameObject }, accent = true } };
		var shown = new[] { New<MeshRenderer>(), New<MeshRenderer>() };
		var emergence = New<NewStageEmergence>();
		emergence.turnOnOrOff = true;
		emergence.emergeSteps = shown.Select(r => new EmergeObjects { objects = new Renderer[] { r } }).ToArray();
		var act2 = New<NewStageEmergenceAct2>();
		act2.emergeSteps = Gos(2).Select(go => new EmergeObjectsAct2 { objects = new[] { go } }).ToArray();
		var hidden = Gos(2);
		foreach (var go in hidden) go.AddComponent<MeshRenderer>().gameObject.AddComponent<RendererDeactivator>();
		var disappearance = New<TimelineDisappearance>();
		disappearance.disappearSteps = hidden.Select(go => new DisappearanceData { objects = new[] { go } }).ToArray();
		Host.Frame();
		Assert.Equal(0f, floor.material.color.a);
		Assert.DoesNotContain(shown.Append(mesh.GetComponent<MeshRenderer>()), r => r.enabled);
		Assert.DoesNotContain(act2.emergeSteps, s => s.objects[0].activeSelf);

		for (int step = 0; step < 2; step++)
		{
			stage.HandleEvent();
			emergence.HandleEvent();
			act2.HandleEvent();
			disappearance.HandleEvent();
			Assert.Equal(step == 0 ? 0.3f : 1f, floor.material.color.a);
			Assert.Equal(new[] { true, step == 1 }, shown.Select(r => r.enabled));
			Assert.Equal(new[] { true, step == 1 }, act2.emergeSteps.Select(s => s.objects[0].activeSelf));
			Assert.Equal(new[] { false, step == 0 }, hidden.Select(go => go.GetComponent<Renderer>().enabled));
		}
		Assert.True(mesh.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(new Color(1f, 0.5f, 0f, 1f), floor.material.color);
	}
}
