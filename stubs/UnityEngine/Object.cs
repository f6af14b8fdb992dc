// Stand-in for Unity's Object (UnityEngine): base of scene objects; a destroyed object compares equal to null.
namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string _name;

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		public static bool operator ==(Object x, Object y) {
			bool xNull = (object)x == null || x.destroyed;
			bool yNull = (object)y == null || y.destroyed;
			if (xNull || yNull) {
				return xNull && yNull;
			}
			return (object)x == (object)y;
		}

		public static bool operator !=(Object x, Object y) {
			return !(x == y);
		}

		public static implicit operator bool(Object exists) {
			return exists != null;
		}

		public override string ToString() {
			return name;
		}

		public static Object Instantiate(Object original) {
			return Cloner.Clone(original);
		}

		// Takes effect at the end of the current frame (or of the next frame when called between frames).
		public static void Destroy(Object obj) {
			Host.DestroyLater(obj);
		}
	}
}
