/*
 * Checks the motion and animation components: spline and easing math, rotators, followers that
 * copy another transform, random scattering, delayed enablers and cues timed to the song. Tests
 * build components with New, or with Off and later On when fields must be set before OnEnable,
 * then advance Host and compare vectors with Near. Random results are predicted by seeding,
 * drawing the expected values and reseeding with the same value, so the component draws the
 * identical sequence. Worked numbers in the checks come from the stated speeds, durations and
 * curve formulas.
 */
using System;
using System.Linq;
using GAF.Core;
using Spine.Unity;
using SWS;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;
using static BezierAnimator.AnimationDirection;

public class MotionTests : EngineTest
{
	static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
	/// <summary>
	/// Treats vectors as equal within a distance of 2e-3, which absorbs float error from per-frame
	/// updates. On failure the message shows both vectors.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 2e-3f, $"{expected} != {actual}");
	static void Frames(int n) { while (n-- > 0) Host.Frame(); }

	static Transform At(float x, float y, float z) { var t = new GameObject().transform; t.position = V(x, y, z); return t; }

	// Built inactive, so that its fields are set before OnEnable, as a scene has them.
	static T Off<T>() where T : Component => Inactive().AddComponent<T>();
	static void On(params Component[] cs) { foreach (var c in cs) c.gameObject.SetActive(true); }

	/// <summary>
	/// Normal with no loops ends at the last point, x 4. Alternate with one loop runs out and back
	/// and ends at the start, x 0.
	/// </summary>
	[Theory]
	[InlineData(Normal, 0, 4f)]
	[InlineData(Alternate, 1, 0f)]
	public void FaceMovementMovesAndScalesAlongSplines(BezierAnimator.AnimationDirection direction, int loops, float endX)
	{
		StartBehindExpiryCheck();
		var act5 = New<Act5AnimationEvents>();
		var face = New<BezierScaleAnimator>().transform;
		face.parent = act5.transform;
		face.GetComponent<BezierScaleAnimator>().targetScale = 3 * Vector3.one;
		var anim = face.GetComponent<BezierAnimator>();
		var target = anim.animationTarget = At(0, 0, 0);
		anim.loopCount = loops; anim.direction = direction;
		// Adds three points to the spline. Children 1 and 2 are the points moved after the first
		// frame.
		for (int i = 0; i < 3; i++) face.GetComponent<BezierSpline>().AddPoint();
		Host.Frame();
		face.GetChild(1).position = V(2, 2, 0); face.GetChild(2).position = V(4, 0, 0);
		var point = face.GetChild(1).GetComponent<BezierSplinePoint>();
		point.backHandle.localPosition = V(-1, 0, 0);
		Host.Frame();
		// Setting the back handle to (-1, 0, 0) mirrors the front handle to (1, 0, 0), which keeps
		// the curve smooth through the middle point.
		Near(V(1, 0, 0), point.frontHandle.localPosition);
		act5.SendMessage("StartFaceMovement");
		Frames(29); // half the duration: the middle point
		Near(V(2, 2, 0), target.position);
		Host.Run(3f, () => !anim.isPlaying);
		Host.Frame();
		Near(V(endX, 0, 0), target.position);
		Near(3 * Vector3.one, target.localScale);
	}

