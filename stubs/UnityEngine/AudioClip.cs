// Stand-in for Unity's AudioClip (UnityEngine): a named placeholder, no sound data.
namespace UnityEngine {
	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}
}
