using UnityEngine;

/// <summary>
/// Main menu: opens the map at the saved stage.
/// </summary>
public class ContinueButton : MonoBehaviour {
	void OnClick() {
		UIManager.GetInstance().ShowView(UIManager.VIEW_MAP);
	}
}
