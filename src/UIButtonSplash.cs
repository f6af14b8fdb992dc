/*
 * Tints a button's Background child sprite bluish while it is pressed and sets it to white on
 * release.
 */
using UnityEngine;

public class UIButtonSplash : MonoBehaviour 
{
	private const int 		SPLASH_FRAME	=	60;

	private bool 		_splash;
	private int			_splashIndex;

	UISprite			_sprite;

	Color				_orignalColor;

	// Use this for initialization
	void Start () 
	{
		_splash = false;

		_sprite = transform.FindChild("Background").GetComponent(typeof(UISprite)) as UISprite;

		_orignalColor = _sprite.color;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnPress(bool pressed) 
	{
		// Release writes plain white, not the colour that Start saved.
		if (pressed) {
			_sprite.color = new Color(0.5f, 0.5f, 1.0f, 1.0f);
		}
		else {
			_sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
	}
}
