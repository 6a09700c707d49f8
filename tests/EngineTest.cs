using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the stand-in engine afresh and builds its objects as a scene would.
public abstract class EngineTest
{
	protected EngineTest()
	{
		Host.Reset();
		GameManager.isPaused = false;
		GameManager.GamePause = null;
		GameManager.VolumeChanged = null;
		PauseMenu._isPausing = false;
	}

	protected static T New<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name).AddComponent<T>();
	protected static GameObject[] Objects(int n) => Enumerable.Range(0, n).Select(_ => new GameObject()).ToArray();

	// Components added to an inactive object wake once it is activated, after the test has set their
	// fields, as a scene loads them.
	protected static GameObject Inactive()
	{
		var go = new GameObject();
		go.SetActive(false);
		return go;
	}

	// The player's head as the main scene has it: a main camera that the Director takes on Awake.
	protected static Director NewDirector()
	{
		New<Camera>("Main Camera").tag = "MainCamera";
		return New<Director>();
	}

	// The first scene as the start registers it, and the Expiration scene with its animator.
	protected static void RegisterStartScenes()
	{
		Host.RegisterScene("IntroSequence", () => new GameObject("GameManager").AddComponent<GameManager>());
		Host.RegisterScene("Expiration", () =>
		{
			var expiration = new GameObject("ExpirationController");
			expiration.AddComponent<ExpirationController>().myAnimator = expiration.AddComponent<Animator>();
		});
	}

	// The app's start runs its expiry check, which stays in force: Expiration loads (empty here), and
	// the job under test is tried behind it, on objects built in the scene that is then active.
	protected static GameManager StartBehindExpiryCheck()
	{
		var gameManager = new GameObject("GameManager").AddComponent<GameManager>();
		Host.Frame();
		Host.Frame();
		Assert.Equal("Expiration", SceneManager.GetActiveScene().name);
		return gameManager;
	}
}
