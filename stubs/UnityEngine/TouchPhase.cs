// Stand-in for Unity's TouchPhase (UnityEngine): the stages of a touch.
namespace UnityEngine {
	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}
}
