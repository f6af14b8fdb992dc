// Stand-in for Unity's WaitForSeconds (UnityEngine): a coroutine pause, counted in frames at 60 a second.
namespace UnityEngine {
	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
