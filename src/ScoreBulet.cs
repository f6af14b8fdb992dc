/*
 * SetScore arms the flight; Update then moves the object each frame and passes the score on at the
 * last frame.
 */
using UnityEngine;

/// <summary>
/// 分数子弹：从消除的宝石飞出一小段，然后把分数加到 GameView（飘出 "+n"）并销毁自己。
/// </summary>
public class ScoreBulet : MonoBehaviour {

	private const int FLY_FRAMES = 20;		// 飞行帧数
	private const float FLY_STEP = 2.0f;	// 每帧向上移动的距离

	private int _score;
	private bool _flying = false;
	private int _frame = 0;

	public void SetScore(int score) {
		_score = score;
		_flying = true;
		_frame = 0;
	}

	// Update is called once per frame
	void Update () {
		if (!_flying) {
			return;
		}
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(pos.x, pos.y + FLY_STEP, pos.z);

		_frame++;
		// After 20 frames of 2 units each, the object has risen 40 units. If no GameView exists,
		// the score is dropped but the object is still destroyed.
		if (_frame >= FLY_FRAMES) {
			_flying = false;
			if (GameView.GetInstance() != null) {
				GameView.GetInstance().AddScoreByCombo(_score);
			}
			Destroy(gameObject);
		}
	}
}
