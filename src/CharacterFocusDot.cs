/*
 * Moves a dot around the edge of a 139 by 99 rectangle in its parent's local space, 3 units per
 * frame. It turns at each corner in the order up, right, down, left. SetDirection picks the edge
 * it starts on, and Update moves and turns it.
 */
using UnityEngine;

public class CharacterFocusDot : MonoBehaviour {
	public const int DIRECTION_UP = 1;
	public const int DIRECTION_DOWN = 2;
	public const int DIRECTION_RIGHT = 3;
	public const int DIRECTION_LEFT = 4;
	
	private int direction;
	
	private float speed;
	
	// Use this for initialization
	void Start () {
		speed = 3;
	}
	
	public void SetDirection(int d) {
		direction	= d;
	}
	
	// Update is called once per frame
	void Update () {
		switch(direction) {
		case DIRECTION_UP:
			// Snaps to y 99 when the next step would reach or pass it. From y 97, 97 >= 96, so the
			// dot lands on 99 instead of 100.
			if(transform.localPosition.y >= 99.0f - speed) {
				transform.localPosition = new Vector3(transform.localPosition.x, 99.0f, transform.localPosition.z);
				direction = DIRECTION_RIGHT;
			} else {
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + speed, transform.localPosition.z);
			}
			break;
		case DIRECTION_RIGHT:
			// Same look-ahead snap for the right edge at x 139.
			if(transform.localPosition.x >= 139.0f - speed) {
				transform.localPosition = new Vector3(139.0f, transform.localPosition.y, transform.localPosition.z);
				direction = DIRECTION_DOWN;
			} else {
				transform.localPosition = new Vector3(transform.localPosition.x + speed, transform.localPosition.y, transform.localPosition.z);
			}
			break;
		case DIRECTION_DOWN:
			// Down and left are checked only after overshooting below zero. Stepping down from 99
			// reaches 0, then goes to -3 for one frame, and only then snaps to 0 and turns.
			if(transform.localPosition.y < 0.0f) {
				transform.localPosition = new Vector3(transform.localPosition.x, 0.0f, transform.localPosition.z);
				direction = DIRECTION_LEFT;
			} else {
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - speed, transform.localPosition.z);
			}
			break;
		case DIRECTION_LEFT:
			// Same overshoot then snap on the left edge: x falls to a negative value for one frame
			// before it is set to 0.
			if(transform.localPosition.x < 0.0f) {
				transform.localPosition = new Vector3(0.0f, transform.localPosition.y, transform.localPosition.z);
				direction = DIRECTION_UP;
			} else {
				transform.localPosition = new Vector3(transform.localPosition.x - speed, transform.localPosition.y, transform.localPosition.z);
			}
			break;
		}
	}
}
