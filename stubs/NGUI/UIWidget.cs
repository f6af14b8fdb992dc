// Stand-in for NGUI's UIWidget: colour, alpha and depth of a drawable; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);
	public int depth;

	// The colour's alpha.
	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}

	public void MakePixelPerfect() {
	}

	public void MarkAsChanged() {
	}
}
