// Stand-in for Unity's Screen (UnityEngine): a 640 x 1136 phone screen unless the host sets another size.
namespace UnityEngine {
	public static class Screen {
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
	}
}
