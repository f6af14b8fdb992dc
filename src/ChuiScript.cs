using UnityEngine;

/// <summary>
/// 锤子标记：GameCube / GameCubeBackground 把它移到选中的格子上，GameEngine 关闭锤子模式时移走。
/// </summary>
public class ChuiScript : MonoBehaviour {

	private static ChuiScript _instance;

	// Use this for initialization
	void Start () {
		_instance = this;
	}

	public static ChuiScript GetInstance() {
		return _instance;
	}
}
