using UnityEngine;

public class GameOverReplayButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Parent panel must be active, or the click does nothing.
	/// </summary>
	void OnClick() {
		
		if (!transform.parent.gameObject.active) {
			
			return;
		}
		GameView.GetInstance().Replay();
	}
}
