using UnityEngine;

/// <summary>
/// Map: opens the game view, which starts the saved stage.
/// </summary>
public class MapStartButton : MonoBehaviour {
	void OnClick() {
		UIManager.GetInstance().ShowView(UIManager.VIEW_GAME);
	}
}
