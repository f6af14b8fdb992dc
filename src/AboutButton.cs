using UnityEngine;

/// <summary>
/// Main menu: opens the about view, which scrolls its text from the start.
/// </summary>
public class AboutButton : MonoBehaviour {
	void OnClick() {
		UIManager.GetInstance().ShowView(UIManager.VIEW_ABOUT);
	}
}
