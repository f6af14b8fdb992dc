// Stand-in for Unity's Touch (UnityEngine): one finger's screen position and phase.
namespace UnityEngine {
	public struct Touch {
		internal Vector2 _position;
		internal TouchPhase _phase;

		public Vector2 position {
			get { return _position; }
		}

		public TouchPhase phase {
			get { return _phase; }
		}
	}
}
