// Stand-in for Unity's Material (UnityEngine): only a colour.
namespace UnityEngine {
	public class Material : Object {
		public Color color = new Color(1, 1, 1, 1);
	}
}
