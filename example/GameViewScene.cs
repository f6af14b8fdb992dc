/*
 * Builds the game view panel under the given root: HUD labels with their scripts, the clock and
 * combo slider, the play buttons, and five sub-panels for pause, game over, new high score, time
 * up, next stage and stage completion. The GameView component goes on the view object last, after
 * every child exists, and gets three of the panels through its fields. The pause, resume, restart
 * and menu buttons send their messages through UIButtonMessage to that same view object. The
 * returned panel is the one ExampleScenes stores as UIManager's game view and positions.
 */
using UnityEngine;

/// <summary>
/// The game view: GameView with its sliding and growing panels, the HUD labels, the clock, the
/// combo slider and the hint, hammer, help and pause buttons.
/// </summary>
public static class GameViewScene {

	public static UIPanel Build(GameObject root) {
		UIPanel view = SceneKit.Panel("GameView", root);
		GameObject go = view.gameObject;

		// Label sets the text before adding the script, so each script starts with "0" or an empty
		// string.
		SceneKit.Label("Score-Label", go, "0", typeof(GameViewScoreLabel));
		SceneKit.Label("Stage-Label", go, "", typeof(GameViewStageLabel));
		SceneKit.Label("Target-Label", go, "", typeof(GameViewTargetLabel));
		SceneKit.Label("NextTarget-Label", go, "", typeof(GameViewNextTargetLabel));
		SceneKit.Label("Combo-Label", go, "", typeof(GameViewComboLabel));
		SceneKit.Label("SkillCombo-Label", go, "", typeof(ComboLabel));
		SceneKit.Label("Corns-Label", go, "0", typeof(CornsLabel));
		SceneKit.Label("HighScore-Label", go, "", typeof(HighScoreLabel));
		SceneKit.Label("HighScoreValue-Label", go, "0", typeof(HighScoreValueLabel));
		SceneKit.Label("GameMessage", go, "", typeof(GameMessage));

		GameObject clock = SceneKit.Obj("GameClock", go);
		SceneKit.Obj("FilledSprite (ClockMask)", clock, typeof(UIFilledSprite));
		SceneKit.Label("Time-Label", clock, "0");
		// GameClock is added after its mask sprite and time label exist.
		clock.AddComponent(typeof(GameClock));

		GameObject slider = SceneKit.Obj("ComboSlider", go);
		SceneKit.Obj("FilledSprite (ButtonBackground)", slider, typeof(UIFilledSprite));
		slider.AddComponent(typeof(ComboSlider));

		SceneKit.Button("HintButton", go, typeof(HintButton), typeof(UIButtonSplash));
		// The hammer button is built by hand: its "Background" child is a UISlicedSprite with no
		// sprite name set, unlike SceneKit.Button's named UISprite.
		GameObject chui = SceneKit.Obj("ChuiButton", go, typeof(UIImageButton));
		SceneKit.Obj("Background", chui, typeof(UISlicedSprite));
		chui.AddComponent(typeof(ChuiButton));
		GameObject help = SceneKit.Button("GameHelpButton", go, typeof(GameHelpButton));
		// The help button gets a second sprite child next to its Background.
		SceneKit.Sprite("Sprite (WenHao)", help, "wenhao", typeof(WenHaoSniff));
		// Target is the view object itself, which gets GameView at the end.
		SceneKit.MessageButton("PauseButton", go, go, "GamePause");

		// Slid in from the left when paused.
		GameObject pause = SceneKit.At(SceneKit.Panel("Pause-Panel", go).gameObject, -768, 0);
		SceneKit.Label("Pause-Label", pause, "Paused");
		SceneKit.MessageButton("ResumeButton", pause, go, "GameResume");
		SceneKit.MessageButton("RestartButton", pause, go, "RestartLevel");
		// This button carries both UIButtonMessage and PauseBackButton.
		SceneKit.MessageButton("MenuButton", pause, go, "BackMainMenuEx", typeof(PauseBackButton));

		// The game-over panel stays at the view's origin, unlike the three panels placed at x
		// -768.
		UIPanel gameOver = SceneKit.Panel("GameOver-Panel", go);
		SceneKit.Label("GameOver-Label", gameOver.gameObject, "Game Over");
		SceneKit.Button("GameOverBackButton", gameOver.gameObject, typeof(GameOverBackButton));
		SceneKit.Button("GameOverReplayButton", gameOver.gameObject, typeof(GameOverReplayButton));

		GameObject newScore = SceneKit.At(SceneKit.Panel("NewScore-Panel", go).gameObject, -768, 0);
		SceneKit.Label("NewScore-Label", newScore, "New High Score");
		SceneKit.Obj("Input", newScore, typeof(UIInput));
		SceneKit.Button("OKButton", newScore, typeof(NewHighScoreOKButton));

		SceneKit.Label("Timeup-Label", SceneKit.At(SceneKit.Panel("Timeup-Panel", go).gameObject, -768, 0), "Time Up");

		// The NextStage panel itself carries the NextStageClick script, not a child button.
		UIPanel next = SceneKit.Panel("NextStage-Panel", go, typeof(NextStageClick));
		SceneKit.Label("NextStage-Label", next.gameObject, "", typeof(GameViewNextStageLabel));
		SceneKit.Label("LevelComplete-Label", next.gameObject, "Level Complete");

		UIPanel complete = SceneKit.Panel("CompleteLevel-Panel", go, typeof(StageCompletePanel));
		SceneKit.Label("CompleteLevel-Label", complete.gameObject, "Stage Complete");

		// Only three panels are handed to GameView; the rest are reached through the hierarchy.
		GameView gameView = go.AddComponent(typeof(GameView)) as GameView;
		gameView._gameoverPanel = gameOver;
		gameView._nextStagePanel = next;
		gameView._completeLevelPanel = complete;
		return view;
	}
}
