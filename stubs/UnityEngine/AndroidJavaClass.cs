// Stand-in for Unity's AndroidJavaClass (UnityEngine, Android bridge): a proxy of an Android class, found by name.
namespace UnityEngine {
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}
