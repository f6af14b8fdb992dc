/*
 * Toggles GameEngine.ChuiMode on click and greys its "Background" sprite each frame while that
 * mode is on. Turning the mode on needs enough corns.
 */
using UnityEngine;



public class ChuiButton : MonoBehaviour {

	

	private UIImageButton button;



	private UISlicedSprite sprite;





	// Use this for initialization
	void Start () {
				button = GetComponent(typeof(UIImageButton)) as UIImageButton;
				sprite = (transform.FindChild("Background").GetComponent(typeof(UISlicedSprite)) as UISlicedSprite);





	}


		/// <summary>
		/// Polled every frame, so the tint follows ChuiMode however it was changed: white when off,
		/// half-grey when on.
		/// </summary>
		void Update() {

				if (!GameEngine.GetInstance ().ChuiMode) {

						sprite.color = new Color (1f, 1f, 1f, 1.0f);

				} else {

						sprite.color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
				}

		

		}
	
	void OnClick() {
				
	
		// Clicks outside active play time are ignored, whether they would turn the mode on or off.
		if(!GameEngine.GetInstance().GameTimePlaying()) {
			
			Debug.Log("ChuiButton OnClick   but not playing");
						return;
				}
	
		

		if (GameEngine.GetInstance ().ChuiMode) {
			
						GameEngine.GetInstance().ChuiMode = false;

				} else {
			// Below CHUI_COST_CORNS a purchase prompt opens and the mode stays off. Turning the
			// mode off needs no balance check.
			if(UserManager.GetInstance().Corns< UserManager.GetInstance().CHUI_COST_CORNS) {
				MessageWindow.GetInstance().PurchaseGoldCorns();
				return;
			}
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_USE_CORNS, 100, 2);

						GameEngine.GetInstance().ChuiMode = true;
				}


	}


	
	
}
