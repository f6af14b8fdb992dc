/*
 * Runs the intro from ExampleScenes.Start. After one second logo dots exist and there is no
 * UI2DRoot; twelve more seconds, or one tap, remove the dots and bring up the main scene.
 */
using UnityEngine;
using Xunit;

public class IntroTests {

	[Fact]
	public void LogoDotsFlyInVanishAndTheMainSceneLoads() {
		TestGame.Prefs();
		ExampleScenes.Start();
		Host.RunSeconds(1);
		Assert.NotNull(GameObject.Find("LogoDot(Clone)"));
		Assert.Null(GameObject.Find("UI2DRoot"));
		Host.RunSeconds(12);
		Assert.Null(GameObject.Find("LogoDot(Clone)"));
		Assert.NotNull(GameObject.Find("UI2DRoot"));
	}

	[Fact]
	public void ATouchThatEndsSkipsTheRestOfTheIntro() {
		TestGame.Prefs();
		ExampleScenes.Start();
		TestGame.Run("wait 1", "tap");
		Assert.Null(GameObject.Find("LogoDot(Clone)"));
		Assert.NotNull(GameObject.Find("UI2DRoot"));
	}
}
