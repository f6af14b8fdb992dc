/*
 * Receives clicks but does nothing with them.
 */
using UnityEngine;

public class GameHelpButton : MonoBehaviour {

	void OnClick() {
	}
}
