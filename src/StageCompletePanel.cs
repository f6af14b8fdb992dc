using UnityEngine;

/// <summary>
/// 达到目标分数的面板：Show(true) 显示内容，Show(false) 隐藏内容，开始时隐藏。
/// 只切换子对象，自己保持 active，所以 GetInstance 一直有效。
/// </summary>
public class StageCompletePanel : MonoBehaviour {

	private static StageCompletePanel _instance;

	// Use this for initialization
	void Start () {
		_instance = this;
		Show(false);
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
