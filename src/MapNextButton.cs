using UnityEngine;

public class MapNextButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnClick() 
	{
		// PlaySound
		MusicManager.GetInstance().PlaySE(19, 100, 2);

		MapPanel.GetInstance().NotifyNextMapButtonClicked();
	}
}
