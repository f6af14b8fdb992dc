/*
 * Keeps the combo count in a lazily created singleton; the count starts at 0 and Wrong sets it
 * back to 0.
 */
using UnityEngine;

/// <summary>
/// 连击数：交换失败（Wrong）时清零。
/// </summary>
public class ComboManager {

	private static ComboManager _instance;

	private int _combo = 0;

	private ComboManager() {
	}

	public static ComboManager GetInstance() {
		if (_instance == null) {
			_instance = new ComboManager();
		}
		return _instance;
	}

	public int GetCombo() {
		return _combo;
	}

	//交换后没有消除，连击中断
	public void Wrong() {
		_combo = 0;
	}
}
