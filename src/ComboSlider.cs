/*
 * Exposes the last started instance statically so other code can set the fill of its "FilledSprite
 * (ButtonBackground)" child, which starts empty.
 */
using UnityEngine;

public class ComboSlider : MonoBehaviour {

	private static ComboSlider _instance;



	private UIFilledSprite _fillSprite;



	// Use this for initialization
	void Start () {
		_instance = this;
		_fillSprite = (transform.FindChild("FilledSprite (ButtonBackground)").GetComponent(typeof(UIFilledSprite)) as UIFilledSprite);
		_fillSprite.fillAmount = 0.0f;
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	public static ComboSlider GetInstance() {

		return _instance;
	}
	/// <summary>
	/// Writes a straight to fillAmount, so callers pass the fraction itself. Calling before Start
	/// has run finds no sprite.
	/// </summary>
	public void UpdateAmt(float a) {
		_fillSprite.fillAmount = a;
	}

	

}
