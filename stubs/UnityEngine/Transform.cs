// Stand-in for Unity's Transform (UnityEngine): hierarchy, position and scale; rotation kept as Euler angles.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles { get; set; }

		// Setting the parent keeps the local values. Under a prefab the object becomes part of the prefab.
		public Transform parent {
			get { return _parent; }
			set {
				for (Transform p = value; (object)p != null; p = p._parent) {
					if (p == this) {
						return;
					}
				}
				if ((object)_parent != null) {
					_parent.children.Remove(this);
				}
				_parent = value;
				if ((object)value != null) {
					value.children.Add(this);
					if (value.gameObject.isPrefab && !gameObject.isPrefab) {
						Host.MarkPrefab(gameObject);
					}
				}
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public int GetChildCount() {
			return children.Count;
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		// A direct child by name, or a path of names separated by '/'; inactive children count.
		public Transform Find(string name) {
			Transform current = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform child in current.children) {
					if (child.name == part) {
						next = child;
						break;
					}
				}
				if (next == null) {
					return null;
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name) {
			return Find(name);
		}

		Vector3 worldScale {
			get {
				if ((object)_parent == null) {
					return localScale;
				}
				Vector3 s = _parent.worldScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		// World position: follows the parents' positions and scales (rotation ignored).
		public Vector3 position {
			get {
				if ((object)_parent == null) {
					return localPosition;
				}
				Vector3 p = _parent.position;
				Vector3 s = _parent.worldScale;
				return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
			}
			set {
				if ((object)_parent == null) {
					localPosition = value;
					return;
				}
				Vector3 p = _parent.position;
				Vector3 s = _parent.worldScale;
				localPosition = new Vector3(Divide(value.x - p.x, s.x), Divide(value.y - p.y, s.y), Divide(value.z - p.z, s.z));
			}
		}

		static float Divide(float a, float b) {
			return b == 0 ? 0 : a / b;
		}

		public Quaternion localRotation {
			get { return Quaternion.Euler(localEulerAngles.x, localEulerAngles.y, localEulerAngles.z); }
			set { localEulerAngles = value.eulerAngles; }
		}

		// World Euler angles: the parents' angles added up.
		public Vector3 eulerAngles {
			get { return (object)_parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = (object)_parent == null ? value : value - _parent.eulerAngles; }
		}

		public void Rotate(Vector3 eulerAngles) {
			localEulerAngles = localEulerAngles + eulerAngles;
		}

		public void Rotate(Vector3 axis, float angle) {
			localEulerAngles = localEulerAngles + axis.normalized * angle;
		}

		public void RotateAround(Vector3 axis, float angle) {
			Rotate(axis, angle);
		}

		// Turns the world position about the point and the object itself about the axis.
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Vector3 k = axis.normalized;
			Vector3 v = position - point;
			double rad = angle * Math.PI / 180.0;
			float c = (float)Math.Cos(rad);
			float s = (float)Math.Sin(rad);
			float dot = k.x * v.x + k.y * v.y + k.z * v.z;
			Vector3 cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
			position = point + v * c + cross * s + k * (dot * (1 - c));
			Rotate(axis, angle);
		}

		public void Translate(Vector3 translation) {
			position = position + translation;
		}
	}
}
