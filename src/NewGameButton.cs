using UnityEngine;

/// <summary>
/// Main menu: asks before a new game starts over from stage 1; MessageOKButton does the rest.
/// </summary>
public class NewGameButton : MonoBehaviour {
	void OnClick() {
		MessageWindow.GetInstance().ShowMessage("新游戏", "重新开始将从第一关开始，确定吗？", MessageWindow.MESSAGE_WINDOW_NEW_GAME_CONFIRM);
	}
}
