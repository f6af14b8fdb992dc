using UnityEngine;

public class PurchaseRestoreButton : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnClick() 
	{
		// Restore is blocked too while a purchase is pending.
		if (IAPConnection.GetInstance().Purchasing)
		{
			MessageWindow.GetInstance().ShowWarning("正在处理上一次购买请求，请稍候！");
			return;
		}

		IAPConnection.GetInstance().RestorePurchaseEx();
	}
}