	[Fact]
	public void EasingComputesEachFunctionByName()
	{
		// Looks up each easing method by its enum name, so every CurEaseNames value must match a
		// public static method of Easing.
		Func<string, Easing.EaseFunction> byName = n => typeof(Easing).GetMethod(n).CreateDelegate<Easing.EaseFunction>();
		foreach (CurEaseNames name in Enum.GetValues<CurEaseNames>())
		{
			string n = name.ToString();
			var f = byName(n);
			Assert.Equal(f(0.7f, 2f), Easing.Compute(0.7f, 2f, name));
			Assert.Equal(0f, f(0f, 2f), 4);
			Assert.Equal(1f, f(2f, 2f), 4);
			// In-out curves reach half way at half the duration. An In curve is one minus its Out
			// curve run from the other end, for example easeIn(0.7) + easeOut(2 - 0.7) = 1.
			if (n.Contains("InOut")) Assert.Equal(0.5f, f(1f, 2f), 4);
			else if (n.StartsWith("easeIn")) // mirrors its Out curve
				Assert.Equal(1f, f(0.7f, 2f) + byName(n.Replace("In", "Out"))(1.3f, 2f), 4);
		}
		// Worked out by hand from the formulas.
		Assert.Equal(0.1225f, Easing.easeInQuad(0.7f, 2f), 4);
		// At t/d 0.5, easeOutBounce falls in the second bounce: 0.5 - 1.5/2.75 ≈ -0.04545, and
		// squared times 7.5625 that gives 0.015625, plus 0.75 = 0.765625.
		Assert.Equal(0.765625f, Easing.easeOutBounce(1f, 2f), 4);
		Assert.Equal(-0.097125f, Easing.easeInBack(1f, 2f), 4);
	}

	[Fact]
	public void TimingEasesClampAndCurveAndCubicBezierBlendsItsHandles()
	{
		// Expected values at a quarter: SineIn 1 - cos(π/8) = 0.07612, SineOut sin(π/8) = 0.38268,
		// SineInOut (1 - cos(π/4))/2 = 0.14645, CubicIn 0.25³ = 0.015625, CubicOut 1 - 0.75³ =
		// 0.578125.
		var eases = new (Func<float, float> f, float quarter)[] { (Timing.SineIn, 0.07612f), (Timing.SineOut, 0.38268f),
			(Timing.SineInOut, 0.14645f), (Timing.CubicIn, 0.015625f), (Timing.CubicOut, 0.578125f) };
		foreach (var (f, quarter) in eases)
		{
			// Inputs outside 0 to 1 clamp to the ends of the curve.
			Assert.Equal(0f, f(-1f));
			Assert.Equal(quarter, f(0.25f), 4);
			Assert.Equal(1f, f(2f));
		}
		var c = new CubicBezier { p0 = Vector3.zero, h0 = V(0, 8, 0), h1 = V(8, 8, 0), p1 = V(8, 0, 0) };
		// At t 0.5 the Bernstein weights are 1/8, 3/8, 3/8 and 1/8, so (3·(0,8) + 3·(8,8) + (8,0))
		// / 8 = (4, 6).
		Near(V(4, 6, 0), CubicBezier.Lerp(c.p0, c.h0, c.h1, c.p1, 0.5f));
		// t is clamped, so 2 lands on p1.
		Near(c.p1, CubicBezier.Lerp(c.p0, c.h0, c.h1, c.p1, 2f));
		// At t 0.25 the weights are 27/64, 27/64, 9/64 and 1/64. That gives x = (9·8 + 8)/64 =
		// 1.25 and y = (27·8 + 9·8)/64 = 4.5.
		Near(V(1.25f, 4.5f, 0), CubicBezier.Lerp(c, 0.25f));
	}

	[Fact]
	public void KnotMovesItsChild()
	{
		StartBehindExpiryCheck();
		var knot = New<Knot>();
		knot.radius = 2; knot.numMeridians = 1; knot.numLongtitude = 2; knot.duration = 4;
		knot.child = new GameObject();
		Frames(30);
		Near(V(Mathf.Sqrt(2), 1, Mathf.Sqrt(2)), knot.child.transform.localPosition);
	}

