// Stand-in for NGUI's UIPanel: a group of widgets with a clip rectangle (x, y centre; z, w size).
using UnityEngine;

public class UIPanel : MonoBehaviour {
	public Vector4 clipRange;
}
