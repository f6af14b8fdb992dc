using UnityEngine;

public class GameOverBackButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Ignored while the parent panel is inactive, so hidden panels cannot trigger navigation.
	/// </summary>
	void OnClick() {


		if (!transform.parent.gameObject.active) {

						return;
				}
	
		GameView.GetInstance().BackMainMenu();


		MusicManager.GetInstance().PlayBGM(MusicManager.BGM_CLIP_MAINMENU, 100);

	}
}