	/// <summary>
	/// PingPongScale moves between the default scale 1 and scale2 of 2. The checks at 1.25 and 1.75
	/// are a quarter and three quarters of the way.
	/// </summary>
	[Fact]
	public void RotatorsTurnAndPingPongScaleOscillatesBetweenItsScales()
	{
		StartBehindExpiryCheck();
		var spin = New<Rotate>();
		spin.rotationAxis = Vector3.up; spin.rotationSpeed = 90;
		var simple = New<SimpleRotate>();
		simple.rotationSpeed = V(0, 0, 45);
		var pong = New<PingPongScale>();
		pong.scale2 = 2 * Vector3.one;
		Frames(13); // Time.time 0.25 s
		Near(1.25f * Vector3.one, pong.transform.localScale);
		Frames(47);
		Near(V(0, 90, 0), spin.transform.eulerAngles);
		Near(V(0, 0, 45), simple.transform.eulerAngles);
		Frames(13);
		Near(1.75f * Vector3.one, pong.transform.localScale);
	}

	[Fact]
	public void FollowersTakeTheirSourcesPose()
	{
		StartBehindExpiryCheck();
		var source = At(3, 6, 4);
		source.localScale = V(2, 3, 4);
		source.eulerAngles = V(0, 30, 0);
		var mirror = New<Reflection>();
		mirror.source = source.gameObject; mirror.positionOffset = V(0, 1, 0);
		var match = New<MatchTransform>();
		// Only the X position, the Y rotation and the Z scale are copied. The result is position
		// (3, 0, 0), rotation (0, 30, 0) and scale (1, 1, 4), with the other parts left at their
		// defaults.
		match.target = source; match.matchTargetPositionX = match.matchTargetRotationY = match.matchTargetScaleZ = true;
		var near = New<DistanceBasedScale>();
		near.referenceTransform = source; near.maxDistance = 9;
		var dancer = New<FirstDancerReflectionCorrection>();
		dancer.leftFoot = At(0, 0.3f, 0); dancer.rightFoot = At(1, 0.5f, 0); dancer.reflectionTransform = At(2, 0, 5);
		Host.Frame();
		Near(V(3, -10, 4), mirror.transform.position);
		Near(source.localScale, mirror.transform.localScale);
		Near(V(3, 0, 0), match.transform.position);
		Near(V(1, 1, 4), match.transform.localScale);
		Near(V(0, 30, 0), match.transform.eulerAngles);
		Near(1.25f * Vector3.one, near.transform.localScale);
		Near(V(2, 0.58f, 5), dancer.reflectionTransform.position);
	}

	[Fact]
	public void UserFacingObjectsFollowTheCamera()
	{
		StartBehindExpiryCheck();
		NewDirector().mainCamera.eulerAngles = V(0, 30, 0);
		var look = New<FollowPlayerLook>();
		look.transform.eulerAngles = V(10, 0, 0);
		var crown = New<CrownParentRotate>();
		var pivot = crown.parentPivotTransform = At(0, 0, 0);
		pivot.eulerAngles = V(0, 0, 20);
		// Built inactive, so its billboard list is set before OnEnable enables them.
		var toggle = Off<EnableUserBillboard>();
		var (face, back) = (New<UserBillboard>(), New<UserBillboard>());
		back.flip = true;
		// Both billboards sit at (5, 0, 0) and start disabled. Once the toggle enables them, the
		// plain one is expected to face -x and the flipped one +x.
		foreach (var b in toggle.userBillboardsToToggle = new[] { face, back }) { b.transform.position = V(5, 0, 0); b.enabled = false; }
		// Draws the sphere point that the scatter component will draw from the same seed. The
		// component's position is that point scaled by radius 10 on x and z and by height 2 on y.
		// It faces outward along its position and then disables itself.
		Random.InitState(5);
		var p = Random.insideUnitSphere;
		Random.InitState(5);
		var scatter = New<UserRandomizeObjects>();
		scatter.radius = 10; scatter.height = 2;
		On(toggle);
		Host.Frame();
		crown.SetCrownParentRotation();
		Near(V(10, 30, 0), look.transform.eulerAngles);
		Near(V(0, 30, 20), pivot.eulerAngles);
		Near(V(-1, 0, 0), face.transform.forward);
		Near(V(1, 0, 0), back.transform.forward);
		Near(V(10 * p.x, 2 * p.y, 10 * p.z), scatter.transform.position);
		Near(scatter.transform.position.normalized, scatter.transform.forward);
		Assert.False(scatter.enabled);
		// Deactivating the toggle disables every billboard that it enabled.
		toggle.gameObject.SetActive(false);
		Assert.False(face.enabled || back.enabled);
	}

