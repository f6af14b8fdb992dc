/*
 * Each frame it labels the upcoming stage as "Stage n" from GameView.Stage + 1. It hides the
 * sibling "LevelComplete-Label" when that stage is 1 and shows it otherwise.
 */
using UnityEngine;

public class GameViewNextStageLabel : MonoBehaviour {



	private UILabel _label;
	private UILabel _stageCompleteLabel;

	// Use this for initialization
	void Start () {
	


		_label = (transform.GetComponent(typeof(UILabel)) as UILabel);


		_stageCompleteLabel = (transform.parent.FindChild("LevelComplete-Label").GetComponent(typeof(UILabel)) as UILabel);


	}
	
	// Update is called once per frame
	void Update () {




		_label.text = "Stage "+(GameView.GetInstance().Stage + 1);
		// Compares the built text, so Stage 0 gives "Stage 1" and the completion label gets alpha
		// 0.
		if (_label.text.Equals ("Stage 1")) {
			_stageCompleteLabel.alpha = 0;
				} else {
			_stageCompleteLabel.alpha = 1;
		}



	}
}
