/*
 * Holds the stage number last given to SetStage in a private field.
 */
using UnityEngine;

/// <summary>
/// 下一关面板：记住面板显示的关卡号。
/// </summary>
public class NextStageClick : MonoBehaviour {

	private int _stage;

	public void SetStage(int stage) {
		_stage = stage;
	}
}
