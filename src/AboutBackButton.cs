/*
 * Switches the UI manager to the main view when this object receives a click.
 */
using UnityEngine;

public class AboutBackButton : MonoBehaviour {
	void OnClick() {		
		UIManager.GetInstance().ShowView(UIManager.VIEW_MAIN);
	}
}
