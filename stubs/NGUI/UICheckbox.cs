// Stand-in for NGUI's UICheckbox: a click toggles it; every change sends functionName to eventReceiver.
using UnityEngine;

public class UICheckbox : MonoBehaviour {
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool _checked = true;

	public bool isChecked {
		get { return _checked; }
		set {
			if (_checked == value) {
				return;
			}
			_checked = value;
			GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
			if (!string.IsNullOrEmpty(functionName)) {
				receiver.SendMessage(functionName, value);
			}
		}
	}

	void OnClick() {
		isChecked = !isChecked;
	}
}
