/*
 * Puts the given row and column into this object's UILabel text, for example "2,5"; if the object
 * has no label, nothing happens.
 */
using UnityEngine;

/// <summary>
/// 测试用格子：显示自己的坐标 "行,列"。
/// </summary>
public class CubeTestScript : MonoBehaviour {

	public void SetCoordinates(int row, int column) {
		UILabel label = GetComponent(typeof(UILabel)) as UILabel;
		if (label != null) {
			label.text = row + "," + column;
		}
	}
}
