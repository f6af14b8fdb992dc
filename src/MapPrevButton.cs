using UnityEngine;

public class MapPrevButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnClick() 
	{
		// PlaySound
		MusicManager.GetInstance().PlaySE(19, 100, 2);

		MapPanel.GetInstance().NotifyPrevMapButtonClicked();
	}
}
