// Stand-in for NGUI's UIImageButton: the sprite names a button shows when normal, hovered and pressed.
using UnityEngine;

public class UIImageButton : MonoBehaviour {
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}
