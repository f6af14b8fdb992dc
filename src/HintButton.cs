/*
 * On click during play, it checks the corn balance, plays a sound, asks GameEngine for a hint,
 * deducts HINT_COST_CORNS and reports the use to Umeng.
 */
using UnityEngine;

public class HintButton : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick() {


	
		
		if(!GameEngine.GetInstance().GameTimePlaying()) {
			
			Debug.Log("ChuiButton OnClick   but not playing");
			return;
		}

		// Below the cost, the purchase prompt opens and no hint, sound or deduction follows.
		if(UserManager.GetInstance().Corns< UserManager.GetInstance().HINT_COST_CORNS) {
			MessageWindow.GetInstance().PurchaseGoldCorns();
			return;
		}

		MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_MGIC_ORIG, 100, 3);
		GameEngine.GetInstance().Hint();
		UserManager.GetInstance().UseCorns(UserManager.GetInstance().HINT_COST_CORNS);
		Umeng.GA.Use ("pHint", 1, 50);

		}
}
