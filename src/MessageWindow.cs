/*
 * Keeps at most one dialog as a child of this object. Every Show method first clears the current
 * window through Hide, then instantiates a prefab at z -5, fills its labels and records a type
 * constant. MessageOKButton reads that type after closing the dialog to decide what to do.
 * GetInstance returns the instance stored in Start.
 */
using UnityEngine;

public class MessageWindow : MonoBehaviour {
	public const int MESSAGE_WINDOW_NEW_GAME_CONFIRM = 1;
	public const int MESSAGE_WINDOW_BUY_CORNS_CONFIRM = 2;
	public const int MESSAGE_WINDOW_WARNING	= 3;
	public const int MESSAGE_WINDOW_PRUCHASE_CORNS = 4;
	public const int MESSAGE_WINDOW_PURCHASE_IN_GAME = 5;
	public const int MESSAGE_WINDOW_CUSTOMER_REVIEW = 6;
	public const int MESSAGE_WINDOW_WATCH_VIDEO = 8;
	public const int MESSAGE_WINDOW_SJQ2 = 9;
	public const int MESSAGE_WINDOW_QUIT_GAME = 10;
	
	public GameObject messageWindowPrefab;
	public GameObject goldCornsPurchaseWindowPrefab;
	
	private GameObject _window;
	private static MessageWindow _instance;
	
	/// <summary>
	/// Type of the last dialog shown; it is kept after Hide so click handlers can read it after
	/// closing.
	/// </summary>
	private int _type;
	
	// Use this for initialization
	void Start () {
		_instance	= this;
	}
	
	public static MessageWindow GetInstance() {
		return _instance;
	}
	
	public bool IsMessageWindowOn() {
		if(_window != null) {
			return true;
		}
		return false;
	}
	
	public void ShowWarning(string message) {
		Hide();
		
		_window		= Instantiate(messageWindowPrefab) as GameObject;
		_window.transform.parent											= this.transform;
		_window.transform.localScale									= new Vector3(1.0f, 1.0f, 1.0f);
		_window.transform.localPosition								= new Vector3(0.0f, 0.0f, -5.0f);
		
		UILabel content, title;
		title				= (UILabel)(_window.transform.FindChild("Label").GetComponent("UILabel"));
		content				= (UILabel)(_window.transform.FindChild("Message-Label").GetComponent("UILabel"));
		content.text		= message;
		// Warnings have no title.
		title.text			= string.Empty;
		
		UIImageButton okButton, noButton;
		okButton				= (UIImageButton)(_window.transform.FindChild("OKButton").GetComponent("UIImageButton"));
		// A warning shows a single button: the OK button is shrunk to zero and the NO button's
		// image is switched to the OK sprite.
		okButton.transform.localScale		= new Vector3(0f, 0f, 0f);
		noButton				= (UIImageButton)(_window.transform.FindChild("NOButton").GetComponent("UIImageButton"));
		UISprite yesSprite;
		yesSprite				= (UISprite)(noButton.transform.FindChild("Sprite (CN-Yes)").GetComponent("UISprite"));
		yesSprite.spriteName	= "CN-OK";
		
		_type					= MESSAGE_WINDOW_WARNING;
	}
	
	public void ShowMessage(string title, string message, int type) {
		Hide();
		
		_window		= Instantiate(messageWindowPrefab) as GameObject;
		_window.transform.parent											= this.transform;
		_window.transform.localScale									= new Vector3(1.0f, 1.0f, 1.0f);
		_window.transform.localPosition								= new Vector3(0.0f, 0.0f, -5.0f);
		
		UILabel content, titleLabel;
		titleLabel				= (UILabel)(_window.transform.FindChild("Label").GetComponent("UILabel"));
		content				= (UILabel)(_window.transform.FindChild("Message-Label").GetComponent("UILabel"));
		content.text		= message;
		titleLabel.text			= title;
		
		// The caller chooses the type. Any value is stored, but only the types MessageOKButton
		// matches lead to an action.
		_type				= type;
	}
	
	/// <summary>
	/// Uses the purchase prefab; no labels are filled here.
	/// </summary>
	public void PurchaseGoldCorns() {
		Hide();
		
		_window		= Instantiate(goldCornsPurchaseWindowPrefab) as GameObject;
		_window.transform.parent											= this.transform;
		_window.transform.localScale									= new Vector3(1.0f, 1.0f, 1.0f);
		_window.transform.localPosition								= new Vector3(0.0f, 0.0f, -5.0f);
		
		_type				= MESSAGE_WINDOW_PRUCHASE_CORNS;
	}
	
	public void Hide() {
		if(_window != null) {
			Destroy(_window);
			// Clearing the field makes IsMessageWindowOn return false at once, even though Destroy
			// takes effect later in the frame.
			_window		= null;
		}
	}
	
	public int Type {
		get {
			return _type;
		}
	}
}
