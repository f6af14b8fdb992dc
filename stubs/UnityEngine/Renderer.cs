// Stand-in for Unity's Renderer (UnityEngine): holds a material; draws nothing.
namespace UnityEngine {
	public class Renderer : Component {
		Material _material;

		public Material material {
			get {
				if (_material == null) {
					_material = new Material();
				}
				return _material;
			}
		}
	}
}
