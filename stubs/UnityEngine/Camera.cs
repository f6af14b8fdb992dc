// Stand-in for Unity's Camera (UnityEngine): holds its orthographic size; renders nothing.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 1;
	}
}
