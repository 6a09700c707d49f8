/*
 * Checks device and media glue: camera recentring, stereo render scale and resolution, frame-rate
 * readouts and look-based fading. It also covers music and video that follow the game's pause and
 * volume events, two mesh builders and GAF clip rendering. Each test starts from
 * StartBehindExpiryCheck, builds the components directly and asserts on shared state such as
 * Screen, Application, GameManager's static events or OVRManager's counters. Shared values that a
 * test changes, like Screen.width, are restored so that later tests see the default.
 */
using System;
using GAF.Assets;
using GAF.Core;
using GAFInternal.Assets;
using GAFInternal.Data;
using GAFInternal.Objects;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using Xunit;

public class PlatformTests : EngineTest
{
	[Fact]
	public void RecentringReachesEachDeviceThroughTheDirector()
	{
		StartBehindExpiryCheck();
		var director = NewDirector();
		var viewer = New<GvrViewer>();
		var rig = new GameObject("VRRotation").transform;
		New<CardboardBRUtil>().vRRotationObject = rig;
		New<OculusBRUtil>().vRRotationObject = rig;
		var reset = New<CameraReset>();
		var menu = new GameObject("Menu");
		menu.SetActive(false);
		menu.AddComponent<ResetCameraOnEnable>();
		Host.Frame();
		// The Oculus count is global, so the check compares against its value before this test's
		// own calls.
		int oculus = OVRManager.display.recenterCount;

		reset.RecenterCamera();
		// Enabling the menu recentres through ResetCameraOnEnable. Each device therefore sees two
		// recentres: one from RecenterCamera and one from the menu.
		menu.SetActive(true);

		// After the frame, the director's main camera is the VRRotation object given to both
		// device utilities.
		Assert.Same(rig, director.mainCamera);
		Assert.Equal(2, viewer.recenterCount);
		Assert.Equal(oculus + 2, OVRManager.display.recenterCount);
	}

	/// <summary>
	/// Widths below 2000 reset the stereo scale to 1. At 2560 the 0.5 set beforehand stays.
	/// </summary>
	[Theory]
	[InlineData(1920, 1f)]
	[InlineData(2560, 0.5f)]
	public void RenderScaleIsResetBelow2000Pixels(int width, float scale)
	{
		StartBehindExpiryCheck();
		Screen.width = width;
		// Screen.width is shared, so the finally restores 1920 whatever the assertion does.
		try
		{
			var viewer = New<GvrViewer>();
			viewer.StereoScreenScale = 0.5f;
			viewer.gameObject.AddComponent<SetGvrRenderScale>();
			Assert.Equal(scale, viewer.StereoScreenScale);
		}
		finally { Screen.width = 1920; }
	}

	[Fact]
	public void StereoScreenTakesTheNativeResolutionOnceVrIsOn()
	{
		StartBehindExpiryCheck();
		var viewer = New<GvrViewer>();
		viewer.VRModeEnabled = false;
		viewer.StereoScreenScale = 0.5f;
		viewer.gameObject.AddComponent<SetResolution>();
		viewer.gameObject.AddComponent<SetGvrRenderTexture>();
		// SetResolution sets the target frame rate to 50 as soon as it is added, before any frame
		// runs.
		Assert.Equal(50, Application.targetFrameRate);
		Host.Frame();
		viewer.VRModeEnabled = true;
		Host.Frame();
		// With VR on, the stereo screen takes the native 1920 by 1080 even though
		// StereoScreenScale is 0.5.
		Assert.Equal((1920, 1080), (viewer.StereoScreen.width, viewer.StereoScreen.height));
	}

