/*
 * Spawns floating text objects from a prefab under a given parent and styles their "textLabel" by
 * the message's first character. Both DisplayTextAt overloads share the same placement steps. The
 * longer one also sets scale and rise speed on the FloatingText component. Each spawned object
 * destroys itself through FloatingText, and _currentText only refers to the latest one.
 */
using UnityEngine;

public class FloatingTextManager : MonoBehaviour {



	/// <summary>
	/// Font for messages starting with "+" or "-" in the short overload.
	/// </summary>
	public UIFont _numberFont;

	/// <summary>
	/// Font for all other messages, and for every message in the longer overload once its final
	/// styling runs.
	/// </summary>
	public UIFont _messageFont;

	



	public GameObject floatingTextPrefab;




	private static FloatingTextManager _instance;
	// Use this for initialization
	void Start () {

		_instance = this;
		

	}


	public static FloatingTextManager GetInstance() {

		return _instance;
	}





	private GameObject _currentText;


	/// <summary>
	/// Scale is applied evenly on all axes, and floatSpeed becomes the per-frame upward step.
	/// GameView passes 1.5 and 0.2 for its praise words.
	/// </summary>
	public void DisplayTextAt(Transform parent, float x, float y, string message, float scale, float floatSpeed) {


		
		_currentText = Instantiate (floatingTextPrefab) as GameObject;
		_currentText.transform.parent = parent;
		_currentText.transform.localScale = new Vector3(scale, scale, scale);
		_currentText.transform.localPosition = new Vector3(x, y, -2.0f);
		
		
		FloatingText floatingText;
		floatingText = _currentText.GetComponent (typeof(FloatingText)) as FloatingText;
		floatingText.SetXStep(floatSpeed);
		UILabel label =  (_currentText.transform.FindChild("textLabel").GetComponent(typeof(UILabel)) as UILabel);
		label.text = message;
		
		
		// Picks green with the number font for "+", red for "-", and yellow with the message font
		// otherwise.
		if (message.StartsWith ("+")) {
			label.color = new Color (0.0f, 1.0f, 0.0f, 1.0f);
			
			label.font = _numberFont;
			label.MakePixelPerfect ();
		} else if (message.StartsWith ("-")) {
			
			label.color = new Color (1f, 0.0f, 0.0f, 1.0f);
			label.font = _numberFont;
			label.MakePixelPerfect ();
		} else {
			
			label.color = new Color (1.0f, 1.0f, 0.0f, 1.0f);
			label.font = _messageFont;
			label.MakePixelPerfect ();
		}
		// These lines override the colour and font chosen above, so in this overload every message
		// ends up white in _messageFont.
		label.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		label.font = _messageFont;
		label.MakePixelPerfect ();
		






	}


	/// <summary>
	/// Uses unit scale and keeps the prefab's own rise step. GameView uses it for the "+score"
	/// number.
	/// </summary>
	public void DisplayTextAt(Transform parent, float x, float y, string message) {
		
	
		_currentText = Instantiate (floatingTextPrefab) as GameObject;
		_currentText.transform.parent = parent;
		_currentText.transform.localScale = new Vector3(1f,1f,1f);
		_currentText.transform.localPosition = new Vector3(x, y, -2.0f);
		
		
		UILabel label =  (_currentText.transform.FindChild("textLabel").GetComponent(typeof(UILabel)) as UILabel);
		label.text = message;
		
		
		// "+" becomes green and "-" red, both in _numberFont; anything else is yellow in
		// _messageFont. MakePixelPerfect follows each font change so the label is resized to the
		// new font.
		if (message.StartsWith ("+")) {
			label.color = new Color (0.0f, 1.0f, 0.0f, 1.0f);
			
			label.font = _numberFont;
			label.MakePixelPerfect ();
		} else if (message.StartsWith ("-")) {
			
			label.color = new Color (1f, 0.0f, 0.0f, 1.0f);
			label.font = _numberFont;
			label.MakePixelPerfect ();
		} else {
			
			label.color = new Color (1.0f, 1.0f, 0.0f, 1.0f);
			label.font = _messageFont;
			label.MakePixelPerfect ();
		}
		
		
	
		
	}
}
