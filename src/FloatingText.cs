/*
 * Moves its object up by X_STEP local units each frame, fades its "textLabel" after frame 100, and
 * destroys the object once the frame count passes TOTAL_LAST_FRAMES.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour {

	private const int TOTAL_LAST_FRAMES = 200;
	private const int TOTAL_DISAPPEAR_FRAMES = 80;
	private int totalFrames;

	private int _frames;
	private UILabel _label;
	private float X_STEP = 0.6f;




	// Use this for initialization
	void Start () {

		totalFrames = TOTAL_LAST_FRAMES;
		_frames = 0;
		
		_label = (transform.FindChild("textLabel").GetComponent(typeof(UILabel)) as UILabel);











	}
	/// <summary>
	/// FloatingTextManager calls this right after Instantiate, before Start runs, and Start does
	/// not reset X_STEP, so the speed set here is kept.
	/// </summary>
	public void SetXStep(float f) {


		X_STEP = f;
	}


	// Update is called once per frame
	void Update () {

		_frames++;
		if (_frames > TOTAL_LAST_FRAMES) {
						Destroy(gameObject);
				}


	transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + X_STEP, transform.localPosition.z);

	if (_frames > 100) {
		// Alpha is multiplied by 0.9 each frame, so after 100 fading frames it is about 0.9^100,
		// roughly 0.00003, just before the object is destroyed.
		_label.alpha*=0.9f;
		
	}


	}
}
