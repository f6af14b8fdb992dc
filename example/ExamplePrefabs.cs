/*
 * Builds the main scene's prefab objects from SceneKit pieces: each method makes a root object,
 * adds child sprites, labels or buttons and behaviour components, then passes the root to
 * SceneKit.Prefab, which hands it to Host.MakePrefab and returns the same object. Cube also builds
 * effect prefabs through Effect and Sparks and stores them in its GameCube, so the cube prefab
 * refers to them. Each call builds a new object, so calling a method twice gives two prefabs.
 * WindowNames is read by ScreenText.Walk, which lists an active object as an open window when its
 * name is one of these plus "(Clone)".
 */
using System;
using UnityEngine;

/// <summary>
/// The prefabs of the main scene: objects kept out of the scene that the game copies with
/// Instantiate (cubes, tiles, effects, windows, floating text).
/// </summary>
public static class ExamplePrefabs {

	/// <summary>
	/// Names of the window prefabs; their active clones are the open windows.
	/// </summary>
	public static readonly string[] WindowNames = { "MessageBox", "GoldCornsWindow", "PauseBox", "WaitingBox" };

	/// <summary>
	/// The root is an image button with a "Cube1" background sprite and a "Chain1" foreground
	/// sprite; the eight GameCube effect fields are filled by seven Effect calls and one Sparks
	/// call, so each Cube call builds eight further prefabs.
	/// </summary>
	public static GameObject Cube() {
		GameObject cube = SceneKit.Root("Cube", typeof(UIImageButton));
		SceneKit.Sprite("Background", cube, "Cube1");
		SceneKit.Sprite("ForeGround", cube, "Chain1");
		GameCube script = cube.AddComponent(typeof(GameCube)) as GameCube;
		script.DestroyEffectRed = Effect("DestroyEffectRed", typeof(CFX_ShurikenThreadFix));
		script.DestroyEffectBlue = Effect("DestroyEffectBlue", typeof(CFX2_AutoRotate));
		script.DestroyEffectYellow = Effect("DestroyEffectYellow", typeof(CFX_Demo_RandomDir));
		script.DestroyEffectGreen = Effect("DestroyEffectGreen", typeof(CFX_Demo_RandomDirectionTranslate));
		// The purple effect takes two extra scripts, and both are added.
		script.DestroyEffectPurple = Effect("DestroyEffectPurple", typeof(CFX_ShurikenThreadFix), typeof(CFX2_AutoRotate));
		script.DestroyEffectOri = Effect("DestroyEffectOri", typeof(CFX_Demo_RotateCamera));
		script.DestroyRockPrefab = Effect("DestroyRock", typeof(CFX_Demo_RandomDir));
		script.DestroyingEffectPrefab = Sparks("DestroyingEffect");
		return SceneKit.Prefab(cube);
	}

