using UnityEngine;
using Xunit;

public class MapTests {

	[Theory]
	[InlineData(12, "map: page 1, stage dots shown 12, flags 1, marker on Map1/City2/d4")]
	[InlineData(70, "map: page 2, stage dots shown 70, flags 8, marker on Map2/City1/d6")]
	public void ContinueOpensTheMapAtTheSavedStage(int stage, string map) {
		TestGame.BootMain(stage);
		TestGame.Run("click UI2DRoot/MainView/ContinueButton", "wait 2");
		Assert.Equal(UIManager.VIEW_MAP, UIManager.GetInstance().CurrentView());
		Assert.Contains(map, TestGame.Show());
	}

	[Fact]
	public void NextAndPrevTurnThePage() {
		TestGame.BootMain(12);
		TestGame.Run("click UI2DRoot/MainView/ContinueButton", "wait 2", "click UI2DRoot/MapView/MapNextButton");
		Assert.Contains("map: page 2,", TestGame.Show());
		Assert.False(TypedInput.Find("UI2DRoot/MapView/MapNextButton").activeInHierarchy);
		TestGame.Run("click UI2DRoot/MapView/MapPrevButton");
		Assert.Contains("map: page 1,", TestGame.Show());
		Assert.False(TypedInput.Find("UI2DRoot/MapView/MapPrevButton").activeInHierarchy);
	}

	[Fact]
	public void StartOpensTheGameAtTheSavedStage() {
		TestGame.BootMain(12);
		TestGame.Run("click UI2DRoot/MainView/ContinueButton", "wait 2", "click UI2DRoot/MapView/MapStartButton", "wait 1.5");
		string screen = TestGame.Show();
		Assert.Contains("view: game (2)", screen);
		Assert.Contains("UI2DRoot/GameView/NextStage-Panel/NextStage-Label = Stage 12", screen);
		Assert.Equal(12, StageManager.GetInstance().CurrentStage);
	}
}
