using System.Reflection;
using UnityEngine;

/// <summary>
/// The two scenes of the game, built from the real components: the logo scene (0) and the main
/// scene (1) with the UI root, the board engine, the six views, the windows and the managers.
/// </summary>
public static class ExampleScenes {

	public static void Register() {
		Host.RegisterScene(0, BuildLogoScene);
		Host.RegisterScene(1, BuildMainScene);
	}

	public static void Start() {
		Host.Reset();
		Register();
		Host.LoadScene(0);
	}

	static void BuildLogoScene() {
		FireLogo logo = SceneKit.Root("FireLogo").AddComponent(typeof(FireLogo)) as FireLogo;
		logo.logoDotPrefab = ExamplePrefabs.LogoDot();
	}

	static void BuildMainScene() {
		// The UI root goes first: MyUIRoot must start before the background reads its camera size.
		GameObject root = SceneKit.Root("UI2DRoot", typeof(UIRoot), typeof(MyUIRoot), typeof(UIManager));
		SceneKit.Obj("Camera", root, typeof(Camera), typeof(UICamera));
		GameObject mask = SceneKit.Obj("CameraMask", root, typeof(Renderer));
		SceneKit.Get<UISlicedSprite>(SceneKit.Obj("Background", root, typeof(UISlicedSprite), typeof(BackgroundPanel))).spriteName = "bg1";

		BuildEngine();

		UIManager ui = SceneKit.Get<UIManager>(root);
		ui._cameraMask = mask;
		ui._mainView = MenuViews.MainMenu(root);
		ui._aboutView = MenuViews.About(root);
		ui._storeView = MenuViews.Store(root);
		ui._gameView = GameViewScene.Build(root);
		ui._mapView = MapViews.Map(root);
		ui._chapterView = MapViews.Chapter(root);
		// Views wait at the off-screen spots UIManager parks them at; the main view is on screen.
		SceneKit.At(ui._aboutView.gameObject, 1136, 0);
		SceneKit.At(ui._storeView.gameObject, -1136, 0);
		SceneKit.At(ui._gameView.gameObject, 0, 1136);
		SceneKit.At(ui._mapView.gameObject, -1136, -3000);
		SceneKit.At(ui._chapterView.gameObject, -2272, 0);

		MessageWindow messages = SceneKit.Obj("MessageWindow", root).AddComponent(typeof(MessageWindow)) as MessageWindow;
		messages.messageWindowPrefab = ExamplePrefabs.MessageBox();
		messages.goldCornsPurchaseWindowPrefab = ExamplePrefabs.GoldCornsWindow();

		BuildManagers();
	}

	static void BuildEngine() {
		GameObject go = SceneKit.Root("GameEngine");
		GameObject anchor = SceneKit.Obj("Anchor", go);
		GameObject board = SceneKit.Panel("GamePanel", anchor).gameObject;
		SceneKit.Panel("BackgroundPanel", anchor);
		UIPanel gameBg = SceneKit.Panel("Background1Panel", anchor);
		SceneKit.Sprite("Background1", gameBg.gameObject, "gameBg");
		// Markers wait off the board until the hammer or the hint places them.
		SceneKit.Sprite("Chui", board, "chui", typeof(ChuiScript)).transform.localPosition = new Vector3(0, 2000, -2);
		SceneKit.Sprite("Hint", board, "hint", typeof(GameHint)).transform.localPosition = new Vector3(0, 2000, -2);

		GameEngine engine = go.AddComponent(typeof(GameEngine)) as GameEngine;
		engine.row = 8;
		engine.colum = 8;
		engine.tileWidth = 80;
		engine.tileHeight = 80;
		engine._cubeTypeCount = 7;
		// A fresh move covers 16 units in its first frame and speeds up 1.2 times a step: a tile
		// in about 4 frames.
		engine._cubeMoveSpeed = 800;
		engine.timeMode = true;
		engine.timeLimit = 300;
		engine._background1Panel = gameBg;
		engine.cubePrefab = ExamplePrefabs.Cube();
		engine.cubeBackgroundPrefab = ExamplePrefabs.Tile();
		engine.cubeTestPrefab = ExamplePrefabs.TestCube();
		engine.cubeBuletFire = ExamplePrefabs.Bullet();
		engine.DestroyWallEffectPrefab = ExamplePrefabs.Effect("DestroyWallEffect", typeof(CFX_Demo_RandomDir));
		engine.DestroyIceEffectPrefab = ExamplePrefabs.Effect("DestroyIceEffect", typeof(CFX_ShurikenThreadFix));
	}

	static void BuildManagers() {
		MusicManager music = SceneKit.Root("MusicManager").AddComponent(typeof(MusicManager)) as MusicManager;
		foreach (FieldInfo f in typeof(MusicManager).GetFields()) {
			if (f.FieldType == typeof(AudioClip)) {
				f.SetValue(music, new AudioClip(f.Name));
			}
		}
		SceneKit.Root("AdBannerManager", typeof(AdBannerManager));
		SceneKit.Root("SkillManager", typeof(SkillManager));
		SceneKit.Root("GameWindow", typeof(GameWindow));
		PauseWindow pause = SceneKit.Root("PauseWindow").AddComponent(typeof(PauseWindow)) as PauseWindow;
		pause.pauseWindowPrefab = ExamplePrefabs.PauseBox();
		WaitingWindow waiting = SceneKit.Root("WaitingWindow").AddComponent(typeof(WaitingWindow)) as WaitingWindow;
		waiting.waitingWindowPrefab = ExamplePrefabs.WaitingBox();
		FloatingTextManager texts = SceneKit.Root("FloatingTextManager").AddComponent(typeof(FloatingTextManager)) as FloatingTextManager;
		texts._numberFont = SceneKit.Font("_numberFont");
		texts._messageFont = SceneKit.Font("_messageFont");
		texts.floatingTextPrefab = ExamplePrefabs.FloatingText();
	}
}
