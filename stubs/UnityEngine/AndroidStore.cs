// Stand-in for the Android store behind the game's own Android class (UnityEngine): billing answers by message, rating page only logs.
namespace UnityEngine {
	public static class AndroidStore {
		// False: every purchase is answered unpaid. Only tests set it.
		public static bool answerPaid;

		// Two frames later the answer goes to GameEngine.PurchaseCorns, as the Android side's message would.
		internal static void Purchase(string id) {
			System.Console.Out.WriteLine("[store] purchase " + id);
			string answer = answerPaid ? id : "FAIL";
			Host.Later(2, () => {
				GameObject engine = GameObject.Find("GameEngine");
				if (engine != null) {
					engine.SendMessage("PurchaseCorns", answer);
				}
			});
		}

		internal static void OpenRatingPage() {
			System.Console.Out.WriteLine("[store] rating page would open");
		}
	}
}
