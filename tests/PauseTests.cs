using System.Threading;
using UnityEngine;
using Xunit;

public class PauseTests {

	static bool PanelIn() {
		return TestGame.Show().Contains("Pause-Panel/Pause-Label");
	}

	static int SecondsLeft() {
		string[] t = (TypedInput.Find("UI2DRoot/GameView/GameClock/Time-Label").GetComponent(typeof(UILabel)) as UILabel).text.Split(" : ");
		return int.Parse(t[0]) * 60 + int.Parse(t[1]);
	}

	// Stage 1 opens with a tip window; the first Escape closes it.
	static void Play() {
		TestGame.StartStage(1);
		TestGame.Run("key escape");
	}

	[Theory]
	[InlineData("key escape")]
	[InlineData("click UI2DRoot/GameView/PauseButton")]
	[InlineData("pause")]
	public void EachRequestSlidesThePausePanelInAndResumeSlidesItOut(string request) {
		Play();
		TestGame.Run(request, "wait 1.5");
		Assert.True(PanelIn());
		Assert.True(GameEngine.GetInstance().IsGamePause());
		TestGame.Run("click UI2DRoot/GameView/Pause-Panel/ResumeButton", "wait 1.5");
		Assert.False(PanelIn());
		Assert.False(GameEngine.GetInstance().IsGamePause());
	}

	[Fact]
	public void RestartReplaysTheStageAndMenuReturnsToMainWithTheBoardCleared() {
		Play();
		TestGame.Run("swipe 4 4 down", "wait 2", "click UI2DRoot/GameView/PauseButton", "wait 1.5", "click UI2DRoot/GameView/Pause-Panel/RestartButton", "wait 6");
		string screen = TestGame.Show();
		Assert.Contains("Stage-Label = Stage 1", screen);
		Assert.Contains("Score-Label = 0", screen);
		Assert.DoesNotContain("Pause-Label", screen);
		Assert.DoesNotContain("/G", screen.Substring(screen.IndexOf("  r7")));
		Assert.True(GameEngine.GetInstance().GameTimePlaying());
		TestGame.Run("click UI2DRoot/GameView/PauseButton", "wait 1.5", "click UI2DRoot/GameView/Pause-Panel/MenuButton", "wait 2.5");
		screen = TestGame.Show();
		Assert.StartsWith("view: main", screen);
		Assert.Contains("board: none", screen);
		Assert.False(GameEngine.GetInstance().GameTimePlaying());
	}

	[Fact]
	public void NoPauseOutsidePlayOrWhileTheStageEnds() {
		// While the next-stage panel shows, before the board is built.
		TestGame.BootMain();
		TestGame.Run("click UI2DRoot/MainView/ContinueButton", "wait 2.2", "click UI2DRoot/MapView/MapStartButton", "wait 1.2", "pause", "wait 4");
		Assert.True(GameEngine.GetInstance().GameTimePlaying());
		Assert.False(PanelIn());
		Play();
		GameEngine.GetInstance().GameVictoryPending();
		TestGame.Run("key escape", "wait 1.5");
		Assert.False(PanelIn());
		Assert.False(GameEngine.GetInstance().IsGamePause());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheClockStandsStillWhilePausedAndASecondPauseKeepsItsStart(bool timeMode) {
		Play();
		GameEngine.GetInstance().timeMode = timeMode;
		TestGame.Run("click UI2DRoot/GameView/PauseButton", "wait 1.5");
		int left = SecondsLeft();
		Thread.Sleep(2100);
		TestGame.Run("pause", "click UI2DRoot/GameView/Pause-Panel/ResumeButton", "wait 1.5");
		Assert.False(GameEngine.GetInstance().IsGamePause());
		Assert.InRange(SecondsLeft(), left - 1, left);
	}
}
