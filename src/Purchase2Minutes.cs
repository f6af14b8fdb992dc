using UnityEngine;

public class Purchase2Minutes : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnClick() {
		// Refuses a new purchase while an earlier one is still pending and warns the player.
		if (IAPConnection.GetInstance().Purchasing)
		{
			MessageWindow.GetInstance().ShowWarning("正在处理上一次购买请求，请稍候！");
			return;
		}

		IAPConnection.GetInstance().Buy2Min();
	}
}
