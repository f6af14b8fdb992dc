/*
 * On click, closes the current message window without acting on its type.
 */
using UnityEngine;

public class MessageNOButton : MonoBehaviour {
	void OnClick() {
		Debug.Log ("MessageOKButton  enter");
		MessageWindow.GetInstance().Hide();
	}
}
