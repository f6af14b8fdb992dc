using UnityEngine;

/// <summary>
/// Chapter view: goes on to the map.
/// </summary>
public class ChapterContinueButton : MonoBehaviour {
	void OnClick() {
		UIManager.GetInstance().ShowView(UIManager.VIEW_MAP);
	}
}
