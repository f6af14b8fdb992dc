// Stand-in for NGUI's UIInput: a text field whose text the host types.
using UnityEngine;

public class UIInput : MonoBehaviour {
	public string text { get; set; } = "";
}
