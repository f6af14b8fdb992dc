// Stand-in for Umeng's analytics (GA): every event is printed instead of being reported.
using System.Globalization;

namespace Umeng {
	public class GA {
		public static void Use(string item, int amount, double price) {
			System.Console.Out.WriteLine("[GA] use " + item + " x" + amount + " price " + price.ToString(CultureInfo.InvariantCulture));
		}

		public static void FinishLevel(string level) {
			System.Console.Out.WriteLine("[GA] finish level " + level);
		}

		public static void FailLevel(string level) {
			System.Console.Out.WriteLine("[GA] fail level " + level);
		}
	}
}
