/*
 * Plays feedback on one character. TriggerAction either applies a change at once (enlarge with
 * four circling focus dots, darken and show KO on death, hide the attack marker) or selects a
 * timed action. Update plays the timed action frame by frame, using actionFrame as its counter.
 * Start caches the original transform, three child sprites and the KO scale, and hides the KO
 * sprite at zero scale. A timed action ends by restoring the saved position and rotation and
 * setting actionType to 0, which matches no case.
 */
using UnityEngine;

public class CharacterAction : MonoBehaviour {
	public const int ACTION_TYPE_SCALE_BIG	= 1;
	public const int ACTION_TYPE_SCALE_NORMAL = 2;
	public const int ACTION_TYPE_SHAKE_ATTCK = 3;
	public const int ACTION_TYPE_SHAKE_BE_ATTCK = 4;
	public const int ACTION_TYPE_DEAD = 5;
	public const int ACTION_TYPE_ATTACK = 6;
	public const int ACTION_TYPE_DEATTACK = 7;
	public const int ACTION_TYPE_SHAKE_BE_ATTCK_SMALL = 8;
	public const int ACTION_TYPE_AI_ATTACK = 9;
	
	/// <summary>
	/// Prefab cloned four times to form the focus border; each clone carries a CharacterFocusDot.
	/// </summary>
	public GameObject focusDot;
	
	private GameObject _focusDot1;
	private GameObject _focusDot2;
	private GameObject _focusDot3;
	private GameObject _focusDot4;
	
	private Vector3 _orignalPosition;
	private Vector3 _orignalScale;
	/// <summary>
	/// The KO sprite's authored scale, kept so it can be shown on death after Start shrinks it to
	/// zero.
	/// </summary>
	private Vector3 _orignalKOScale;
	private Quaternion _orignalRotation;
	
	/// <summary>
	/// Current timed action; 0 means idle, because no constant uses it.
	/// </summary>
	private int actionType;
	private int actionFrame;
	
	private UISprite _characterSprite;
	private UISprite _attackSprite;
	private UISprite _koSprite;
	
	/// <summary>
	/// Timed actions use thirds and sixths of this count, which gives 10 and 5 frames.
	/// </summary>
	private const int ACTION_FRAME_COUNT		= 30;
	
	// Use this for initialization
	void Start () {
		_orignalPosition	= transform.localPosition;
		_orignalRotation	= transform.localRotation;
		
		_characterSprite	= (UISprite)(gameObject.transform.FindChild("CharacterSprite").GetComponent("UISprite"));
		_attackSprite		= (UISprite)(gameObject.transform.FindChild("AttackTarget").GetComponent("UISprite"));
		_koSprite				= (UISprite)(gameObject.transform.FindChild("KO").GetComponent("UISprite"));
		
		_orignalScale = _characterSprite.transform.localScale;
		_orignalKOScale	= _koSprite.transform.localScale;
		_koSprite.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
	}
	
	/// <summary>
	/// Puts back the transform and sprite scale captured in Start, so Start must have run first.
	/// </summary>
	void Reset() {
		transform.localPosition	= _orignalPosition;
		transform.localRotation	= _orignalRotation;
		_characterSprite.transform.localScale	= _orignalScale;
	}
	// Update is called once per frame
	void Update () {
		switch(actionType) {
		case ACTION_TYPE_SCALE_BIG:
			break;
		case ACTION_TYPE_SCALE_NORMAL:
			break;
		case ACTION_TYPE_SHAKE_ATTCK:
			// Tilts only on the first frame after the trigger and restores on the next frame.
			if(actionFrame == 0) {
				transform.RotateAround(new Vector3(0, 0, 1), 0.1f);
			} else {
				actionType		= 0;
				transform.localPosition	= _orignalPosition;
				transform.localRotation	= _orignalRotation;
			}
			break;
		case ACTION_TYPE_SHAKE_BE_ATTCK:
			// For frames 0 through 10, the position jitters by a random integer offset from -3 to
			// 2 on x and y, then it is restored.
			if(actionFrame <= ACTION_FRAME_COUNT / 3) {
				transform.localPosition = new Vector3(_orignalPosition.x + Random.Range(-3, 3), _orignalPosition.y + Random.Range(-3, 3), _orignalPosition.z);
			} else {
				actionType		= 0;
				transform.localPosition	= _orignalPosition;
				transform.localRotation	= _orignalRotation;
			}
			
			break;
		case ACTION_TYPE_DEAD:
			break;
		case ACTION_TYPE_AI_ATTACK:
			// Tilts +1 degree per frame for frames 0 to 5 and -1 degree for frames 6 to 10, six
			// steps out and five back. Then the saved rotation is restored exactly.
			if(actionFrame <= ACTION_FRAME_COUNT / 3) {
				if(actionFrame <= ACTION_FRAME_COUNT / 6) {
					transform.Rotate(new Vector3(0.0f, 0.0f, 1.0f), 1.0f);
				} else {
					transform.Rotate(new Vector3(0.0f, 0.0f, 1.0f), -1.0f);
				}
			} else {
				transform.localPosition = _orignalPosition;
				transform.localRotation = _orignalRotation;
				actionType		= 0;
			}
			break;
		case ACTION_TYPE_ATTACK:
			// This is the same swing as the AI attack with the direction reversed.
			if(actionFrame <= ACTION_FRAME_COUNT / 3) {
				if(actionFrame <= ACTION_FRAME_COUNT / 6) {
					transform.Rotate(new Vector3(0.0f, 0.0f, 1.0f), -1.0f);
				} else {
					transform.Rotate(new Vector3(0.0f, 0.0f, 1.0f), 1.0f);
				}
			} else {
				transform.localPosition	= _orignalPosition;
				transform.localRotation	= _orignalRotation;
				actionType		= 0;
			}
			break;
		}
		
		// Counts every frame, idle or not; each trigger that starts a timed action resets it.
		++actionFrame;
	}
	
