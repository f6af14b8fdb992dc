// Stand-in for NGUI's UICamera: no raycasts; the host names the object that is pressed, released or clicked.
using UnityEngine;

public class UICamera : MonoBehaviour {
	public static void Press(GameObject go) {
		go.SendMessage("OnPress", true);
	}

	public static void Release(GameObject go) {
		go.SendMessage("OnPress", false);
	}

	public static void Click(GameObject go) {
		go.SendMessage("OnClick");
	}

	public static void Tap(GameObject go) {
		Press(go);
		Release(go);
		Click(go);
	}
}