	[Fact]
	public void FpsCountersShowFrameTimeRateScreenAndRenderTexture()
	{
		StartBehindExpiryCheck();
		New<GvrViewer>();
		New<SetTargetFrameRate>().targetFrameRate = 72;
		var counter = New<FPSCounter>();
		var simple = New<SimpleFPSCounter>();
		Host.Run(3f);
		// 16.67 is the frame time in milliseconds at 60 frames a second. The longer counter adds
		// the screen size, the current resolution with the target rate of 72, and the render
		// texture line.
		Assert.Equal("16.67\nScreen Pix: 1920x1080\nCurr Res: 1920x1080 ~@72\nRender Tex: 1920x1080 x1", counter.GetComponent<Text>().text);
		Assert.Equal("16.67\n60.00", simple.GetComponent<Text>().text);
	}

	[Fact]
	public void LookBasedFadeDarkensAsTheTargetFallsBehind()
	{
		StartBehindExpiryCheck();
		var look = New<IXLookBasedCameraFade>();
		look.targetTransform = new GameObject("Target").transform;
		look.targetTransform.position = new Vector3(0f, 3f, 5f);
		var fade = look.GetComponent<VRCameraFade>();
		fade.rampOffset = 1f;
		Host.Frame();
		// Facing the target gives 0. Turning to 90 and 180 degrees raises rampOffset to 0.45 and
		// 0.9.
		Assert.Equal(0f, fade.rampOffset, 4);
		look.transform.eulerAngles = new Vector3(0f, 90f, 0f);
		Host.Frame();
		Assert.Equal(0.45f, fade.rampOffset, 4);
		look.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		Host.Frame();
		Assert.Equal(0.9f, fade.rampOffset, 4);
	}

	[Fact]
	public void IntroMusicFollowsScaledTimeAndOutlivesTheScene()
	{
		StartBehindExpiryCheck();
		var music = New<AudioSource>("Music");
		music.clip = AudioClip.Create("music", 44100 * 60, 2, 44100, false);
		music.gameObject.AddComponent<IXMusic>();
		music.Play();
		// At half time scale, two seconds of running move the music on by one second. Loading Next
		// must leave the music object alive.
		Time.timeScale = 0.5f;
		Host.Run(2f);
		Assert.Equal(1f, music.time, 1);
		SceneManager.LoadScene("Next");
		Host.Frame();
		Assert.True(music);
	}

	[Fact]
	public void AudioControllerPlaysPausesAndSetsTheVolumeWithTheGame()
	{
		StartBehindExpiryCheck();
		var song = New<AudioSource>("Song");
		song.clip = AudioClip.Create("song", 44100 * 357, 2, 44100, false);
		var field = song.gameObject.AddComponent<GvrAudioSoundfield>();
		var controller = song.gameObject.AddComponent<AudioController>();
		Host.Frame();
		// A second of pause holds the song time at 1 s and pauses the soundfield. Unpausing
		// resumes both.
		controller.StartSong();
		Host.Run(1f);
		GameManager.GamePause(true);
		Host.Run(1f);
		Assert.Equal(1f, song.time, 1);
		Assert.True(field.isPaused);
		GameManager.GamePause(false);
		Assert.True(song.isPlaying && field.isPlaying);

		// The volume levels map Low, Medium and High to 0.5, 0.75 and 1 on the soundfield.
		foreach (var (level, volume) in new[] { (GameManager.VolumeLevel.Low, 0.5f), (GameManager.VolumeLevel.Medium, 0.75f), (GameManager.VolumeLevel.High, 1f) })
		{
			GameManager.VolumeChanged(level);
			Assert.Equal(volume, field.volume);
		}
		// Disabling the controller must remove its handlers, which leaves both static events null.
		controller.enabled = false;
		Assert.Null(GameManager.GamePause);
		Assert.Null(GameManager.VolumeChanged);
	}

