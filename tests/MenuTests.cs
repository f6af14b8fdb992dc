using UnityEngine;
using Xunit;

public class MenuTests {

	static bool Shown(string path) {
		return TypedInput.Find(path).activeInHierarchy;
	}

	[Fact]
	public void MainViewFadesInWithTheMainMenuMusic() {
		TestGame.BootMain();
		Assert.Contains("view: main (1), mask alpha 0.00, background bg1 alpha 1.00", TestGame.Show());
		Assert.True(Shown("UI2DRoot/MainView"));
		Assert.False(Shown("UI2DRoot/StoreView"));
		AudioSource bgm = GameObject.Find("SoundTool").GetComponent<AudioSource>();
		Assert.Equal("bgmClipmainmenu", bgm.clip.name);
		Assert.True(bgm.isPlaying);
	}

	[Theory]
	[InlineData("About", "click UI2DRoot/AboutView/AboutBackButton")]
	[InlineData("About", "key escape")]
	[InlineData("Store", "click UI2DRoot/StoreView/StoreBackButton")]
	[InlineData("Store", "key escape")]
	public void AboutAndStoreOpenAndGoBackToMain(string view, string back) {
		TestGame.BootMain();
		TestGame.Run("click UI2DRoot/MainView/" + view + "Button", "wait 2");
		Assert.Equal(view == "About" ? UIManager.VIEW_ABOUT : UIManager.VIEW_STORE, UIManager.GetInstance().CurrentView());
		Assert.True(Shown("UI2DRoot/" + view + "View"));
		TestGame.Run(back, "wait 2");
		Assert.Equal(UIManager.VIEW_MAIN, UIManager.GetInstance().CurrentView());
		Assert.True(Shown("UI2DRoot/MainView"));
		Assert.False(Shown("UI2DRoot/" + view + "View"));
		Assert.False(Host.QuitRequested);
	}

	[Fact]
	public void AboutScrollsItsTextFromTheStartEachTimeItOpens() {
		TestGame.BootMain();
		TestGame.Run("click UI2DRoot/MainView/AboutButton", "wait 4");
		Transform text = TypedInput.Find("UI2DRoot/AboutView/TextPanel").transform;
		float scrolled = text.localPosition.y;
		Assert.True(scrolled > 50);
		TestGame.Run("key escape", "wait 2", "click UI2DRoot/MainView/AboutButton", "wait 2");
		Assert.True(text.localPosition.y < scrolled - 30);
	}

	[Fact]
	public void EscapeClosesAnOpenWindowFirstThenEndsTheProgramOnMain() {
		TestGame.BootMain();
		TestGame.Run("click UI2DRoot/MainView/NewGameButton", "key escape");
		Assert.False(MessageWindow.GetInstance().IsMessageWindowOn());
		Assert.False(Host.QuitRequested);
		TestGame.Run("key escape");
		Assert.True(Host.QuitRequested);
	}

	[Theory]
	[InlineData("OKButton", 1, UIManager.VIEW_MAP)]
	[InlineData("NOButton", 12, UIManager.VIEW_MAIN)]
	public void NewGameAsksFirstAndOnOKStartsOverFromStageOne(string button, int stage, int view) {
		TestGame.BootMain(12);
		TestGame.Run("click UI2DRoot/MainView/NewGameButton");
		Assert.Equal(MessageWindow.MESSAGE_WINDOW_NEW_GAME_CONFIRM, MessageWindow.GetInstance().Type);
		TestGame.Run("click UI2DRoot/MessageWindow/MessageBox(Clone)/" + button, "wait 2");
		Assert.False(MessageWindow.GetInstance().IsMessageWindowOn());
		PlayerPrefs.Reload();
		Assert.Equal(stage, UserManager.GetInstance().Stage);
		Assert.Equal(view, UIManager.GetInstance().CurrentView());
		if (view == UIManager.VIEW_MAP) {
			Assert.Contains("map: page 1, stage dots shown 1, flags 0, marker on Map1/City1/d1", TestGame.Show());
		}
	}
}
