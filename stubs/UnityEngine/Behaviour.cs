// Stand-in for Unity's Behaviour (UnityEngine): base of scripts and cameras; adds nothing here.
namespace UnityEngine {
	public class Behaviour : Component {
	}
}
