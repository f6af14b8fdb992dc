// Stand-in for Unity's AndroidJavaRunnable (UnityEngine, Android bridge): code handed to the activity's UI thread.
namespace UnityEngine {
	public delegate void AndroidJavaRunnable();
}
