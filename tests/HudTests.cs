/*
 * Checks what the game view's labels show, reading each UILabel by its path under GameView. The
 * first test plays one move and checks the score, stage, target, combo, corns and clock labels. It
 * then checks the high-score labels, the floating score text and the tip message. The other tests
 * check the new-score panel's OK button and the clock's display and warning beep.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HudTests {

	const string VIEW = "UI2DRoot/GameView/";

	static string Text(string path) {
		return (TypedInput.Find(VIEW + path).GetComponent(typeof(UILabel)) as UILabel).text;
	}

	[Fact]
	public void LabelsFollowTheirValuesScoresFloatUpAndTipsShow() {
		TestGame.StartStage(1, 120);
		// Escape is pressed before the swipe, and the swipe scores 3.
		TestGame.Run("key escape", "swipe 4 4 down", "wait 0.8");
		Assert.Equal("3", Text("Score-Label"));
		Assert.Equal("Stage 1", Text("Stage-Label"));
		Assert.Equal("Target 0", Text("Target-Label"));
		Assert.Equal("Combo 0", Text("Combo-Label"));
		Assert.Equal("120", Text("Corns-Label"));
		Assert.Matches(new Regex("^[0-9] : [0-5][0-9]$"), Text("GameClock/Time-Label"));
		UserManager.GetInstance().SetNewHighScore(42);
		UserManager.GetInstance().SetUserName("Ann");
		// The floating text must show +1, rise and fade within 2 s, and be gone after 20 more.
		Transform text = TypedInput.Find(VIEW + "FloatingText(Clone)").transform;
		UILabel label = text.FindChild("textLabel").GetComponent(typeof(UILabel)) as UILabel;
		float y = text.localPosition.y;
		Assert.Contains("FloatingText(Clone)/textLabel = +1", TestGame.Show());
		TestGame.Run("wait 2");
		Assert.Equal("42", Text("HighScoreValue-Label"));
		Assert.Equal("Ann", Text("HighScore-Label"));
		Assert.True(text.localPosition.y > y && label.alpha < 1);
		TestGame.Run("wait 20");
		Assert.Null(TypedInput.Find(VIEW + "FloatingText(Clone)"));
		string tip = Text("GameMessage");
		// The tip must be one of language strings 60 to 88, since Range(60, 29) covers 29 entries,
		// trimmed.
		Assert.Contains(tip, Enumerable.Range(60, 29).Select(i => LangManager.GetInstance().GetString(i).Trim()));
	}

	[Fact]
	public void TheNewScoreOKButtonSavesTheTypedNameOrHighScoreAndSlidesThePanels() {
		TestGame.StartStage(1);
		Transform panel = TypedInput.Find(VIEW + "NewScore-Panel").transform;
		// The panel is put back in view before each pass. An empty name shows "HIGH SCORE", a
		// typed one shows as typed, the panel slides to x −768 and the game-over panel comes to
		// (0, 0, −2).
		foreach (string typed in new string[] { "Bob", "" }) {
			panel.localPosition = new Vector3(0, 0, -2);
			TestGame.Run("type " + VIEW + "NewScore-Panel/Input " + typed, "click " + VIEW + "NewScore-Panel/OKButton", "wait 2.5");
			Assert.Equal(typed == "" ? "HIGH SCORE" : typed, Text("HighScore-Label"));
			Assert.Equal(-768f, panel.localPosition.x);
			Assert.Equal(new Vector3(0, 0, -2), TypedInput.Find(VIEW + "GameOver-Panel").transform.localPosition);
		}
	}

	[Theory]
	[InlineData(0, 300, "5 : 00", false)]
	[InlineData(45500, 60, "0 : 15", false)]
	[InlineData(28000, 60, "0 : 32", false)]
	[InlineData(30000, 60, "0 : 30", true)]
	[InlineData(60000, 60, "0 : 00", false)]
	public void TheClockShowsMinutesAndSecondsAndBeepsOnEvenSecondsOfTheLastThirty(double elapsed, int total, string shown, bool beep) {
		// Elapsed is in milliseconds. For example, 28000 of 60 s leaves 32, and 45500 leaves 14.5,
		// shown as 15. Only 30 beeps: 32 is above thirty, 15 is odd and 0 is the end. The warning
		// is read from SoundTool's third AudioSource.
		TestGame.BootMain();
		SoundTool.StopSE();
		GameClock.GetInstance().UpdateTime(elapsed, total);
		Assert.Equal(shown, Text("GameClock/Time-Label"));
		AudioSource se2 = GameObject.Find("SoundTool").GetComponents<AudioSource>()[2];
		Assert.Equal(beep, se2.isPlaying && se2.clip.name == "seWarning");
	}
}
