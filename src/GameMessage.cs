/*
 * Shows a message on its label and holds it for about 80 frames, then fades it by 0.01 alpha per
 * frame. Once the label is invisible, each frame has a 1 in 300 chance of showing a random tip
 * from GameTipManager. ShowMessage resets alpha and the hold counter, which restarts the cycle.
 */
using UnityEngine;

public class GameMessage : MonoBehaviour {


	private static GameMessage _instance;
	
	private UILabel _label;



	private int _frameIndex;


	// Use this for initialization
	void Start () {

		_instance = this;
		_label = GetComponent(typeof(UILabel)) as UILabel;


				
		
	}
	
	// Update is called once per frame
	void Update () {



		if (_frameIndex > 80) {


						if (_label.alpha > 0.0f) {
								_label.alpha -= 0.01f;

						} else {


								if (HitRandom ()) {
										// show next
					ShowMessage(GameTipManager.GetInstance().GetRandomTip());

								}
						}

				} else {

						_frameIndex++;
				}


		
	}


	private bool HitRandom() {
		// The int overload of Random.Range excludes 300, so r is 0 to 299 and only the value 5
		// hits.
		int r = Random.Range (0, 300);
				if (r == 5) {
			return true;
				}

	return false;
		}

	public static GameMessage GetInstance() {

		return _instance;
	}


	/// <summary>
	/// Returns quietly before Start has fetched the label.
	/// </summary>
	public void ShowMessage(string s) {

		if (_label == null) {
			return;
				}

		_label.alpha = 1.0f;
		_frameIndex = 0;

		_label.text = s;

			
	}

	/// <summary>
	/// Clears the text only; alpha and the hold counter keep their values.
	/// </summary>
	public void Clear() {
		if (_label == null) {
			return;
		}
		
		
		_label.text = string.Empty;
		
	}

}
