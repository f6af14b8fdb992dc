using UnityEngine;

/// <summary>
/// 提示标记：显示在提示的宝石上，箭头指向要移动的方向，过一会儿自动移走。
/// </summary>
public class GameHint : MonoBehaviour {

	private const int SHOW_FRAMES = 120;	// 显示两秒（60帧/秒）

	private static GameHint _instance;

	private int _showFrames = 0;

	// Use this for initialization
	void Start () {
		_instance = this;
		Park();
	}

	public static GameHint GetInstance() {
		return _instance;
	}

	// Update is called once per frame
	void Update () {
		if (_showFrames > 0) {
			_showFrames--;
			if (_showFrames == 0) {
				Park();
			}
		}
	}

	// 放到 (x, y) 格子上（与 GameEngine 放宝石的位置相同），箭头向上为 0 度
	public void Show(int x, int y, int direction) {
		Vector3 pos = GameEngine.GetInstance().GetCubePosition(x, y);
		transform.localPosition = new Vector3(pos.x, pos.y, -2);

		// 绕 z 轴旋转：左 90 度，下 180 度，右 270 度
		float half = 0.7071068f;
		switch (direction) {
		case GameEngine.HINT_DRECTION_LEFT:
			transform.localRotation = new Quaternion(0, 0, half, half);
			break;
		case GameEngine.HINT_DRECTION_DOWN:
			transform.localRotation = new Quaternion(0, 0, 1, 0);
			break;
		case GameEngine.HINT_DRECTION_RIGHT:
			transform.localRotation = new Quaternion(0, 0, -half, half);
			break;
		default:
			transform.localRotation = new Quaternion(0, 0, 0, 1);
			break;
		}
		_showFrames = SHOW_FRAMES;
	}

	// 移到屏幕外
	private void Park() {
		transform.localPosition = new Vector3(0, 2000, -2);
	}
}
