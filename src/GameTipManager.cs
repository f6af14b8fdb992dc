/*
 * Lazily created singleton that returns a trimmed localized tip picked at random.
 */
using UnityEngine;

public class GameTipManager {

	private static GameTipManager _instance;

	private GameTipManager() {

	}

	public static GameTipManager GetInstance() {
		if (_instance == null) {
			_instance = new GameTipManager();
				}

		return _instance;
	}


	public string GetRandomTip() {

		// The int overload excludes the upper bound, so tip string ids run from 60 to 88.
		int i = Random.Range (60, 89);
		return LangManager.GetInstance ().GetString (i).Trim();

	}



}
