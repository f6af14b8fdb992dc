// Stand-in for Unity's Coroutine (UnityEngine): a running IEnumerator owned by a script, advanced by the host.
using System.Collections;

namespace UnityEngine {
	public class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal int resumeFrame;
		internal Coroutine waitingFor;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		// Runs to the next yield and works out when to resume.
		internal void Advance(int currentFrame) {
			waitingFor = null;
			if (!routine.MoveNext()) {
				done = true;
				return;
			}
			object yielded = routine.Current;
			WaitForSeconds wait = yielded as WaitForSeconds;
			resumeFrame = currentFrame + 1;
			if (wait != null) {
				resumeFrame = currentFrame + System.Math.Max(1, (int)System.Math.Round(wait.seconds * 60));
			}
			waitingFor = yielded as Coroutine;
		}
	}
}
