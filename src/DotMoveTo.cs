using UnityEngine;

/// <summary>
/// Logo dot: flies to its place in the logo, and on RampDown shrinks away and destroys itself.
/// </summary>
public class DotMoveTo : MonoBehaviour {

	private const int MOVE_FRAMES = 40;		// frames to reach the target
	private const int RAMP_DOWN_FRAMES = 20;	// frames to shrink to nothing

	private Vector3 _target;
	private int _moveFramesLeft = 0;
	private bool _rampDown = false;
	private int _rampDownFrame = 0;
	private Vector3 _rampDownScale;

	public void SetTarget(float x, float y, float z) {
		_target = new Vector3(x, y, z);
		_moveFramesLeft = MOVE_FRAMES;
	}

	public void RampDown() {
		_rampDown = true;
		_rampDownFrame = 0;
		_rampDownScale = transform.localScale;
	}

	// Update is called once per frame
	void Update () {
		// Each frame covers an equal share of the distance left, so it lands on the target.
		if (_moveFramesLeft > 0) {
			Vector3 pos = transform.localPosition;
			transform.localPosition = pos + (_target - pos) * (1.0f / _moveFramesLeft);
			_moveFramesLeft--;
		}

		if (_rampDown) {
			_rampDownFrame++;
			float amt = 1.0f - (float)_rampDownFrame / RAMP_DOWN_FRAMES;
			if (amt <= 0) {
				transform.localScale = new Vector3(0, 0, 0);
				_rampDown = false;
				Destroy(gameObject);
				return;
			}
			transform.localScale = _rampDownScale * amt;
		}
	}
}
