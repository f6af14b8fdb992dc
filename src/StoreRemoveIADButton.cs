using UnityEngine;

public class StoreRemoveIADButton : MonoBehaviour 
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
		// Returns quietly, with no warning, while a purchase is pending.
		if (IAPConnection.GetInstance().Purchasing)
		{
			return;
		}
	}
}
