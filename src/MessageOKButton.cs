/*
 * On click, closes the shared message window and then acts on the type of the window that was just
 * closed. It can start a new game at stage 1, open the store, show the coin purchase window, grant
 * 5000 coins and call a native rating routine, open a store link, or quit.
 */
using UnityEngine;

public class MessageOKButton : MonoBehaviour {
	
	private AndroidJavaClass jc;
	static AndroidJavaObject activity;
	static AndroidJavaRunnable cq;

	void OnClick() {
		Debug.Log ("MessageOKButton  enter");
		MessageWindow.GetInstance().Hide();
		// Type still holds its value after Hide, because Hide only destroys the window object.
		switch(MessageWindow.GetInstance().Type) {
		case MessageWindow.MESSAGE_WINDOW_NEW_GAME_CONFIRM: 
			UserManager.GetInstance().Stage	= 1;
			// Stage was just set to 1, and 1 % 8 == 1, so this branch always opens the map view.
			if(UserManager.GetInstance().Stage % 8 == 1) {
				UIManager.GetInstance().ShowView(UIManager.VIEW_MAP);
			} else {
				UIManager.GetInstance().ShowView(UIManager.VIEW_GAME);	
			}
			break;
		case MessageWindow.MESSAGE_WINDOW_BUY_CORNS_CONFIRM:
			UIManager.GetInstance().ShowView(UIManager.VIEW_STORE);	
			break;
		case MessageWindow.MESSAGE_WINDOW_PURCHASE_IN_GAME:
			// Replaces the closed dialog with the purchase window, which sets its own type.
			MessageWindow.GetInstance().PurchaseGoldCorns();
			break;
		case MessageWindow.MESSAGE_WINDOW_CUSTOMER_REVIEW:
			UserManager.GetInstance().NotifiedForReview = true;
			UserManager.GetInstance().AddCorns(5000);
			// The Java call runs on the Android activity's UI thread through runOnUiThread, and
			// these calls work only in an Android player.
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
				{
				    using (AndroidJavaClass cls_AdMobUnityActivity =
				        new AndroidJavaClass("com.mq.JQCN.nearme.gamecenter.AdMobUnityActivity"))
				    {
				        cls_AdMobUnityActivity.CallStatic("UserRate",activity);
				    }
				}));
			break;
		case MessageWindow.MESSAGE_WINDOW_WATCH_VIDEO:
			break;
		case MessageWindow.MESSAGE_WINDOW_SJQ2:
			Application.OpenURL("itms-apps://itunes.apple.com/app/idAPP_STORE_ID");
			break;
		case MessageWindow.MESSAGE_WINDOW_QUIT_GAME:
			Application.Quit();
			break;
		}
	}
}
