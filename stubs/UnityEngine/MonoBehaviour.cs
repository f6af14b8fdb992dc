// Stand-in for Unity's MonoBehaviour (UnityEngine): script base; messages by name, coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal override void Awoken() {
			Messages.Invoke(this, "Awake", null, false);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Host.StartCoroutine(this, routine);
		}

		// Finds the IEnumerator method by name (private and inherited included).
		public Coroutine StartCoroutine(string methodName) {
			MethodInfo m = Messages.Find(GetType(), methodName, 0);
			if (m == null) {
				return null;
			}
			IEnumerator routine = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null) as IEnumerator;
			return routine == null ? null : Host.StartCoroutine(this, routine);
		}
	}
}