	[Fact]
	public void VideosPlayFromTheSeekTimeFollowThePauseAndCloseOnDisable()
	{
		StartBehindExpiryCheck();
		var open = New<MediaPlayer>("Video");
		var closed = New<MediaPlayer>("Closed");
		closed.CloseVideo();
		var videos = new GameObject("Videos");
		videos.SetActive(false);
		var controller = videos.AddComponent<VideoController>();
		// seekTime is in milliseconds: starting from 5000, one second of play lands between 6000
		// and 6050.
		controller.seekTime = 5000f;
		controller.mediaPlayers = new[] { open, closed };
		videos.AddComponent<MediaPlayerController>().mediaPlayers = controller.mediaPlayers;
		videos.SetActive(true);
		Host.Run(1f);
		float played = open.Control.GetCurrentTimeMs();
		Assert.InRange(played, 6000f, 6050f);
		// The player closed beforehand stays stopped, both at start and after unpausing.
		Assert.False(closed.Control.IsPlaying());

		GameManager.GamePause(true);
		Host.Run(1f);
		Assert.True(open.Control.IsPaused());
		Assert.Equal(played, open.Control.GetCurrentTimeMs());
		GameManager.GamePause(false);
		Assert.True(open.Control.IsPlaying());
		Assert.False(closed.Control.IsPlaying());

		videos.SetActive(false);
		Assert.Null(GameManager.GamePause);
		// Deactivating closes each player once more. The open one is closed once, and the other
		// twice counting the earlier CloseVideo.
		Assert.Equal((1, 2), (open.closeCount, closed.closeCount));
	}

	[Fact]
	public void MediaPlayerAndItsMeshTurnOffAfterTheDelay()
	{
		StartBehindExpiryCheck();
		var player = New<MediaPlayer>();
		var mesh = New<ApplyToMesh>();
		var turnOff = new GameObject("TurnOff");
		turnOff.SetActive(false);
		var delayed = turnOff.AddComponent<TurnOffMediaPlayerWithDelay>();
		(delayed.mediaPlayer, delayed.videoRenderObject, delayed.delay) = (player, mesh, 3f);
		turnOff.SetActive(true);
		// Both objects stay active at 2.9 s of the 3 s delay and are off by 3.1 s.
		Host.Run(2.9f);
		Assert.True(player.gameObject.activeSelf && mesh.gameObject.activeSelf);
		Host.Run(0.2f);
		Assert.False(player.gameObject.activeSelf || mesh.gameObject.activeSelf);
	}

	[Fact]
	public void ScriptedMeshBuilderBuildsAnOpenCylinder()
	{
		StartBehindExpiryCheck();
		var builder = New<ScriptedMeshBuilder>();
		Host.Frame();
		Mesh mesh = builder.GetComponent<MeshFilter>().sharedMesh;
		float rad = 15f * Mathf.Deg2Rad;
		// Twenty-five columns of bottom and top vertices, 15 degrees apart from 0 to 360, give 50.
		// Index 3 is the top of column 1 at y 0.5. Column 24 repeats column 0 at the seam, so
		// vertex 48 equals vertex 0. The last six indices form the final quad, and the last top
		// vertex gets uv (1, 1).
		Assert.Equal(50, mesh.vertexCount);
		Assert.True(mesh.vertices[3] == new Vector3(Mathf.Sin(rad), 0.5f, Mathf.Cos(rad)));
		Assert.True(mesh.vertices[48] == mesh.vertices[0]);
		Assert.Equal(new[] { 46, 47, 48, 48, 47, 49 }, mesh.triangles[^6..]);
		Assert.Equal(new Vector2(1f, 1f), mesh.uv[49]);
		Assert.Equal("Standard", builder.GetComponent<MeshRenderer>().sharedMaterial.shader.name);
	}

