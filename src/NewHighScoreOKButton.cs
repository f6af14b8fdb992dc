using UnityEngine;

public class NewHighScoreOKButton : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick() {
		UIInput nameInput;
		nameInput = (transform.parent.FindChild("Input").GetComponent(typeof(UIInput)) as UIInput);

		// An empty name falls back to a fixed default; whitespace-only names are kept.
		if(nameInput.text.Equals(string.Empty)) {
			GameView.GetInstance().NewScoreInputComplete("HIGH SCORE");
		} else {
			GameView.GetInstance().NewScoreInputComplete(nameInput.text);
		}

	}
}