	[Fact]
	public void ChildrenScatterThenShowOneByOne()
	{
		StartBehindExpiryCheck();
		Random.InitState(9);
		// Each child's expected x and y are integers from -8 to 7. Its scale x is -1 or 1, from
		// Range(0, 2) * 2 - 1.
		var expected = Enumerable.Range(0, 3).Select(_ => V(Random.Range(-8, 8), Random.Range(-8, 8), Random.Range(0, 2) * 2 - 1)).ToArray();
		Random.InitState(9);
		var scatter = Off<RandomizeChildPosition>();
		scatter.timeOffset = 0.5f;
		scatter.children = expected.Select(_ => new GameObject()).ToArray();
		On(scatter);
		// With timeOffset 0.5 the children appear one at a time, and at this point two are shown.
		Frames(36);
		Assert.Equal(new[] { true, true, false }, scatter.children.Select(c => c.activeSelf));
		Frames(30);
		// Hidden children map to default, so the comparison holds only once all three are placed
		// and shown.
		Assert.Equal(expected, scatter.children.Select(c => c.activeSelf ? V(c.transform.localPosition.x, c.transform.localPosition.y, c.transform.localScale.x) : default));
	}

	[Fact]
	public void VelocityFeedsTheDancerShader()
	{
		StartBehindExpiryCheck();
		var tracker = New<VelocityTracker>();
		var rend = tracker.renderer = tracker.gameObject.AddComponent<MeshRenderer>();
		rend.sharedMaterial = new Material(Shader.Find("Ixbebex/Dancers"));
		tracker.transitionSpeed = 1;
		// Between frames the object moves 0.75/60 and turns 3 degrees. With transitionSpeed 1, the
		// shader's saturation and blending are expected to reach 1.45 and 0.5.
		for (int i = 0; i < 3; i++) { Host.Frame(); tracker.transform.position += V(0.75f / 60, 0, 0); tracker.transform.Rotate(0, 3, 0); }
		Host.Frame();
		Assert.Equal(1.45f, rend.material.GetFloat("_Saturation"), 3);
		Assert.Equal(0.5f, rend.material.GetFloat("_Blending"), 3);
	}

	[Fact]
	public void KeysAndMouseMoveTheDesktopCamera()
	{
		StartBehindExpiryCheck();
		var cam = New<WindowsCamControl>().gameObject.AddComponent<HeightController>().transform;
		Input.axes["Mouse X"] = 1; Input.axes["Mouse Y"] = 0.5f;
		// Vertical is pressed as +1, -1 and -1 over three frames, while the mouse axes stay at 1
		// and 0.5.
		foreach (float key in new[] { 1f, -1f, -1f }) { Input.axes["Vertical"] = key; Input.buttonsDown.Add("Vertical"); Host.Frame(); }
		Assert.Equal(1.55f, cam.position.y, 4);
		Near(V(357, 6, 0), cam.eulerAngles);
	}