	[Fact]
	public void UvAdjusterSwapsInAMeshWithTheGivenUvsOnlyWhenTheCountMatches()
	{
		StartBehindExpiryCheck();
		var filter = New<MeshFilter>("Quad");
		var quad = new Mesh { vertices = new Vector3[4], triangles = new[] { 0, 1, 2, 2, 3, 0 }, uv = new Vector2[4] };
		filter.sharedMesh = quad;
		var adjuster = filter.gameObject.AddComponent<UVAdjuster>();
		adjuster.uvCoords = new Vector2[3];
		// Three UVs for four vertices leave the mesh untouched.
		adjuster.ApplySettings();
		Assert.Same(quad, filter.sharedMesh);

		adjuster.uvCoords = new[] { new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 0), new Vector2(0, 1) };
		adjuster.ApplySettings();
		// With a matching count, a new mesh replaces the shared one. It keeps the original
		// triangles and takes the given UVs.
		Assert.NotSame(quad, filter.sharedMesh);
		Assert.Equal(adjuster.uvCoords, filter.sharedMesh.uv);
		Assert.Equal(quad.triangles, filter.sharedMesh.triangles);
	}

	// The quad's state in frame 3: matrix (a 2, b 0, c 1, d 3) at (250, 100) px; 2x scale gives 50 px a unit.
	[Theory]
	[InlineData(typeof(GAFMovieClip), false)]
	[InlineData(typeof(GAFAnimator), false)]
	[InlineData(typeof(GAFBakedMovieClip), true)]
	[InlineData(typeof(GAFBakedAnimator), true)]
	public void GafClipWritesEachFrameStateIntoItsVertices(Type type, bool baked)
	{
		// The same frame-3 state must give the same four vertices for the live clip and the
		// animator. The two baked kinds are shifted by (6.25, -2.5).
		StartBehindExpiryCheck();
		var go = new GameObject("Clip");
		dynamic clip = go.AddComponent(type);
		clip.asset.states[3] = new GAFObjectStateData(GAFAnimationAssetInternal.quadId) { a = 2f, c = 1f, d = 3f, localPosition = new Vector2(250f, 100f) };
		clip.settings.scale = 2f;
		clip.settings.pivotOffset = new Vector2(1f, -1f);
		go.GetComponent<GAFObjectsManagerInternal>().objects[GAFAnimationAssetInternal.quadId].impl.serializedProperties.offset = new Vector2(0.25f, 0.5f);
		clip.gotoAndPlay(1);
		// Runs until frame 3 is current, for at most one second.
		Host.Run(1f, () => clip.currentFrameNumber == 3);

		var shift = baked ? new Vector3(6.25f, -2.5f, 0f) : Vector3.zero;
		var expected = new[] { new Vector3(-1.5f, -1.5f, 0f), new Vector3(-0.5f, 1.5f, 0f), new Vector3(1.5f, 1.5f, 0f), new Vector3(0.5f, -1.5f, 0f) };
		Assert.Equal(Array.ConvertAll(expected, v => v + shift), go.GetComponent<MeshFilter>().sharedMesh.vertices);
	}

	public class TextureSource
	{
		/// <summary>
		/// The static loader returns this shared resource, and the instance loader returns own.
		/// Both return null for any name other than "atlas".
		/// </summary>
		public static readonly GAFTexturesResource shared = new GAFTexturesResource();
		public readonly GAFTexturesResource own = new GAFTexturesResource();
		public GAFTexturesResourceInternal Load(string name) => name == "atlas" ? own : null;
		public static GAFTexturesResourceInternal LoadShared(string name) => name == "atlas" ? shared : null;
	}

	[Fact]
	public void GafReloadInstallsDelegateCreatorsThatCallTheNamedMethods()
	{
		StartBehindExpiryCheck();
		// Cleared first, so the assertions pass only if creating a clip installs both creators.
		GAFCustomResourceDelegate.DelegateCreator = null;
		GAFCustomResourceDelegate.StaticDelegateCreator = null;
		New<GAFMovieClip>();
		var source = new TextureSource();
		// The instance creator binds the named method on the given object. The static creator
		// finds the type by its assembly-qualified name.
		Assert.Same(source.own, GAFCustomResourceDelegate.DelegateCreator(source, "Load")("atlas"));
		Assert.Same(TextureSource.shared, GAFCustomResourceDelegate.StaticDelegateCreator(typeof(TextureSource).AssemblyQualifiedName, "LoadShared")("atlas"));
	}
}
