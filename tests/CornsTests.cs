/*
 * Tests what the game's corns buy and how store results reach the player. It covers the hint and
 * hammer tools, store and purchase-window buttons, purchase results and the pending-purchase
 * guard. It also covers the review dialog, the ad switch and the banner height check. Results are
 * read through UserManager's corn count, the message box label and text captured from Console.Out.
 * Restart keeps saved prefs, so it can show what survives a relaunch.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CornsTests {

	/// <summary>
	/// Matched verbatim against the message box label.
	/// </summary>
	const string FAILED = "购买失败！";
	const string PENDING = "正在处理上一次购买请求，请稍候！";
	const string BOX = "UI2DRoot/MessageWindow/MessageBox(Clone)/";
	const string PURCHASE_WINDOW = "UI2DRoot/MessageWindow/GoldCornsWindow(Clone)";
	/// <summary>
	/// Parallel to Products: button i must send product i. The first seven are corn packs, which
	/// are also the buttons the purchase window has.
	/// </summary>
	static readonly string[] Buttons = { "Purchase2000Corns", "Purchase5000Corns", "Purchase12000Corns", "Purchase21000Corns",
		"Purchase32000Corns", "Purchase45000Corns", "Purchase99999Corns", "Purchase2Minutes", "Purchase5Minutes" };
	static readonly string[] Products = { "2000C", "5000C", "12000C", "21000C", "32000C", "45000C", "99999C", "2MIN", "5MIN" };

	static int Corns {
		get { return UserManager.GetInstance().Corns; }
	}

	/// <summary>
	/// Gives null when no message box is open, so a test can assert that no dialog appeared.
	/// </summary>
	static string Message() {
		GameObject label = TypedInput.Find(BOX + "Message-Label");
		return label == null ? null : (label.GetComponent(typeof(UILabel)) as UILabel).text;
	}

	// Runs the lines and returns what they printed.
	static string Printed(params string[] lines) {
		return Printed(() => TestGame.Run(lines));
	}

	/// <summary>
	/// Swaps Console.Out for a StringWriter. The finally block puts the old writer back even if the
	/// action throws, so later output does not go to the discarded writer.
	/// </summary>
	static string Printed(Action action) {
		TextWriter console = Console.Out;
		StringWriter text = new StringWriter();
		Console.SetOut(text);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return text.ToString();
	}

	// A restart of the program with the saved data kept, then the main screen.
	static void Restart() {
		PlayerPrefs.Reload();
		ExampleScenes.Start();
		Host.LoadScene(1);
		Host.RunSeconds(2.5f);
	}

	[Fact]
	public void HintTakes50CornsAndMarksAMoveThatClears() {
		// The stage starts with 60 corns; one hint leaves 10, so it costs 50.
		TestGame.StartStage(3, 60);
		TestGame.Run("click UI2DRoot/GameView/HintButton");
		Assert.Equal(10, Corns);
		// The marker sits on the cube, its arrow (0, 90, 180, 270 degrees) pointing up, left, down or right.
		Vector3 at = GameHint.GetInstance().transform.localPosition;
		// Board cells are 80 units apart, so the marker's x gives the column and its y the row.
		// For example, (240, 160) gives row 2, column 3.
		int row = (int)(at.y / 80), col = (int)(at.x / 80);
		// The z angle is rounded to quarter turns and taken mod 4 to index "up left down right".
		// For example, 270 gives 3, which is right.
		int turn = (int)Math.Round(GameHint.GetInstance().transform.localRotation.eulerAngles.z / 90) % 4;
		TestGame.Run("swipe " + row + " " + col + " " + "up left down right".Split(' ')[turn], "wait 1");
		// The cube's new cell is in the line it makes.
		int[] rows = { 1, 0, -1, 0 }, cols = { 0, -1, 0, 1 };
		StageManager s = StageManager.GetInstance();
		Assert.True(s.BackgroundBlockGold(row + rows[turn], col + cols[turn]) || s.BackgroundBlockGold_H(row + rows[turn], col + cols[turn]));
	}

	[Fact]
	public void HammerMarksThenSmashesCubesChainsIceAndWallsButNotHoles() {
		// Stage 51: hole at 0,2, hard rock at 1,3, ice 4 at 6,0, triple chain at 7,2.
		TestGame.StartStage(51, 1200);
		StageManager s = StageManager.GetInstance();
		UISprite button = TypedInput.Find("UI2DRoot/GameView/ChuiButton/Background").GetComponent(typeof(UISprite)) as UISprite;
		// This closes the box open at the stage start with NO, then enters hammer mode and taps
		// the hole twice. The hole stays a wall, no corns are spent and the button stays dimmed to
		// red 0.5, so the mode is still on.
		TestGame.Run("click " + BOX + "NOButton", "click UI2DRoot/GameView/ChuiButton", "tap 0 2", "tap 0 2");
		Assert.Equal(0.5f, button.color.r);
		Assert.True(s.BackgroundBlockWall(0, 2));
		Assert.Equal(1200, Corns);
		// A single tap only moves the marker onto the cube; x and y are compared as text.
		TestGame.Run("tap 3 3");
		Vector3 cube = GameEngine.GetInstance().GetCubePosition(3, 3), marker = ChuiScript.GetInstance().transform.localPosition;
		Assert.Equal(cube.x + "," + cube.y, marker.x + "," + marker.y);
		// Each use is a button click and two taps on the same cell. Four smashes take all 1200
		// corns, which is 300 each. Afterwards the cube cell is gold, the triple chain is DChain,
		// ice 4 is Ice3 and the hard rock is Wall1, and the button is back at full red.
		TestGame.Run("tap 3 3", "wait 0.5", "click UI2DRoot/GameView/ChuiButton", "tap 7 2", "tap 7 2",
			"click UI2DRoot/GameView/ChuiButton", "tap 6 0", "tap 6 0", "click UI2DRoot/GameView/ChuiButton", "tap 1 3", "tap 1 3");
		Assert.True(s.BackgroundBlockGold(3, 3));
		Assert.True(s.BackgroundBlockDChain(7, 2));
		Assert.True(s.BackgroundBlockIce3(6, 0));
		Assert.True(s.BackgroundBlockWall1(1, 3));
		Assert.Equal(0, Corns);
		Assert.Equal(1f, button.color.r);
	}

	[Fact]
	public void EveryStoreAndPurchaseWindowButtonSendsItsProductAndAFailedAnswerShows() {
		// With no paid answer set, every store button prints its product and shows the failure
		// message, and NO closes the box. The seven corn packs are also tried from the purchase
		// window.
		TestGame.BootMain();
		TestGame.Run("click UI2DRoot/MainView/StoreButton", "wait 2");
		for (int i = 0; i < Buttons.Length; i++) {
			Assert.Contains("[store] purchase " + Products[i], Printed("click UI2DRoot/StoreView/" + Buttons[i], "wait 0.1"));
			Assert.Equal(FAILED, Message());
			TestGame.Run("click " + BOX + "NOButton");
			if (i < 7) {
				MessageWindow.GetInstance().PurchaseGoldCorns();
				Assert.Contains("[store] purchase " + Products[i], Printed("click " + PURCHASE_WINDOW + "/" + Buttons[i], "wait 0.1"));
				Assert.Equal(FAILED, Message());
			}
		}
		// Once answers are paid, the 5000 pack credits 4400 corns, as in the purchase-result
		// table.
		AndroidStore.answerPaid = true;
		TestGame.Run("click UI2DRoot/StoreView/Purchase5000Corns", "wait 0.1");
		Assert.Equal(4400, Corns);
	}

	[Fact]
	public void ReviewDialogGives5000CornsOnceAccepted() {
		// Stage 6 opens the rating request at once. Accepting it prints the rating line and
		// credits 5000 corns. After a restart, starting a stage from the map shows no box, so the
		// request is not repeated.
		TestGame.StartStage(6);
		Assert.Contains("5星评价", Message());
		Assert.Contains("[store] rating page would open", Printed("click " + BOX + "OKButton", "wait 0.1"));
		Assert.Equal(5000, Corns);
		Restart();
		TestGame.Run("click UI2DRoot/MainView/ContinueButton", "wait 2.2", "click UI2DRoot/MapView/MapStartButton", "wait 4");
		Assert.Null(Message());
	}

	[Fact]
	public void AdsStayOffUntilEnabledSurviveARestartAndAPurchaseTurnsThemOff() {
		// Ads start disabled. EnableAd must outlive a restart, and a paid corn purchase must
		// disable them again.
		TestGame.BootMain();
		Assert.True(AdBannerManager.IsAdDisabled());
		AdBannerManager.GetInstance().EnableAd();
		Restart();
		Assert.False(AdBannerManager.IsAdDisabled());
		Assert.Contains("start cache all ADS", Printed(AdBannerManager.GetInstance().ShowInterstitialAD));
		AndroidStore.answerPaid = true;
		TestGame.Run("click UI2DRoot/MainView/StoreButton", "wait 2", "click UI2DRoot/StoreView/Purchase2000Corns", "wait 0.1");
		Assert.True(AdBannerManager.IsAdDisabled());
	}

	[Theory]
	[InlineData("2000C", 2000, "购买成功，祝游戏愉快！", true, 300)]
	[InlineData("5000C", 4400, "购买成功，祝游戏愉快！", true, 300)]
	[InlineData("12000C", 7200, "购买成功，祝游戏愉快！", true, 300)]
	[InlineData("21000C", 10400, "购买成功，祝游戏愉快！", true, 300)]
	[InlineData("32000C", 15000, "购买成功，祝游戏愉快！", true, 300)]
	[InlineData("45000C", 36666, "购买成功，祝游戏愉快！", true, 300)]
	[InlineData("99999C", 66666, "购买成功，祝游戏愉快！", true, 300)]
	[InlineData("IADRemove", 0, "购买成功，祝游戏愉快！", true, 300)]
	[InlineData("2MIN", 0, "购买成功，祝游戏愉快！", true, 420)]
	[InlineData("5MIN", 0, "购买成功，祝游戏愉快！", true, 600)]
	[InlineData("FULL", 99999, "购买成功，祝游戏愉快！", true, 600)]
	[InlineData("FAIL", 0, FAILED, false, 300)]
	[InlineData("RESTORE-F", 0, "恢复失败！", false, 300)]
	[InlineData("RESTORE-I", 0, "恢复成功，祝游戏愉快！", true, 300)]
	[InlineData("RESTORE-2M", 0, "恢复成功，祝游戏愉快！", false, 420)]
	[InlineData("RESTORE-MM", 0, "恢复成功，祝游戏愉快！", false, 600)]
	public void PurchaseResultCreditsWarnsAndClearsThePendingPurchase(string result, int corns, string message, bool adsOff, int timeLimit) {
		// Ads are enabled first, so an adsOff of true shows that the result itself turned them
		// off. The result string goes to the GameEngine object through SendMessage. The Purchasing
		// flag must be cleared for every row, failures included. The time limit of the next game
		// is 300 by default, 420 after 2MIN and 600 after 5MIN or FULL. RESTORE-2M and RESTORE-MM
		// raise the time but leave ads on, unlike RESTORE-I.
		TestGame.BootMain();
		AdBannerManager.GetInstance().EnableAd();
		IAPConnection.GetInstance().Purchasing = true;
		GameObject.Find("GameEngine").SendMessage("PurchaseCorns", result);
		TestGame.Run("wait 0.1");
		Assert.Equal(corns, Corns);
		Assert.Equal(message, Message());
		Assert.Equal(adsOff, AdBannerManager.IsAdDisabled());
		Assert.False(IAPConnection.GetInstance().Purchasing);
		GameEngine.GetInstance().GameStart();
		Assert.Equal(timeLimit, GameEngine.GetInstance().timeLimit);
	}

	[Fact]
	public void APendingPurchaseOnlyWarns() {
		// While a purchase is pending, each of these buttons must send nothing to the store and
		// only show the pending message. The finally block clears the flag even if an assertion
		// fails.
		TestGame.BootMain();
		TestGame.Run("click UI2DRoot/MainView/StoreButton", "wait 2");
		IAPConnection.GetInstance().Purchasing = true;
		try {
			foreach (string button in new string[] { "Purchase2000Corns", "Purchase5Minutes", "PurchaseFullPackage", "PurchaseRestoreButton" }) {
				Assert.DoesNotContain("[store]", Printed("click UI2DRoot/StoreView/" + button, "wait 0.1"));
				Assert.Equal(PENDING, Message());
			}
		} finally {
			IAPConnection.GetInstance().Purchasing = false;
		}
	}

	[Theory]
	[InlineData("HintButton", 49)]
	[InlineData("ChuiButton", 299)]
	public void HintAndHammerBelowTheirPriceOpenThePurchaseWindow(string button, int corns) {
		TestGame.StartStage(3, corns);
		TestGame.Run("click UI2DRoot/GameView/" + button);
		Assert.NotNull(TypedInput.Find(PURCHASE_WINDOW));
		Assert.Equal(corns, Corns);
		Assert.False(GameEngine.GetInstance().ChuiMode);
		Assert.Equal(2000, GameHint.GetInstance().transform.localPosition.y);
		TestGame.Run("click " + PURCHASE_WINDOW + "/CloseButton");
		Assert.Null(TypedInput.Find(PURCHASE_WINDOW));
	}

	[Theory]
	[InlineData(false, 1136, false)]
	[InlineData(true, 1130, true)]
	[InlineData(true, 1129, false)]
	public void AdsShowWhenEnabledAndTheSpareHeightHoldsABanner(bool enabled, int height, bool shown) {
		// A ready height of 1130 shows the banner and 1129 does not; at 1136 nothing shows unless
		// ads were enabled. Screen.height is static, so it is put back to its default in finally,
		// where a failing assertion still restores it.
		TestGame.Prefs();
		if (enabled) {
			new GameObject("Ads").AddComponent<AdBannerManager>().EnableAd();
		}
		Screen.height = height;
		try {
			Assert.Equal(shown, AdBannerManager.WillDisplayAD());
		} finally {
			Screen.height = 1136;
		}
	}
}