	[Fact]
	public void AnimOffsetsStartAtRandomPoints()
	{
		StartBehindExpiryCheck();
		Random.InitState(4);
		// The values are drawn in the order the two components draw them. The third value is drawn
		// and discarded, so start5 matches the fourth draw.
		float speed = Random.Range(0.1f, 1f), start = Random.value, _ = Random.value, start5 = Random.Range(0f, 3f);
		Random.InitState(4);
		var offset = Off<AnimOffset>();
		var anim = offset.anim = offset.gameObject.AddComponent<Animator>();
		offset.animStateName = "Idle"; offset.speedOffset = true;
		var offset5 = Off<Act5AnimOffset>();
		var anim5 = offset5.anim = offset5.gameObject.AddComponent<Animator>();
		offset5.animStateName = "Float"; offset5.maxStartPoint = 3;
		On(offset, offset5);
		var state = anim.GetCurrentAnimatorStateInfo(0);
		// Compared exactly, since each must be the identical value drawn above. Act5AnimOffset
		// leaves the speed at 1.
		Assert.True(state.IsName("Idle") && state.normalizedTime == start && anim.speed == speed);
		state = anim5.GetCurrentAnimatorStateInfo(0);
		Assert.True(state.IsName("Float") && state.normalizedTime == start5 && anim5.speed == 1);
	}

	[Fact]
	public void AnimationEventsReachTheirReceivers()
	{
		StartBehindExpiryCheck();
		var speed = New<ChangeAnimationClilpSpeed>();
		var gaze = New<Act5TriggerObjectGaze>();
		var child = New<Animator>();
		child.transform.parent = gaze.transform;
		child.enabled = false;
		var phoenix = New<phoenixTriggerHandler>();
		phoenix.phoenixAnim = New<Animator>();
		var swap = New<SwapObjects>();
		swap.fadeIn = new GameObject();
		(swap.shaderAttached = new GameObject()).SetActive(false);
		Host.Frame();
		// Each call goes through SendMessage, which reaches these receivers by method name as
		// animation events do.
		speed.SendMessage("SetAnimationClipSpeed", 0.5f);
		gaze.SendMessage("TriggerChildAnimator");
		var moves = new[] { "Glide", "Flap", "Relax", "Fly" };
		// Each phoenix move is expected to set an animator bool of the same name.
		foreach (string m in moves) phoenix.SendMessage(m);
		swap.SendMessage("DoSwap");
		Assert.Equal(0.5f, speed.GetComponent<Animator>().speed);
		Assert.True(child.enabled && swap.shaderAttached.activeSelf && !swap.fadeIn.activeSelf);
		Assert.True(moves.All(phoenix.phoenixAnim.GetBool));
	}

	[Fact]
	public void DelayedEnablersActAfterTheirDelays()
	{
		StartBehindExpiryCheck();
		var rainbow = Off<RainbowHandler>().gameObject.AddComponent<Animator>();
		rainbow.GetComponent<RainbowHandler>().waitTime = 1;
		var crab = Off<CrabHatEnable>().gameObject.AddComponent<SkeletonAnimation>();
		crab.enabled = false;
		var red = Off<MakeRed>().gameObject.AddComponent<MeshRenderer>();
		red.sharedMaterial = new Material(Shader.Find("Standard"));
		var gafs = Off<OffsetGAF>();
		gafs.activeOffset = 0.4f;
		gafs.gafMeshRenderers = new[] { New<MeshRenderer>(), New<MeshRenderer>() };
		var util = Off<GAFMovieBRUtil>();
		util.delay = 1;
		var clip = util.GetComponent<GAFBakedMovieClip>();
		On(rainbow, crab, red, gafs, util);
		// By this point only the first GAF renderer is on. The rainbow, the crab hat, the red tint
		// and the baked clip are still waiting on their one-second delays.
		Frames(36);
		Assert.False(rainbow.enabled || crab.enabled || red.material.color == Color.red || clip.isPlaying());
		Assert.Equal(new[] { true, false }, gafs.gafMeshRenderers.Select(r => r.enabled));
		Frames(30);
		Assert.True(rainbow.enabled && crab.enabled && red.material.color == Color.red && gafs.gafMeshRenderers[1].enabled);
		Assert.True(clip.isPlaying() && clip.currentFrameNumber > 1);
		// Deactivating the util stops the clip and rewinds it to frame 1.
		util.gameObject.SetActive(false);
		Assert.True(!clip.isPlaying() && clip.currentFrameNumber == 1);
	}

