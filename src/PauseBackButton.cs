/*
 * Leaves a paused game: closes the pause window, shows the system menu panel and destroys the
 * running game.
 */
using UnityEngine;

public class PauseBackButton : MonoBehaviour {

	void OnClick() {

		PauseWindow.GetInstance().Hide();
		GameWindow.GetInstance().DisplaySystemMenuPanel(true);

		GameEngine.GetInstance().GameDestroy();
	}

}
