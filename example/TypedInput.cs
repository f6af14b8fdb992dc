using System;
using UnityEngine;

/// <summary>
/// Turns one typed command into input for the scene. Execute returns the frames the command
/// wants run before the next one; Run executes and steps them at once (no real-time wait).
/// </summary>
public class TypedInput {

	public const string Usage = "commands: click PATH | swipe ROW COL up|down|left|right | tap [ROW COL] | type PATH TEXT"
		+ " | key escape | pause | resume | wait SECONDS | show | quit";

	// A swipe moves the finger this far on the screen.
	const float SWIPE_PIXELS = 60;

	public bool QuitRequested { get; private set; }

	public int Run(string line) {
		int frames = Execute(line);
		Host.Step(frames);
		return frames;
	}

	public int Execute(string line) {
		string[] words = line.Trim().Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return 0;
		}
		if (words[0] == "click" && words.Length > 2) {
			// A path may hold spaces, e.g. "Sprite (CN-Yes)".
			words = new string[] { words[0], words[1] + " " + words[2] };
		}
		switch (words[0]) {
		case "click":
			GameObject button = Target(words);
			if (button != null) {
				UICamera.Tap(button);
				return 1;
			}
			return 0;
		case "swipe":
			return Swipe(words);
		case "tap":
			return Tap(words);
		case "type":
			GameObject field = Target(words);
			UIInput input = field == null ? null : field.GetComponent(typeof(UIInput)) as UIInput;
			if (input == null) {
				return Error(field == null ? null : "no UIInput at " + words[1]);
			}
			input.text = words.Length > 2 ? words[2] : "";
			return 1;
		case "key":
			if (words.Length < 2 || words[1] != "escape") {
				return Error("only 'key escape' is known");
			}
			// Down during the next frame, up during the one after.
			Input.PressKey(KeyCode.Escape);
			return 2;
		case "pause":
		case "resume":
			Host.ApplicationPause(words[0] == "pause");
			return 1;
		case "wait":
			float seconds;
			if (words.Length < 2 || !float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) {
				return Error("wait needs SECONDS");
			}
			return (int)Math.Round(seconds * 60);
		case "show":
			Console.Write(ScreenText.Show());
			return 0;
		case "quit":
			QuitRequested = true;
			return 0;
		}
		return Error("unknown command '" + words[0] + "'; " + Usage);
	}

	static int Error(string message) {
		if (message != null) {
			Console.WriteLine("error: " + message);
		}
		return 0;
	}

	/// <summary>
	/// The active object at PATH (words[1]), or null after printing why not.
	/// </summary>
	GameObject Target(string[] words) {
		if (words.Length < 2) {
			Error(words[0] + " needs a PATH");
			return null;
		}
		GameObject go = Find(words[1]);
		if (go == null) {
			Error("no object " + words[1]);
		} else if (!go.activeInHierarchy) {
			Error(words[1] + " is inactive");
			return null;
		}
		return go;
	}

	/// <summary>
	/// The object at a path of names from a scene root, e.g. "UI2DRoot/MainView/StoreButton";
	/// an active root wins over an inactive one of the same name.
	/// </summary>
	public static GameObject Find(string path) {
		int slash = path.IndexOf('/');
		string rootName = slash < 0 ? path : path.Substring(0, slash);
		GameObject found = null;
		foreach (GameObject root in Host.Roots()) {
			if (root.name != rootName) {
				continue;
			}
			Transform t = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
			if (t != null && (found == null || (!found.activeInHierarchy && t.gameObject.activeInHierarchy))) {
				found = t.gameObject;
			}
		}
		return found;
	}

	int Swipe(string[] words) {
		string[] args = words.Length > 2 ? words[2].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
		int row, col;
		if (args.Length < 2 || !int.TryParse(words[1], out row) || !int.TryParse(args[0], out col)) {
			return Error("swipe ROW COL up|down|left|right");
		}
		// Screen y grows upwards, and so do the board's rows.
		Vector2 move;
		switch (args[1]) {
		case "up": move = new Vector2(0, SWIPE_PIXELS); break;
		case "down": move = new Vector2(0, -SWIPE_PIXELS); break;
		case "left": move = new Vector2(-SWIPE_PIXELS, 0); break;
		case "right": move = new Vector2(SWIPE_PIXELS, 0); break;
		default: return Error("swipe direction is up, down, left or right");
		}
		GameObject cube = CubeAt(row, col);
		if (cube == null) {
			return Error("no cube at " + row + " " + col);
		}
		Vector2 at = ScreenPosition(cube);
		Input.SetTouch(at, TouchPhase.Began);
		UICamera.Press(cube);
		Host.Step();
		Input.SetTouch(new Vector2(at.x + move.x, at.y + move.y), TouchPhase.Ended);
		UICamera.Release(cube);
		Input.ClearTouch();
		return 1;
	}

	/// <summary>
	/// "tap ROW COL" presses and releases that cell's cube, else its background tile; a bare
	/// "tap" is a finger put on the screen and lifted (it skips the logo).
	/// </summary>
	int Tap(string[] words) {
		if (words.Length == 1) {
			Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
			Input.SetTouch(centre, TouchPhase.Began);
			Host.Step();
			Input.SetTouch(centre, TouchPhase.Ended);
			Host.Step();
			Input.ClearTouch();
			return 0;
		}
		int row, col;
		if (words.Length < 3 || !int.TryParse(words[1], out row) || !int.TryParse(words[2].Trim(), out col)) {
			return Error("tap ROW COL");
		}
		GameObject target = CubeAt(row, col) ?? TileAt(row, col);
		if (target == null) {
			return Error("no cube or tile at " + row + " " + col);
		}
		Vector2 at = ScreenPosition(target);
		Input.SetTouch(at, TouchPhase.Began);
		UICamera.Press(target);
		Input.SetTouch(at, TouchPhase.Ended);
		UICamera.Release(target);
		Input.ClearTouch();
		return 1;
	}

	static GameObject CubeAt(int row, int col) {
		GameObject panel = Find("GameEngine/Anchor/GamePanel");
		for (int i = 0; panel != null && i < panel.transform.childCount; i++) {
			GameCube cube = panel.transform.GetChild(i).GetComponent(typeof(GameCube)) as GameCube;
			if (cube != null && cube.GetCOX() == row && cube.GetCOY() == col) {
				return cube.gameObject;
			}
		}
		return null;
	}

	static GameObject TileAt(int row, int col) {
		GameObject panel = Find("GameEngine/Anchor/BackgroundPanel");
		GameEngine engine = GameEngine.GetInstance();
		for (int i = 0; panel != null && i < panel.transform.childCount; i++) {
			Transform tile = panel.transform.GetChild(i);
			if (tile.localPosition.x == col * engine.tileWidth && tile.localPosition.y == row * engine.tileHeight) {
				return tile.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Where the object shows on the screen: the UI camera's orthographic size is half the
	/// screen height in world units.
	/// </summary>
	static Vector2 ScreenPosition(GameObject go) {
		float pixels = Screen.height / 2 / MyUIRoot.GetInstance().UICameraSize();
		Vector3 p = go.transform.position;
		return new Vector2(Screen.width / 2 + p.x * pixels, Screen.height / 2 + p.y * pixels);
	}
}
