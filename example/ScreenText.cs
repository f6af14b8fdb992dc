/*
 * Builds a text report of the screen for the "show" command. A FireLogo root means the logo scene,
 * and only its dot count is printed. Otherwise it prints the current view, mask and background
 * alpha, extras for the about and map views, then walks every root recursively, collecting visible
 * labels and open windows, and ends with the board grid. Paths are built by PathOf in the same
 * slash form that TypedInput.Find accepts.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// What the screen holds, as text: the current view, the visible labels, the open windows and
/// the board.
/// </summary>
public static class ScreenText {

	/// <summary>
	/// Indexed by UIManager.CurrentView(); 0, also used when no UIManager exists, prints "none",
	/// and an out-of-range value prints "?".
	/// </summary>
	static readonly string[] ViewNames = { "none", "main", "game", "chart", "about", "store", "map", "chapter" };

	/// <summary>
	/// Legend for the codes that Board and Tile write.
	/// </summary>
	public const string BoardHeader = "board, top row first; cell = cube/tile; cube: 1-7 type, - none, x destroying, s swapping;"
		+ " tile: . blank, b blank (two clears), g half gold, G gold, # hole, w/W wall 1/2, 1-5 ice, c/d/t chain 1/2/3";

	public static string Show() {
		StringBuilder text = new StringBuilder();
		if (TypedInput.Find("FireLogo") != null) {
			// Count looks only at scene roots.
			text.AppendLine("scene 0 (logo): " + Count("LogoDot(Clone)") + " dots");
			return text.ToString();
		}
		UIManager ui = UIManager.GetInstance();
		int view = ui == null ? 0 : ui.CurrentView();
		GameObject mask = TypedInput.Find("UI2DRoot/CameraMask");
		UISprite background = TypedInput.Find("UI2DRoot/Background").GetComponent(typeof(UISprite)) as UISprite;
		text.AppendLine("view: " + (view >= 0 && view < ViewNames.Length ? ViewNames[view] : "?") + " (" + view + "), mask alpha "
			+ mask.renderer.material.color.a.ToString("0.00") + ", background " + background.spriteName + " alpha " + background.alpha.ToString("0.00"));
		if (view == UIManager.VIEW_ABOUT) {
			text.AppendLine("about text panel y " + TypedInput.Find("UI2DRoot/AboutView/TextPanel").transform.localPosition.y.ToString("0.0"));
		}
		if (view == UIManager.VIEW_MAP) {
			text.AppendLine(MapLine());
		}
		text.AppendLine("labels (visible ones, path = text):");
		List<string> windows = new List<string>();
		foreach (GameObject root in Host.Roots()) {
			Walk(root, text, windows);
		}
		text.AppendLine("windows: " + (windows.Count == 0 ? "none" : string.Join(", ", windows)));
		Board(text);
		return text.ToString();
	}

	static void Walk(GameObject go, StringBuilder text, List<string> windows) {
		// An inactive object cuts off its whole subtree: no labels or windows under it are
		// reported.
		if (!go.activeInHierarchy) {
			return;
		}
		// "PauseBox(Clone)" loses its suffix, gives "PauseBox", is found in WindowNames and so
		// counts as open.
		if (go.name.EndsWith("(Clone)") && System.Array.IndexOf(ExamplePrefabs.WindowNames, go.name.Replace("(Clone)", "")) >= 0) {
			windows.Add(PathOf(go.transform));
		}
		UILabel label = go.GetComponent(typeof(UILabel)) as UILabel;
		if (label != null && Visible(label)) {
			text.AppendLine("  " + PathOf(go.transform) + " = " + label.text);
		}
		for (int i = 0; i < go.transform.childCount; i++) {
			Walk(go.transform.GetChild(i).gameObject, text, windows);
		}
	}

	/// <summary>
	/// Not transparent, not shrunk to nothing, and not slid off the 640x1136 screen.
	/// </summary>
	static bool Visible(UILabel label) {
		// Multiplies x scales up to the root; a panel at 0.5 over a label at 1 gives 0.5, and a
		// zero anywhere fails the 0.01 test.
		float scale = 1;
		for (Transform t = label.transform; t != null; t = t.parent) {
			scale *= t.localScale.x;
		}
		Vector3 p = label.transform.position;
		// Bounds are on world position; a label at x 700 or y -1200 is left out.
		return label.alpha > 0 && scale > 0.01f && Mathf.Abs(p.x) < 640 && Mathf.Abs(p.y) < 1136;
	}

	public static string PathOf(Transform t) {
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	static int Count(string name) {
		int n = 0;
		foreach (GameObject go in Host.Roots()) {
			if (go.name == name) {
				n++;
			}
		}
		return n;
	}

	static string MapLine() {
		int dots = 0, flags = 0;
		string marker = "?";
		Transform player = null;
		// Each child of a page is taken as a city, and each city child is sorted as player, dot or
		// flag.
		foreach (string page in new string[] { "Map1", "Map2" }) {
			Transform map = TypedInput.Find("UI2DRoot/MapView/MapPanel/" + page).transform;
			for (int i = 0; i < map.childCount; i++) {
				Transform city = map.GetChild(i);
				for (int j = 0; j < city.childCount; j++) {
					Transform child = city.GetChild(j);
					// The player is never counted, active or not; its parent becomes the city
					// searched for the marker.
					if (child.name == "PlayerSprite") {
						player = child;
					} else if (child.gameObject.activeInHierarchy) {
						// Any active child not named with "d" counts as a flag.
						if (child.name.StartsWith("d")) {
							dots++;
						} else {
							flags++;
						}
					}
				}
			}
		}
		if (player != null) {
			for (int j = 0; j < player.parent.childCount; j++) {
				Transform dot = player.parent.GetChild(j);
				// Matches when x is equal and the player sits exactly 20 units above; a dot at
				// -90,0 matches a player at -90,20, giving e.g. "Map1/City2/d3".
				if (dot.name.StartsWith("d") && dot.localPosition.x == player.localPosition.x && dot.localPosition.y + 20 == player.localPosition.y) {
					marker = PathOf(dot).Replace("UI2DRoot/MapView/MapPanel/", "");
				}
			}
		}
		// Page 2 is inferred from the previous-page button being active.
		bool page2 = TypedInput.Find("UI2DRoot/MapView/MapPrevButton").activeInHierarchy;
		return "map: page " + (page2 ? 2 : 1) + ", stage dots shown " + dots + ", flags " + flags + ", marker on " + marker;
	}

	static void Board(StringBuilder text) {
		GameEngine engine = GameEngine.GetInstance();
		GameObject tiles = TypedInput.Find("GameEngine/Anchor/BackgroundPanel");
		// No engine, no tile panel, or no tiles yet all print "board: none".
		if (engine == null || tiles == null || tiles.transform.childCount == 0) {
			text.AppendLine("board: none");
			return;
		}
		text.AppendLine(BoardHeader);
		StageManager stage = StageManager.GetInstance();
		// Rows run from row-1 down to 0, so with 8 rows "r7" comes first.
		for (int r = engine.row - 1; r >= 0; r--) {
			StringBuilder line = new StringBuilder("  r" + r);
			for (int c = 0; c < engine.colum; c++) {
				int type = engine.GetCubeType(r, c);
				// Positive types print as digits, 0 as "-", -1 as "x", and other negatives as "s";
				// each cell reads type/tile.
				line.Append(' ').Append(type > 0 ? type.ToString() : type == 0 ? "-" : type == -1 ? "x" : "s").Append('/').Append(Tile(stage, r, c));
			}
			text.AppendLine(line.ToString());
		}
	}

	static char Tile(StageManager s, int r, int c) {
		// Checks run in this order and the first true one decides, so a cell that is both ice and
		// gold shows the ice digit; '?' means none matched.
		if (s.BackgroundBlockWall1(r, c)) return 'w';
		if (s.BackgroundBlockWall2(r, c)) return 'W';
		if (s.BackgroundBlockIce1(r, c)) return '1';
		if (s.BackgroundBlockIce2(r, c)) return '2';
		if (s.BackgroundBlockIce3(r, c)) return '3';
		if (s.BackgroundBlockIce4(r, c)) return '4';
		if (s.BackgroundBlockIce5(r, c)) return '5';
		if (s.BackgroundBlockWall(r, c)) return '#';
		if (s.BackgroundBlockChain(r, c)) return 'c';
		if (s.BackgroundBlockDChain(r, c)) return 'd';
		if (s.BackgroundBlockTChain(r, c)) return 't';
		if (s.BackgroundBlockGold(r, c)) return 'G';
		if (s.BackgroundBlockGold_H(r, c)) return 'g';
		if (s.BackgroundBlockBLANK_W(r, c)) return 'b';
		if (s.BackgroundBlockBlank(r, c)) return '.';
		return '?';
	}
}
