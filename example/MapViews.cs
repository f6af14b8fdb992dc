using UnityEngine;

/// <summary>
/// The map view (two clipped pages of 8 cities with 8 stage dots and a flag each, the player
/// marker and the page and start buttons) and the chapter view (one character card).
/// </summary>
public static class MapViews {

	public static UIPanel Map(GameObject root) {
		UIPanel view = SceneKit.Panel("MapView", root);
		GameObject map = SceneKit.Obj("MapPanel", view.gameObject);
		GameObject[] cities1, cities2;
		GameObject page1 = Page("Map1", map, out cities1);
		GameObject page2 = Page("Map2", map, out cities2);
		UISprite player = SceneKit.Sprite("PlayerSprite", map, "player");

		MapPanel panel = map.AddComponent(typeof(MapPanel)) as MapPanel;
		panel.mapObj1 = page1;
		panel.stageObjs1 = cities1;
		panel.mapObj2 = page2;
		panel.stageObjs2 = cities2;
		panel.playerSprite = player;
		panel.prevButtonObj = SceneKit.Button("MapPrevButton", view.gameObject, typeof(MapPrevButton), typeof(UIButtonSplash));
		panel.nextButtonObj = SceneKit.Button("MapNextButton", view.gameObject, typeof(MapNextButton), typeof(UIButtonSplash));
		SceneKit.Button("MapStartButton", view.gameObject, typeof(MapStartButton), typeof(UIButtonSplash));
		return view;
	}

	/// <summary>
	/// A page climbs upwards: city i sits 130 units above city i-1, its dots in a row.
	/// </summary>
	static GameObject Page(string name, GameObject map, out GameObject[] cities) {
		UIPanel page = SceneKit.Panel(name, map);
		page.clipRange = new Vector4(0, 0, 640, 800);
		cities = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			cities[i] = SceneKit.At(SceneKit.Obj("City" + (i + 1), page.gameObject), 0, -400 + 130 * i);
			for (int j = 0; j < 8; j++) {
				SceneKit.At(SceneKit.Sprite("d" + (j + 1), cities[i], "mapDot").gameObject, -210 + 60 * j, 0);
			}
			SceneKit.At(SceneKit.Sprite("Sprite (mapFlag)", cities[i], "mapFlag").gameObject, 270, 30);
		}
		return page.gameObject;
	}

	public static UIPanel Chapter(GameObject root) {
		UIPanel view = SceneKit.Panel("ChapterView", root);
		GameObject card = SceneKit.Obj("CharacterCard", view.gameObject);
		// The card's sprites are named after a hero of Resources/heroes.
		SceneKit.Sprite("CharacterSprite", card, "Flamir");
		SceneKit.Sprite("AttackTarget", card, "attackTarget");
		SceneKit.Sprite("KO", card, "KO");
		SceneKit.Sprite("CharacterMask", card, "Flamir", typeof(CharacterMask));
		SceneKit.Label("CharacterTypeLabel", card, "", typeof(CharacterTypeLabel));
		CharacterAction action = card.AddComponent(typeof(CharacterAction)) as CharacterAction;
		action.focusDot = ExamplePrefabs.FocusDot();
		SceneKit.Button("ChapterContinueButton", view.gameObject, typeof(ChapterContinueButton), typeof(UIButtonSplash));
		return view;
	}
}
