using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AppFlowTests : EngineTest
{
	/// <summary>
	/// The file holds one DateTime written with ToBinary as decimal text; the first test parses it
	/// back that way and the second writes it that way.
	/// </summary>
	static string PlayInfo => Path.Combine(Application.persistentDataPath, "playInfo.dat");

	[Fact]
	public void ExpiredAppSavesThePlayDateShowsExpirationThenFadesOutAndQuits()
	{
		RegisterStartScenes();
		SceneManager.LoadScene("IntroSequence");
		Host.Run(11.9f);
		Assert.Equal("Expiration", SceneManager.GetActiveScene().name);
		Assert.Equal(1, SceneManager.sceneCount);
		var animator = UnityEngine.Object.FindObjectOfType<ExpirationController>().myAnimator;
		Assert.False(animator.GetBool("fade_out"));

		Host.Run(10f);
		Assert.True(animator.GetBool("fade_out"));
		Assert.True(Host.quit);
		Assert.InRange(Host.quitTime, 14f, 14.1f);
		var saved = DateTime.FromBinary(long.Parse(File.ReadAllText(PlayInfo)));
		Assert.InRange(DateTime.Now - saved, TimeSpan.Zero, TimeSpan.FromMinutes(1));
	}

	[Fact]
	public void SavedPlayDateLaterThanNowAlsoLeadsToExpiration()
	{
		// A saved date 30 days ahead of now is treated like an expired one, and one second of
		// running is enough to reach that scene.
		File.WriteAllText(PlayInfo, DateTime.Now.AddDays(30).ToBinary().ToString());
		RegisterStartScenes();
		SceneManager.LoadScene("IntroSequence");
		Host.Run(1f);
		Assert.Equal("Expiration", SceneManager.GetActiveScene().name);
	}

	[Theory]
	[InlineData(ViewMode.Handheld)]
	[InlineData(ViewMode.Cardboard)]
	public void StartGameFromTitleEntersContentForTheViewMode(ViewMode mode)
	{
		// In handheld mode the cardboard button starts hidden and StartGame must show it; in
		// cardboard mode it starts shown and must be hidden, so each case checks a change rather
		// than a value left alone.
		var gameManager = StartBehindExpiryCheck();
		var eventSystem = new GameObject("EventSystem", typeof(EventSystem), typeof(GazeInputModule));
		var toggle = new GameObject("ToggleCardboard").AddComponent<ToggleCardboard>();
		toggle.cardboardButton = new GameObject("CardboardButton").AddComponent<Button>();
		toggle.cardboardButton.gameObject.SetActive(mode == ViewMode.Cardboard);
		gameManager.gvrReticle = new GameObject("GvrReticle").AddComponent<GvrReticle>();
		gameManager.gameState = GameManager.GameState.Title;
		gameManager.SetViewMode(mode);

		gameManager.StartGame();
		Host.Frame();

		bool handheld = mode == ViewMode.Handheld;
		Assert.Equal(GameManager.GameState.Content, gameManager.gameState);
		Assert.Equal(handheld, toggle.cardboardButton.gameObject.activeSelf);
		Assert.Equal(handheld, gameManager.canTapToPause);
		Assert.Equal(!handheld, eventSystem.GetComponent<GazeInputModule>().enabled);
		Assert.False(gameManager.gvrReticle.gameObject.activeSelf);
	}
}
