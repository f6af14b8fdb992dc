// Stand-in for Unity's Time (UnityEngine): frames counted by the host, a fixed 1/60 s each.
namespace UnityEngine {
	public static class Time {
		public static float deltaTime {
			get { return 1f / 60f; }
		}

		public static int frameCount { get; internal set; }

		public static float time {
			get { return frameCount / 60f; }
		}
	}
}
