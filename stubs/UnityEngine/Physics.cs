// Stand-in for Unity's Physics (UnityEngine): only the gravity value; no simulation.
namespace UnityEngine {
	public static class Physics {
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
	}
}