	/// <summary>
	/// A particle effect that destroys itself when its particles end.
	/// </summary>
	public static GameObject Effect(string name, params Type[] scripts) {
		// Every effect gets a ParticleSystem and CFX_AutoDestructShuriken before the extra
		// scripts, so an empty scripts list still yields those two components.
		GameObject fx = SceneKit.Root(name, typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken));
		foreach (Type t in scripts) {
			fx.AddComponent(t);
		}
		// The camera-orbit demo script turns the effect about its own centre.
		CFX_Demo_RotateCamera orbit = SceneKit.Get<CFX_Demo_RotateCamera>(fx);
		// Get returns null when the object lacks the component; of the calls shown, only
		// "DestroyEffectOri" adds this script.
		if (orbit != null) {
			orbit.rotationCenter = fx.transform;
		}
		return SceneKit.Prefab(fx);
	}

	/// <summary>
	/// Two self-destroying spark systems under a holder that goes when they are gone.
	/// </summary>
	static GameObject Sparks(string name) {
		GameObject holder = SceneKit.Root(name);
		// Runs for i = 1 and 2, giving children "Sparks1" and "Sparks2".
		for (int i = 1; i <= 2; i++) {
			SceneKit.Obj("Sparks" + i, holder, typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken), typeof(CFX_Demo_RandomDirectionTranslate));
		}
		// The holder's component is added only after both children exist.
		holder.AddComponent(typeof(CFX_AutodestructWhenNoChildren));
		return SceneKit.Prefab(holder);
	}

	public static GameObject Tile() {
		// A null parent makes the sprite a root object.
		return SceneKit.Prefab(SceneKit.Sprite("CubeBackground", null, "cubeBackground", typeof(GameCubeBackground)).gameObject);
	}

	public static GameObject Bullet() {
		return SceneKit.Prefab(SceneKit.Sprite("ScoreBulet", null, "bulet", typeof(ScoreBulet)).gameObject);
	}

	public static GameObject TestCube() {
		// The test cube is a label with empty text, not a sprite.
		return SceneKit.Prefab(SceneKit.Label("CubeTest", null, "", typeof(CubeTestScript)).gameObject);
	}

	public static GameObject MessageBox() {
		GameObject box = SceneKit.Root("MessageBox");
		// The "Blank" sprite carries the click handler for the area behind the box.
		SceneKit.Sprite("Blank", box, "blank", typeof(MessageWindowBlankClick));
		SceneKit.Label("Label", box, "");
		SceneKit.Label("Message-Label", box, "");
		SceneKit.Button("OKButton", box, typeof(MessageOKButton), typeof(UIButtonSplash));
		GameObject no = SceneKit.Button("NOButton", box, typeof(MessageNOButton), typeof(UIButtonSplash));
		// This child name holds spaces and brackets; TypedInput's click rejoins split words so
		// such a path can be typed.
		SceneKit.Sprite("Sprite (CN-Yes)", no, "CN-Yes");
		return SceneKit.Prefab(box);
	}

	public static GameObject GoldCornsWindow() {
		GameObject window = SceneKit.Root("GoldCornsWindow");
		// Seven purchase buttons, each named by its type's Name (e.g. "Purchase2000Corns"), and
		// Button gives each a "Background" sprite with the same name.
		foreach (Type t in new Type[] { typeof(Purchase2000Corns), typeof(Purchase5000Corns), typeof(Purchase12000Corns),
				typeof(Purchase21000Corns), typeof(Purchase32000Corns), typeof(Purchase45000Corns), typeof(Purchase99999Corns) }) {
			SceneKit.Button(t.Name, window, t);
		}
		// The close button reuses the message box's NO behaviour.
		SceneKit.Button("CloseButton", window, typeof(MessageNOButton));
		return SceneKit.Prefab(window);
	}

	public static GameObject PauseBox() {
		GameObject box = SceneKit.Root("PauseBox");
		SceneKit.Button("PauseBackButton", box, typeof(PauseBackButton));
		SceneKit.Button("PauseRestartButton", box, typeof(PauseRestartButton));
		return SceneKit.Prefab(box);
	}

	public static GameObject WaitingBox() {
		GameObject box = SceneKit.Root("WaitingBox");
		SceneKit.Label("WaitingLabel", box, "");
		return SceneKit.Prefab(box);
	}

	public static GameObject FloatingText() {
		GameObject text = SceneKit.Root("FloatingText");
		SceneKit.Label("textLabel", text, "");
		// FloatingText is added after the "textLabel" child already exists.
		text.AddComponent(typeof(FloatingText));
		return SceneKit.Prefab(text);
	}

	public static GameObject FocusDot() {
		return SceneKit.Prefab(SceneKit.Sprite("FocusDot", null, "focusDot", typeof(CharacterFocusDot)).gameObject);
	}

	public static GameObject LogoDot() {
		return SceneKit.Prefab(SceneKit.Sprite("LogoDot", null, "logoDot", typeof(DotMoveTo)).gameObject);
	}
}
