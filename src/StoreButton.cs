using UnityEngine;

/// <summary>
/// Main menu: opens the store view.
/// </summary>
public class StoreButton : MonoBehaviour {
	void OnClick() {
		UIManager.GetInstance().ShowView(UIManager.VIEW_STORE);
	}
}
