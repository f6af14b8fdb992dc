using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class WindowTests {

	const string OK = "click UI2DRoot/MessageWindow/MessageBox(Clone)/OKButton";

	static GameCube Cube(int n) {
		Transform panel = TypedInput.Find("GameEngine/Anchor/GamePanel").transform;
		for (int i = 0; i < panel.childCount; i++) {
			GameCube cube = panel.GetChild(i).GetComponent(typeof(GameCube)) as GameCube;
			if (cube != null && n-- == 0) {
				return cube;
			}
		}
		return null;
	}

	static T Part<T>(string path) where T : Component {
		return TypedInput.Find(path).GetComponent(typeof(T)) as T;
	}

	static float Turn(GameCube cube) {
		return cube.transform.FindChild("Background").localEulerAngles.y;
	}

	[Fact]
	public void EffectsEndThemselvesAndTheGameWidgetsRespond() {
		TestGame.StartStage(2);
		TestGame.Run("click UI2DRoot/MessageWindow/MessageBox(Clone)/NOButton", "swipe 7 2 right", "wait 0.3");
		Assert.NotNull(GameObject.Find("DestroyEffectRed(Clone)"));
		GameObject spin = Object.Instantiate(Cube(0).DestroyEffectBlue) as GameObject;
		GameObject fly = Object.Instantiate(Cube(0).DestroyEffectGreen) as GameObject;
		Host.Step(10);
		Assert.True(spin.transform.localEulerAngles.y > 0);
		Assert.True(fly.transform.localPosition.sqrMagnitude > 0);
		TestGame.Run("wait 3");
		Assert.Null(GameObject.Find("DestroyEffectRed(Clone)"));
		Assert.Null(GameObject.Find("DestroyEffectBlue(Clone)"));
		Assert.Null(GameObject.Find("DestroyEffectGreen(Clone)"));

		GameObject hint = TypedInput.Find("UI2DRoot/GameView/HintButton");
		UISprite splash = hint.transform.FindChild("Background").GetComponent(typeof(UISprite)) as UISprite;
		UICamera.Press(hint);
		Assert.Equal("RGBA(0.5, 0.5, 1, 1)", splash.color.ToString());
		UICamera.Release(hint);
		Assert.Equal("RGBA(1, 1, 1, 1)", splash.color.ToString());

		WenHaoSniff sniff = Part<WenHaoSniff>("UI2DRoot/GameView/GameHelpButton/Sprite (WenHao)");
		Transform mark = sniff.transform;
		sniff.Sniff(true);
		Host.Step(12);
		Assert.Equal(5f, mark.localPosition.y);
		Host.Step(12);
		Assert.Equal(0f, mark.localPosition.y);
		sniff.Sniff(false);
		Host.Step(30);
		float stop = mark.localPosition.y;
		Host.Step(30);
		Assert.Equal(stop, mark.localPosition.y);

		Part<ComboSlider>("UI2DRoot/GameView/ComboSlider").UpdateAmt(0.4f);
		Assert.Equal(0.4f, Part<UIFilledSprite>("UI2DRoot/GameView/ComboSlider/FilledSprite (ButtonBackground)").fillAmount);

		GameCube free = Cube(0), chained = Cube(1);
		chained.EnableChain1();
		free.ReinitTypes();
		chained.ReinitTypes();
		Host.Step(9);
		Assert.True(Turn(free) > 0);
		Assert.Equal(0f, Turn(chained));
		Host.Step(40);
		Assert.Equal(0f, Turn(free));
		Assert.Equal("Cube" + free.GetCubeType(), (free.transform.FindChild("Background").GetComponent(typeof(UISprite)) as UISprite).spriteName);

		PauseWindow.GetInstance().Show();
		TestGame.Run("wait 0.1", "click PauseBox(Clone)/PauseRestartButton", "wait 4");
		Assert.Null(GameObject.Find("PauseBox(Clone)"));
		Assert.True(free == null);
		Assert.NotNull(Cube(59));
		PauseWindow.GetInstance().Show();
		TestGame.Run("wait 0.1", "click PauseBox(Clone)/PauseBackButton", "wait 0.1");
		Assert.Null(GameObject.Find("PauseBox(Clone)"));
		Assert.Null(Cube(0));
	}

	[Fact]
	public void OnlyOneMessageWindowIsOpenAtATime() {
		TestGame.BootMain();
		Transform windows = TypedInput.Find("UI2DRoot/MessageWindow").transform;
		MessageWindow.GetInstance().ShowWarning("w");
		MessageWindow.GetInstance().ShowMessage("t", "m", MessageWindow.MESSAGE_WINDOW_BUY_CORNS_CONFIRM);
		MessageWindow.GetInstance().PurchaseGoldCorns();
		Host.Step();
		Assert.Equal(1, windows.childCount);
		Assert.Equal("GoldCornsWindow(Clone)", windows.GetChild(0).name);
		TestGame.Run("click UI2DRoot/MessageWindow/GoldCornsWindow(Clone)/CloseButton");
		Assert.Equal(0, windows.childCount);
		Assert.False(MessageWindow.GetInstance().IsMessageWindowOn());
	}

	[Fact]
	public void TheWaitingWindowRemovesItselfAfterItsTimeout() {
		TestGame.BootMain();
		WaitingWindow waiting = WaitingWindow.GetInstance();
		waiting.DisplayWaitingWindow("a", WaitingWindow.WAITING_REQUEST_PRODUCT, 1);
		waiting.DisplayWaitingWindow("b", WaitingWindow.WAITING_BUY_PRODUCT, 1);
		Host.Step(30);
		Assert.True(waiting.IsWaitingBuy());
		Assert.Equal("b", Part<UILabel>("WaitingBox(Clone)/WaitingLabel").text);
		Thread.Sleep(1050);
		Host.Step();
		Assert.Null(GameObject.Find("WaitingBox(Clone)"));
		Assert.False(waiting.IsWaitingBuy());
	}

	[Fact]
	public void MessageOKActsOnTheTypeOfItsWindow() {
		TestGame.BootMain();
		MessageWindow window = MessageWindow.GetInstance();
		window.ShowMessage("", "", MessageWindow.MESSAGE_WINDOW_BUY_CORNS_CONFIRM);
		TestGame.Run("wait 0.1", OK, "wait 2.2");
		Assert.Equal(UIManager.VIEW_STORE, UIManager.GetInstance().CurrentView());

		window.ShowMessage("", "", MessageWindow.MESSAGE_WINDOW_PURCHASE_IN_GAME);
		TestGame.Run("wait 0.1", OK);
		Assert.NotNull(GameObject.Find("GoldCornsWindow(Clone)"));

		TextWriter console = System.Console.Out;
		StringWriter output = new StringWriter();
		window.ShowMessage("", "", MessageWindow.MESSAGE_WINDOW_SJQ2);
		System.Console.SetOut(output);
		TestGame.Run("wait 0.1", OK);
		System.Console.SetOut(console);
		Assert.Contains("[url] itms-apps://", output.ToString());

		window.ShowMessage("", "", MessageWindow.MESSAGE_WINDOW_QUIT_GAME);
		Assert.False(Host.QuitRequested);
		TestGame.Run("wait 0.1", OK);
		Assert.True(Host.QuitRequested);
	}
}
