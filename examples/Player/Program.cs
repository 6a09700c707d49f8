// The start: plays the engine's part. It registers the first scene (its GameManager) and the
// Expiration scene, loads the first one and runs frames of 1/60 s until Application.Quit.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

Host.RegisterScene("IntroSequence", () => new GameObject("GameManager").AddComponent<GameManager>());
Host.RegisterScene("Expiration", () =>
{
	var expiration = new GameObject("ExpirationController");
	expiration.AddComponent<ExpirationController>().myAnimator = expiration.AddComponent<Animator>();
});
SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine($"{Time.time:0.00} s: scene '{scene.name}' loaded");

SceneManager.LoadScene("IntroSequence");
bool fadeOut = false;
while (!Host.quit)
{
	Host.Frame();
	var controller = UnityEngine.Object.FindObjectOfType<ExpirationController>();
	if (!fadeOut && controller && controller.myAnimator.GetBool("fade_out"))
	{
		fadeOut = true;
		Console.WriteLine($"{Time.time:0.00} s: Expiration animator trigger 'fade_out' set");
	}
}
Console.WriteLine($"{Host.quitTime:0.00} s: Application.Quit");
string playInfo = Path.Combine(Application.persistentDataPath, "playInfo.dat");
Console.WriteLine($"last play date saved in {playInfo}: {DateTime.FromBinary(long.Parse(File.ReadAllText(playInfo)))}");
