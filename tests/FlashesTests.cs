/*
 * Checks the timeline-driven light and colour effects. Each test builds the effect on renderers
 * that have their own materials and lets time run. It then calls the effect's trigger, track or
 * basic handler and samples colours, shader floats or enabled flags partway through a ramp. Same
 * compares two colours by the sum of the absolute differences of their four channels. The ramp
 * checks widen its tolerance to 0.03 to allow for frame timing. Lights builds a
 * LightPatternsFlashes over the given number of child sprites. Script gives two one-second static
 * flashes, one from red to gray and one from red to blue.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlashesTests : EngineTest
{
	static void Same(Color e, Color a, float t = 1e-5f)
	{
		Color d = e - a;
		// For example, expected (0.5, 0, 0.5, 1) against actual (0.52, 0, 0.49, 1) sums to 0.03,
		// which passes only with the widened tolerance.
		Assert.True(Mathf.Abs(d.r) + Mathf.Abs(d.g) + Mathf.Abs(d.b) + Mathf.Abs(d.a) <= t, $"{e} != {a}");
	}

	// Renderers get a material, as in a scene.
	static T Make<T>(GameObject parent = null) where T : Component
	{
		var c = New<T>();
		c.transform.parent = parent?.transform;
		// Each renderer gets its own material built on a new shader, so colour writes on one
		// renderer never reach another.
		if (c is Renderer r) r.sharedMaterial = new Material(new Shader());
		return c;
	}

	static LightPatternsFlashes Lights(int count)
	{
		var go = new GameObject();
		for (int i = 0; i < count; i++) Make<SpriteRenderer>(go);
		return go.AddComponent<LightPatternsFlashes>();
	}

	static StaticFlashes[] Script() => new[] { Color.gray, Color.blue }
		.Select(end => new StaticFlashes { duration = 1f, flashes = new StaticFlashData { colorStart = Color.red, colorEnd = end } }).ToArray();

	[Theory]
	[InlineData(EventTriggers.RED, EventTracks.Opera_Hero, 30f)]
	[InlineData(EventTriggers.RED, EventTracks.Accents, 30f)]
	[InlineData(EventTriggers.WHITE, EventTracks.Opera_Forte, 199f)]
	[InlineData(EventTriggers.WHITE, EventTracks.Opera_Forte, 200f)]
	public void Act3FlashesRampFromTheTriggeredColour(EventTriggers colour, EventTracks track, float songTime)
	{
		StartBehindExpiryCheck();
		var audio = New<AudioController>().timingAudioSource = New<AudioSource>();
		// 36000 samples at 100 Hz make a 360-second clip, which is long enough for song times of
		// 30, 199 and 200 seconds.
		audio.clip = AudioClip.Create("song", 36000, 2, 100, false);
		audio.time = songTime;
		var main = New<Camera>();
		main.tag = "MainCamera";
		var f = New<Act3Flashes>();
		(f.duration, f.whiteColor, f.redColor) = (1f, Color.white, Color.red);
		(f.heroMaterialRenderer, f.accntMaterialRenderer, f.robotRoofMaterialRenderer) = (Make<MeshRenderer>(), Make<MeshRenderer>(), Make<MeshRenderer>());
		(f.floorFogSpriteRed = Make<SpriteRenderer>()).color = new Color(0.5f, 0f, 0f);
		(f.multiplyShader, f.additiveShader) = (new Shader(), new Shader());
		Host.Run(2f);
		((ITimelineTriggerHandler)f).HandleEvent(colour);
		((ITimelineTrackHandler)f).HandleEvent(track);
		Host.Frame();
		// The flash counts as white only before 200 seconds, so a WHITE trigger at exactly 200 is
		// expected to behave like the RED cases. Every track other than Accents is treated as the
		// hero track.
		bool white = colour == EventTriggers.WHITE && songTime < 200f, hero = track != EventTracks.Accents;
		// One frame after the events, the elements that the track lights must read start and the
		// others must read end.
		Color start = white ? Color.white : Color.red, end = white ? Color.black : Color.white, dark = new Color(4f / 255f, 4f / 255f, 4f / 255f);
		Material roof = f.robotRoofMaterialRenderer.sharedMaterial;
		Assert.Same(white ? f.additiveShader : f.multiplyShader, roof.shader);
		Same(hero ? start : end, roof.color);
		Same(hero ? start : end, f.heroMaterialRenderer.sharedMaterial.color);
		Same(track != EventTracks.Opera_Hero ? start : end, f.accntMaterialRenderer.sharedMaterial.color);
		// A white flash adds start to the dark 4/255 grey, and a red flash multiplies the grey by
		// its colour. For example, red on the hero track gives a background of (4/255, 0, 0).
		Same(white ? dark + start : dark * (hero ? start : end), main.backgroundColor);
		// The fog sprite turns full red only for a red flash on the hero track. Otherwise it keeps
		// its red of 0.5.
		Same(hero && !white ? Color.red : new Color(0.5f, 0f, 0f), f.floorFogSpriteRed.color);
		f.enabled = false;
		// After the effect is disabled, the background red is 4/255 in the 30-second cases and
		// 3/255 once the song is past 40 seconds.
		Assert.Equal((songTime > 40f ? 3f : 4f) / 255f, main.backgroundColor.r, 6);
	}

	[Fact]
	public void SkyFlashesRampTheSkyboxTop()
	{
		StartBehindExpiryCheck();
		var skybox = RenderSettings.skybox = new Material(new Shader());
		var sky = New<SkyFlashes>();
		// The second top value runs from 5 to 9 and the second colour from blue to black, each
		// over one second. Half a second in, the asserts expect the midpoints: about 7 and (0, 0,
		// 0.5).
		sky.topValues = new[] { new horizonAnim { end = 2f, duration = 1f }, new horizonAnim { start = 5f, end = 9f, duration = 1f } };
		sky.topColors = new[] { new colorAnim(), new colorAnim { start = Color.blue, end = Color.black, duration = 1f } };
		Host.Run(2f);
		((ITimelineTrackHandler)sky).HandleEvent(EventTracks.horizon_top);
		((ITimelineTrackHandler)sky).HandleEvent(EventTracks.horizon_top_hue);
		Host.Run(0.5f);
		Assert.InRange(skybox.GetFloat("_ExponentTop"), 6.9f, 7.1f);
		Same(new Color(0f, 0f, 0.5f), skybox.GetColor("_ColorTop"), 0.03f);
	}

	[Fact]
	public void StageFlashesPlayTheNextColours()
	{
		StartBehindExpiryCheck();
		SpriteRenderer a = Make<SpriteRenderer>(), b = Make<SpriteRenderer>();
		var fl = New<StageLightFlashes>();
		(fl.TrackOnOff, fl.TrackEvents) = (EventTracks.horizon_top, EventTracks.Accents);
		// The flash for a comes before the flash for b, and both ramp from red to blue over one
		// second.
		fl.flashChoreography.choreography = new[] { a, b }.Select(s => new Flashes { duration = 1f,
			flashes = new[] { new FlashData { flashableObject = s.gameObject, colorStart = Color.red, colorEnd = Color.blue } } }).ToArray();
		var lights = New<StageLightFlashes1>();
		(lights.patterns, lights.TrackEvents) = (Lights(20), EventTracks.Accents);
		lights.flashChoreography = new StaticFlashScript { choreography = Script() };
		var mesh = New<StageMeshFlashes>();
		(mesh.renderers, mesh.TrackEvents) = (new[] { Make<MeshRenderer>() }, EventTracks.Accents);
		mesh.flashChoreography = new StaticMeshFlashScript { choreography = Script().Select(c => new MeshFlashes { duration = 1f, flashes = c.flashes }).ToArray() };
		var j = New<JumbotronFlashes>();
		(j.patterns, j.useGuitar, j.TrackEvents) = (Lights(20), true, EventTracks.Accents);
		j.flashChoreography = new StaticFlashScript { choreography = Script() };
		(j.tml = Inactive().AddComponent<TimelineDescriptors>()).Guitar = 0.25f;
		Host.Run(2f);
		((ITimelineTrackHandler)fl).HandleEvent(EventTracks.Accents);
		foreach (var track in new[] { EventTracks.horizon_top, EventTracks.Accents })
			foreach (var handler in new ITimelineTrackHandler[] { fl, lights, mesh, j }) handler.HandleEvent(track);
		Host.Run(0.5f);
		Color mid = new Color(0.5f, 0f, 0.5f);
		// The lit sprites are the entries of getActiveLights that come before the first null. With
		// 20 sprites, between 1 and 19 of them must be lit.
		var lit = lights.patterns.getActiveLights().TakeWhile(s => s != null).ToArray();
		Assert.InRange(lit.Length, 1, 19);
		Assert.All(lit.Append(a), s => Same(mid, s.color, 0.03f));
		// Unlit sprites must read gray, the end colour of the first scripted flash.
		Assert.All(lights.patterns.GetComponentsInChildren<SpriteRenderer>().Except(lit), s => Same(Color.gray, s.color));
		Same(Color.blue, b.color);
		Same(mid, mesh.renderers[0].sharedMaterial.color, 0.03f);
		// The jumbotron's lights follow its pattern; switched off, the stage lights flash no more.
		Assert.Contains(null, j.patterns.getActiveLights());
		// The jumbotron is driven with useGuitar and a Guitar value of 0.25. Its lit sprites must
		// read (0.75, 0, 0) rather than the mid-ramp colour.
		Assert.All(j.patterns.getActiveLights().TakeWhile(s => s != null), s => Same(new Color(0.75f, 0f, 0f), s.color));
		foreach (var track in new[] { EventTracks.horizon_top, EventTracks.Accents }) ((ITimelineTrackHandler)fl).HandleEvent(track);
		Host.Frame();
		Same(Color.blue, b.color);
	}

	[Fact]
	public void LightPatternsSwitchWhenTheViewCrossesASide()
	{
		StartBehindExpiryCheck();
		var head = new GameObject().transform;
		var trigger = New<LightPatternsCameraTrigger>();
		(trigger.angle = trigger.gameObject.AddComponent<CameraAngleUpdater>()).cameraHead = head;
		(trigger.lhs, trigger.rhs) = (60f, 120f);
		Renderer a = Make<MeshRenderer>(), b = Make<MeshRenderer>();
		trigger.states = new[] { new LightPatternsState { activate = new[] { a.gameObject }, deactivate = new[] { b.gameObject } },
			new LightPatternsState { activate = new[] { b.gameObject }, deactivate = new[] { a.gameObject } } };
		// One frame lets the trigger and its angle updater wake before the head moves.
		Host.Frame();
		foreach (var (yaw, aOn) in new[] { (130f, true), (125f, true), (50f, false), (130f, true) })
		{
			head.eulerAngles = new Vector3(0f, yaw, 0f);
			Host.Run(0.05f);
			Assert.Equal((aOn, !aOn), (a.enabled, b.enabled));
		}
	}

	[Fact]
	public void StageDimmerGoesMoody()
	{
		StartBehindExpiryCheck();
		var stage = Make<MeshRenderer>();
		SpriteRenderer spot = Make<SpriteRenderer>(), spot2 = Make<SpriteRenderer>();
		var d = New<StageDimmerAllMoodyForTheLadies>();
		(d.spotLight, d.spotlight2, d.anythingWithStageMaterial) = (spot.gameObject, spot2.gameObject, stage.gameObject);
		(d.colorToDimTheStageTo, d.durationTime) = (Color.blue, 1f);
		Host.Frame();
		// After one frame, the first spotlight is off and the dimmer stays disabled until go is
		// called.
		Assert.False(spot.gameObject.activeSelf || d.enabled);
		d.go();
		Host.Run(1.5f);
		// 1.5 seconds covers the one-second dim, after which the dimmer has disabled itself and
		// the second spotlight is on.
		Assert.Equal((true, false), (spot2.gameObject.activeSelf, d.enabled));
		Same(Color.blue, stage.sharedMaterial.color, 0.03f);
		Same(Color.white, spot.material.color, 0.03f);
	}

	[Fact]
	public void BasicEventsPulseWavesAndParticles()
	{
		StartBehindExpiryCheck();
		// All the components share one inactive object, so they wake together only after every
		// reference is set.
		var go = Inactive();
		var ramp = go.AddComponent<RampTriggers>();
		ramp.duration = 1f;
		var waves = go.AddComponent<ReflectionWaves>();
		(waves.ramp, waves.multiplier) = (ramp, 2f);
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material(new Shader());
		var flash = go.AddComponent<AllParticleFlash>();
		flash.particleGroups = new[] { new GameObject(), new GameObject() };
		// Each particle group gets two children, so there are four systems in all, each with its
		// own ParticleLifetimeAct2.
		var systems = flash.particleGroups.SelectMany(g => new[] { g, g })
			.Select(g => Make<ParticleLifetimeAct2>(g).gameObject.AddComponent<ParticleSystem>()).ToArray();
		go.SetActive(true);
		Host.Run(2f);
		for (int i = 0; i < 2; i++)
		{
			foreach (var handler in new ITimelineBasicHandler[] { ramp, flash }) handler.HandleEvent();
			Host.Frame();
			// One frame after the event, every start lifetime is 15. Half a second later it is
			// back to 5, and the wave shader reads about 0.93 and 1.22, the same on both passes
			// through the loop.
			Assert.All(systems, ps => Assert.Equal(15f, ps.startLifetime));
			Host.Run(0.5f);
			var wave = go.GetComponent<Renderer>().material;
			Assert.Equal(0.93f, wave.GetFloat("_AmpMultiplier"), 0.02f);
			Assert.Equal(1.22f, wave.GetFloat("_Val"), 0.02f);
			Assert.All(systems, ps => Assert.Equal(5f, ps.startLifetime));
		}
	}

	[Fact]
	public void DimStageForAudienceFollowsTheView()
	{
		StartBehindExpiryCheck();
		var camera = NewDirector().mainCamera;
		var go = Inactive();
		var dim = go.AddComponent<DimStageForAudience>();
		(dim.dimObjects, dim.defaultColor) = (new[] { Make<MeshRenderer>(), Make<MeshRenderer>() }, new Color(0f, 0f, 0f, 0.8f));
		go.SetActive(true);
		// The alpha lags behind the view. At 105 and 255 degrees the dim shows at 0.4, half the
		// default 0.8, and when it hides at 300 the alpha stays at 0.4.
		foreach (var (yaw, shown, alpha) in new[] { (0f, false, 0f), (180f, true, 0.8f), (105f, true, 0.4f), (255f, true, 0.4f), (300f, false, 0.4f) })
		{
			camera.eulerAngles = new Vector3(0f, yaw, 0f);
			Host.Frame();
			Assert.All(dim.dimObjects, r => Assert.Equal(shown, r.enabled));
			Assert.Equal(alpha, dim.dimObjects[0].sharedMaterial.color.a, 3);
		}
	}

	[Fact]
	public void StageHelpersWorkTheirObjects()
	{
		StartBehindExpiryCheck();
		var skybox = RenderSettings.skybox = new Material(new Shader());
		var go = Inactive();
		var reflection = Make<MeshRenderer>();
		(reflection.enabled, reflection.sharedMaterial.color) = (false, Color.red);
		go.AddComponent<ReflectionToggler>().objWithMeshRenderer = reflection.gameObject;
		go.AddComponent<MaterialReset>().sharedMaterials = new[] { reflection };
		var sort = reflection.gameObject.AddComponent<SortMesh>();
		(sort.MySortingLayer, sort.MySortingOrderInLayer) = ("Stage", 5);
		(go.AddComponent<TestSkyboxAnimation>().d = Inactive().AddComponent<TimelineDescriptors>()).Guitar = 0.5f;
		var lights = go.AddComponent<Act3Lights>();
		(lights.cave, lights.redOffset, lights.redBool) = (new GameObject(), 1f, true);
		var rock = Make<MeshRenderer>(lights.cave).sharedMaterial;
		rock.color = new Color(0.2f, 0.3f, 0.4f);
		var face = Make<SpriteRenderer>(go);
		face.gameObject.AddComponent<PortraitShaderMotion>();
		go.SetActive(true);
		Host.Run(0.5f);
		var art = face.material;
		Assert.InRange(art.GetFloat("_AmpMultiplier"), 1e-6f, 0.31f);
		Assert.InRange(art.GetFloat("_Saturation"), 1.001f, 3f);
		Assert.InRange(art.GetFloat("_HueShift"), 0.001f, 255f);
		Assert.True(reflection.enabled);
		Same(Color.white, reflection.sharedMaterial.color);
		Assert.Equal(("Stage", 5), (reflection.sortingLayerName, reflection.sortingOrder));
		// With Guitar at 0.5, the skybox intensity must be 1.3.
		Assert.Equal(1.3f, skybox.GetFloat("_Intensity"), 5);
		Same(new Color(0.2f + 0.8f * Mathf.PingPong(Time.time, 1f), 0.3f, 0.4f), rock.color);
		// Deactivating the object restores the rock's original colour.
		go.SetActive(false);
		Assert.False(reflection.enabled);
		Same(new Color(0.2f, 0.3f, 0.4f), rock.color);
	}
}
