/*
 * Fades a full-screen background sprite toward a target alpha chosen by the current status: up to
 * 1.0 for main, down to 0.5 for game and down to 0.2 for map, changing 0.004 per frame. The Show
 * methods set the status, and ShowMainBg and ShowGameBg also set the sprite and size it to the
 * screen. Start shows the main background, and GetInstance returns the instance Start stored.
 */
using UnityEngine;

public class BackgroundPanel : MonoBehaviour {
	
	private const int STATUS_MAIN	= 1;
	private const int STATUS_GAME	= 2;
	private const int STATUS_MAP	= 3;
	
	private static BackgroundPanel _instance;
	
	private float mainBgAlpha = 1.0f;
	private float gameBgAlpha = 0.5f;
	private float mapBgAlpha = 0.2f;
	/// <summary>
	/// One step is used for fading in both directions; going from 1.0 to 0.5 takes 125 frames.
	/// </summary>
	private float gameBgAlphaStep = 0.004f;
	
	private int status;
	
	private UISlicedSprite _sprite;
	
	// Use this for initialization
	void Start () {
		_instance	= this;
		
		_sprite = (UISlicedSprite)(transform.GetComponent("UISlicedSprite"));
		
		ShowMainBg();
		status = STATUS_MAIN;
	}
	
	// Update is called once per frame
	void Update () {
		// Fading waits until a sprite component has been found.
		if(_sprite == null) {
			return;
		}
		
		float tAlpha;
		if(status == STATUS_MAIN) {
			// Fades in toward mainBgAlpha and is clamped there, so the alpha never goes above it.
			tAlpha = _sprite.alpha + gameBgAlphaStep;
			if(tAlpha > mainBgAlpha) {
				tAlpha = mainBgAlpha;
			}
			_sprite.color = new Color(1.0f, 1.0f, 1.0f, tAlpha);
		} else if (status == STATUS_MAP) {
			tAlpha = _sprite.alpha - gameBgAlphaStep;
			if(tAlpha < mapBgAlpha) {
				tAlpha = mapBgAlpha;
			}
			_sprite.color = new Color(1.0f, 1.0f, 1.0f, tAlpha);
		} else {
			tAlpha = _sprite.alpha - gameBgAlphaStep;
			if(tAlpha < gameBgAlpha) {
				tAlpha = gameBgAlpha;
			}
			_sprite.color = new Color(1.0f, 1.0f, 1.0f, tAlpha);
		}
	}
	
	public static BackgroundPanel GetInstance() {
		return _instance;
	}
	
	
	public void ShowMapBg() {
		status	= STATUS_MAP;
		// Starts fully opaque. Update then steps the alpha down toward 0.2, which takes 200 frames
		// from 1.0.
		_sprite.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
	}
	
	public void ShowMainBg() {
		status			= STATUS_MAIN;
		_sprite.spriteName	= "bg1";
		_sprite.transform.localPosition	= new Vector3(0.0f, 0.0f, 10.0f);
		_sprite.transform.localScale	= new Vector3(640.0f, 960.0f, 1.0f);
		// This scale replaces the one set just above: the sprite covers the screen's pixel size
		// times the UI camera factor.
		_sprite.transform.localScale	= new Vector3(Screen.width * MyUIRoot.GetInstance().UICameraSize(), 
																Screen.height * MyUIRoot.GetInstance().UICameraSize(), 1.0f);
	}
	
	public void ShowGameBg() {
		Debug.Log ("ShowGameBg  enter");
		status 					= STATUS_GAME;
		_sprite.spriteName	= "gameBg";
		_sprite.spriteName	= "bg1";
		_sprite.transform.localPosition	= new Vector3(0.0f, 0.0f, 10.0f);
		_sprite.transform.localScale	= new Vector3(640.0f, 960.0f, 1.0f);
		_sprite.transform.localScale	= new Vector3(Screen.width * MyUIRoot.GetInstance().UICameraSize(), 
																Screen.height * MyUIRoot.GetInstance().UICameraSize(), 1.0f);
	}
}
