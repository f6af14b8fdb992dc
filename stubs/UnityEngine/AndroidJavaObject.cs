// Stand-in for Unity's AndroidJavaObject (UnityEngine, Android bridge): a proxy of an Android object; here the
// activity (runOnUiThread runs the code now, ExitGame quits) or the game's own Android class (store billing, rating page).
using System;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		internal const string PLAYER_CLASS = "com.unity3d.player.UnityPlayer";
		internal const string ACTIVITY = "currentActivity";
		internal readonly string className;

		internal AndroidJavaObject(string className) {
			this.className = className;
		}

		public void Call(string methodName, params object[] args) {
			if (className == ACTIVITY && methodName == "runOnUiThread" && args.Length > 0) {
				AndroidJavaRunnable runnable = args[0] as AndroidJavaRunnable;
				if (runnable != null) {
					runnable();
				}
			}
		}

		public void CallStatic(string methodName, params object[] args) {
			if (methodName == "ExitGame") {
				Application.Quit();
			} else if (className == PLAYER_CLASS || className == ACTIVITY) {
				return;
			} else if (methodName == "PurchaseItem" && args.Length > 1) {
				AndroidStore.Purchase(args[1] as string);
			} else if (methodName == "UserRate") {
				AndroidStore.OpenRatingPage();
			}
		}

		public FieldType GetStatic<FieldType>(string fieldName) {
			if (className == PLAYER_CLASS && fieldName == ACTIVITY) {
				object activity = new AndroidJavaObject(ACTIVITY);
				if (activity is FieldType) {
					return (FieldType)activity;
				}
			}
			return default(FieldType);
		}

		public void Dispose() {
		}
	}
}