	public void TriggerAction(int type) {
		switch(type) {
		case ACTION_TYPE_SCALE_BIG:
			// Scales to 110% of the saved scale, not the current one, so repeated triggers don't
			// compound.
			_characterSprite.transform.localScale = new Vector3(_orignalScale.x * 1.1f, _orignalScale.y * 1.1f, _orignalScale.z * 1.1f);
			if(_focusDot1 == null) {
				// The four dots start at the corners (0,0), (0,99), (139,99) and (139,0). Each one
				// heads toward the next corner, so together they trace the rectangle clockwise.
				_focusDot1	= Instantiate(focusDot) as GameObject;	
				_focusDot1.transform.parent	= this.transform;
				_focusDot1.transform.localPosition	= new Vector3(0.0f, 0.0f, -1.0f);
				_focusDot1.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				CharacterFocusDot tDot		= (CharacterFocusDot)(_focusDot1.GetComponent("CharacterFocusDot"));
				tDot.SetDirection(CharacterFocusDot.DIRECTION_UP);
				
				_focusDot2	= Instantiate(focusDot) as GameObject;	
				_focusDot2.transform.parent	= this.transform;
				_focusDot2.transform.localPosition	= new Vector3(0.0f, 99.0f, -1.0f);
				_focusDot2.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				tDot						= (CharacterFocusDot)(_focusDot2.GetComponent("CharacterFocusDot"));
				tDot.SetDirection(CharacterFocusDot.DIRECTION_RIGHT);
				
				_focusDot3	= Instantiate(focusDot) as GameObject;	
				_focusDot3.transform.parent	= this.transform;
				_focusDot3.transform.localPosition	= new Vector3(139.0f, 99.0f, -1.0f);
				_focusDot3.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				tDot						= (CharacterFocusDot)(_focusDot3.GetComponent("CharacterFocusDot"));
				tDot.SetDirection(CharacterFocusDot.DIRECTION_DOWN);
				
				_focusDot4	= Instantiate(focusDot) as GameObject;	
				_focusDot4.transform.parent	= this.transform;
				_focusDot4.transform.localPosition	= new Vector3(139.0f, 0.0f, -1.0f);
				_focusDot4.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				tDot						= (CharacterFocusDot)(_focusDot4.GetComponent("CharacterFocusDot"));
				tDot.SetDirection(CharacterFocusDot.DIRECTION_LEFT);
			}
			
			break;
		case ACTION_TYPE_SCALE_NORMAL:
			// Destroyed objects compare equal to null under Unity's equality, so a later enlarge
			// creates the dots again.
			if(_focusDot1 != null) {
				Destroy(_focusDot1);
				Destroy(_focusDot2);
				Destroy(_focusDot3);
				Destroy(_focusDot4);
			}
			Reset();
			// SCALE_NORMAL has no work in Update, so this only idles with the counter reset.
			actionType	= type;
			actionFrame	= 0;
			break;
		case ACTION_TYPE_SHAKE_ATTCK:
			actionType	= type;
			actionFrame	= 0;
			break;
		case ACTION_TYPE_SHAKE_BE_ATTCK:
			actionType	= type;
			actionFrame	= 0;
			break;
		case ACTION_TYPE_DEAD:
			// Darkens the sprite to near black; MarkAsChanged below makes the UI redraw it.
			_characterSprite.color = new Color(0.1f, 0.1f, 0.1f);
			if(_focusDot1 != null) {
				Destroy(_focusDot1);
				Destroy(_focusDot2);
				Destroy(_focusDot3);
				Destroy(_focusDot4);
			}
			Reset();
			_characterSprite.MarkAsChanged();
			// Shows the KO sprite at its saved scale and hides the attack marker at zero scale.
			_koSprite.transform.localScale		= _orignalKOScale;
			_attackSprite.transform.localScale	= new Vector3(0.0f, 0.0f, 0.0f);
			break;
		case ACTION_TYPE_ATTACK:
			actionType	= ACTION_TYPE_ATTACK;
			actionFrame	= 0;
			break;
		case ACTION_TYPE_AI_ATTACK:
			actionType	= ACTION_TYPE_AI_ATTACK;
			actionFrame	= 0;
			break;
		case ACTION_TYPE_DEATTACK:
			// Hides the attack marker through alpha instead of scale.
			_attackSprite.alpha	= 0f;
			_attackSprite.MarkAsChanged();
			break;
		case ACTION_TYPE_SHAKE_BE_ATTCK_SMALL:
			// Reuses the be-attacked shake but starts at frame 3, so the jitter runs for frames 3
			// to 10, eight frames instead of eleven.
			actionType	= ACTION_TYPE_SHAKE_BE_ATTCK;
			actionFrame	= 3;
			break;
		}
	}
}
