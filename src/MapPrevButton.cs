/*
 * Button script that plays a sound effect and then switches the map panel back to the first map.
 */
using UnityEngine;

public class MapPrevButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnClick() 
	{
		// PlaySound
		MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_USE_CORNS, 100, 2);

		MapPanel.GetInstance().NotifyPrevMapButtonClicked();
	}
}