	/// <summary>
	/// Enabling places the snail under snailPos at that position, shows it and sets Play, and
	/// starts every splineMove. Disabling the toggle stops them.
	/// </summary>
	[Fact]
	public void EnableHelpersPlaceAndStartAndDisableStops()
	{
		StartBehindExpiryCheck();
		var enabler = Off<EnableSnailGAF>();
		enabler.snailPos = At(1, 2, 3);
		var snail = enabler.snailVid = New<GAFBakedAnimator>();
		var anim = snail.gameObject.AddComponent<Animator>();
		var rend = snail.GetComponent<MeshRenderer>();
		rend.enabled = false;
		var toggle = Off<ToggleSplineMove>();
		toggle.enableObjs = new[] { New<splineMove>(), New<splineMove>() };
		On(enabler, toggle);
		Assert.Equal(enabler.snailPos, snail.transform.parent);
		Near(V(1, 2, 3), snail.transform.position);
		Assert.True(rend.enabled && anim.GetBool("Play") && toggle.enableObjs.All(m => m.isMoving));
		toggle.gameObject.SetActive(false);
		Assert.DoesNotContain(toggle.enableObjs, m => m.isMoving);
	}

	[Fact]
	public void SongTimeCuesFloatersAndFlyingHead()
	{
		StartBehindExpiryCheck();
		var song = New<AudioController>();
		var source = song.timingAudioSource = song.gameObject.AddComponent<AudioSource>();
		// A 357-second clip at 1000 samples a second, long enough for the times set below.
		source.clip = AudioClip.Create("Song", 357 * 1000, 2, 1000, false);
		var floaters = New<DeactivateFloaters>();
		floaters.floaters = new GameObject();
		var head = New<FlyingHeadBStartMove>();
		var move = head.flyingHeadBSplineParent = New<splineMove>("FlyingHeadB");
		var clip = New<GAFBakedMovieClip>("Head");
		clip.transform.parent = move.transform;
		var rend = clip.GetComponent<MeshRenderer>();
		rend.enabled = false;
		// Each cue is tested just below and at its time. The floaters turn off from 12.5 s, and
		// the flying head moves, shows and plays from 191 s.
		foreach (float time in new[] { 12.4f, 12.5f, 190.9f, 191f })
		{
			source.time = time;
			Host.Frame();
			Assert.Equal(time < 12.5f, floaters.floaters.activeSelf);
			Assert.Equal(time >= 191f, move.isMoving && rend.enabled && clip.isPlaying());
		}
		// Both components disable themselves once their cues have fired.
		Assert.False(floaters.enabled || head.enabled);
	}

	[Fact]
	public void GafWatchersHideClipsAtTheirFrame()
	{
		StartBehindExpiryCheck();
		var robot = New<RobotArmSkeletonHandler>();
		var (arm, idle, swing) = (robot.clip = New<GAFBakedMovieClip>("Arm"), robot.idle = New<GAFBakedMovieClip>("Idle"), New<GAFBakedMovieClip>("Swing"));
		idle.GetComponent<MeshRenderer>().enabled = false;
		swing.transform.parent = New<SkeletonSwingController>().transform;
		Host.Frame();
		// The arm starts at frame 64 and the swing one frame before its end, so a few frames bring
		// each to the point where it hides. The arm also stops and hands over to the idle clip,
		// which plays and shows.
		arm.gotoAndPlay(64);
		swing.gotoAndPlay(swing.getFramesCount() - 1);
		Frames(6);
		Assert.False(arm.isPlaying() || arm.GetComponent<MeshRenderer>().enabled || swing.GetComponent<MeshRenderer>().enabled);
		Assert.True(idle.isPlaying() && idle.GetComponent<MeshRenderer>().enabled);
	}
}
