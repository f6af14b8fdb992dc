// Stand-in for Unity's Debug (UnityEngine): Log prints the message to standard output.
namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) {
			System.Console.Out.WriteLine(message);
		}
	}
}
