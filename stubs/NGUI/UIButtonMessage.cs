// Stand-in for NGUI's UIButtonMessage: on click, sends functionName to target (its own object when none).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick() {
		GameObject receiver = target != null ? target : gameObject;
		if (!string.IsNullOrEmpty(functionName)) {
			receiver.SendMessage(functionName);
		}
	}
}
