/*
 * Restarts a paused game by closing the pause window, showing the system menu panel, and
 * destroying the game before starting it again.
 */
using UnityEngine;

public class PauseRestartButton : MonoBehaviour {

	void OnClick() {
		
		PauseWindow.GetInstance().Hide();
		GameWindow.GetInstance().DisplaySystemMenuPanel(true);

		GameEngine.GetInstance().GameDestroy();
		GameEngine.GetInstance().GameStart();
	}
}
