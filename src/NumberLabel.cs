using UnityEngine;

/// <summary>
/// 数字标签（GameView 只用作字段类型）。
/// </summary>
public class NumberLabel : MonoBehaviour {
}
