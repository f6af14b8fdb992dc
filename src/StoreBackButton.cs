using UnityEngine;

public class StoreBackButton : MonoBehaviour 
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
		// Goes through the fading view switch rather than swapping views directly.
		UIManager.GetInstance().ShowView(UIManager.VIEW_MAIN);
	}
}
