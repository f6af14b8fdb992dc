/*
 * Keeps at most one pause window made from a prefab. Show replaces any existing copy, Hide
 * destroys it, and other scripts reach it through GetInstance once Start has run.
 */
using UnityEngine;

public class PauseWindow : MonoBehaviour {

	public GameObject 		pauseWindowPrefab;

	private GameObject 		_currentWindow;

	private static PauseWindow _instance;

	// Use this for initialization
	void Start () {
		_instance = this;
	}

	public static PauseWindow GetInstance() {
		return _instance;
	}

	public void Show() {
		if (_currentWindow != null) {
			Destroy(_currentWindow);
			_currentWindow = null;
		}

		_currentWindow = Instantiate(pauseWindowPrefab) as GameObject;

	}

	public void Hide() {
		if (_currentWindow != null) {
			Destroy(_currentWindow);
			_currentWindow = null;
		}

	}

}
