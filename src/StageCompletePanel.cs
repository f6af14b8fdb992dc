using UnityEngine;

/// <summary>
/// 过关面板：Show(true) 显示内容，Show(false) 隐藏内容。
/// 只切换子对象，自己保持 active（GameView 的缩放动画和 GetInstance 不受影响）。
/// </summary>
public class StageCompletePanel : MonoBehaviour {

	private static StageCompletePanel _instance;

	// Use this for initialization
	void Start () {
		_instance = this;
	}

	public static StageCompletePanel GetInstance() {
		return _instance;
	}

	public void Show(bool show) {
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.active = show;
		}
	}
}
