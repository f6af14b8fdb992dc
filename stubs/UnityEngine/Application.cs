// Stand-in for Unity's Application (UnityEngine): level loading and quitting go to the host; OpenURL only logs.
namespace UnityEngine {
	public static class Application {
		public static int targetFrameRate { get; set; } = -1;

		// Replaces the scene with the one the host registered as index, at the end of the frame.
		public static void LoadLevel(int index) {
			Host.RequestLoad(index);
		}

		public static void Quit() {
			Host.QuitRequested = true;
		}

		public static void OpenURL(string url) {
			System.Console.Out.WriteLine("[url] " + url);
		}
	}
}
