/*
 * Button script whose click handler has an empty body, so clicks do nothing.
 */
using UnityEngine;

public class OptionsBackButton : MonoBehaviour {

	void OnClick () {
	}


}
