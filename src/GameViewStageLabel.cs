using UnityEngine;

/// <summary>
/// Shows the raw stage, which is one below the next-stage label.
/// </summary>
public class GameViewStageLabel : MonoBehaviour {

	private UILabel _label;

	// Use this for initialization
	void Start () {

		_label = GetComponent(typeof(UILabel)) as UILabel;
	}

	// Update is called once per frame
	void Update () {

		_label.text = "Stage " +GameView.GetInstance().Stage.ToString();

	}
}
