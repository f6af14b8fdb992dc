/*
 * Animates a sprite with two looping tweens that chain through iTween onComplete callbacks.
 * Sniff(true) bobs the sprite between its start position and 5 units above it. FadeInFinish and
 * FadeOutFinish pulse its local scale between two sizes. origPosition is captured in Start, so the
 * bob stays anchored to where the object sat at that moment.
 */
using UnityEngine;

public class WenHaoSniff : MonoBehaviour {

	float 				tweenTime;

	UISprite			_sprite;

	Vector3				scaleMin = new Vector3(120, 84, 1);
	Vector3				scaleMax = new Vector3(130, 91, 1);

	

	float 				rotateSpeed;

	Vector3				origPosition;
	
	bool				sniff;
	// Use this for initialization
	void Start () {
	
		tweenTime = 0.2f;

		rotateSpeed = 100f;

		_sprite = this.GetComponent(typeof(UISprite)) as UISprite;

		origPosition = transform.localPosition;

		sniff = false;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FadeInFinish() {
		// The scale pulse has no stop flag; once entered, it keeps alternating with FadeOutFinish.
		iTween.ScaleTo(gameObject, iTween.Hash(
			"scale", scaleMin, 
			"time", tweenTime, 
			"islocal", true,
			"onComplete", "FadeOutFinish", 
			"onCompleteTarget", gameObject));

	}

	void FadeOutFinish() {
		iTween.ScaleTo(gameObject, iTween.Hash(
			"scale", scaleMax, 
			"time", tweenTime, 
			"islocal", true,
			"onComplete", "FadeInFinish", 
			"onCompleteTarget", gameObject));

	}

	void MoveUpFinish() {
		// Setting sniff to false ends the loop here, after the running tween finishes, so the
		// object can stop at either end of the bob.
		if (!sniff) {
			return;
		}

		iTween.MoveTo(gameObject, iTween.Hash(
			"position", origPosition, 
			"time", tweenTime, 
			"islocal", true,
			"onComplete", "MoveDownFinish", 
			"onCompleteTarget", gameObject));
	}

	void MoveDownFinish() {
		if (!sniff) {
			return;
		}

		iTween.MoveTo(gameObject, iTween.Hash(
			"position", new Vector3(origPosition.x, origPosition.y+5, origPosition.z), 
			"time", tweenTime, 
			"islocal", true,
			"onComplete", "MoveUpFinish", 
			"onCompleteTarget", gameObject));
	}

	public void Sniff(bool f) {
		sniff = f;
		if (f) {
			iTween.MoveTo(gameObject, iTween.Hash(
				"position", new Vector3(origPosition.x, origPosition.y+5, origPosition.z), 
				"time", tweenTime, 
				"islocal", true,
				"onComplete", "MoveUpFinish", 
				"onCompleteTarget", gameObject));
		}

	}
}
