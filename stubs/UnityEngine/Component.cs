// Stand-in for Unity's Component (UnityEngine): a part attached to a GameObject.
using System;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject _gameObject;

		public GameObject gameObject {
			get { return _gameObject; }
		}

		public Transform transform {
			get { return _gameObject.transform; }
		}

		public override string name {
			get { return _gameObject.name; }
			set { _gameObject.name = value; }
		}

		// Unity 4's obsolete shortcut: stands for gameObject.active.
		public bool active {
			get { return _gameObject.active; }
			set { _gameObject.active = value; }
		}

		public ParticleSystem particleSystem {
			get { return GetComponent(typeof(ParticleSystem)) as ParticleSystem; }
		}

		public Component GetComponent(Type type) {
			return _gameObject.GetComponent(type);
		}

		public Component GetComponent(string type) {
			return _gameObject.GetComponent(type);
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return _gameObject.GetComponentsInChildren<T>();
		}

		// Called once when the component is added or cloned.
		internal virtual void Awoken() {
		}
	}
}
