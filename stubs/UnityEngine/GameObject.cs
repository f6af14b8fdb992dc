// Stand-in for Unity's GameObject (UnityEngine): plain object model with components, no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool isPrefab;
		bool _activeSelf = true;
		Transform _transform;

		public GameObject(string name) {
			this.name = name;
			_transform = new Transform();
			_transform._gameObject = this;
			components.Add(_transform);
			Host.Register(this);
		}

		public Transform transform {
			get { return _transform; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		// Unity 4's obsolete property: reads as activeInHierarchy, writes as SetActive.
		public bool active {
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public bool activeInHierarchy {
			get {
				if (!_activeSelf) {
					return false;
				}
				Transform parent = _transform.parent;
				return (object)parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		internal bool activeSelfValue {
			get { return _activeSelf; }
		}

		public void SetActive(bool value) {
			_activeSelf = value;
		}

		// Unity 4's shortcut: the Renderer of this object, one is added when there is none.
		public Renderer renderer {
			get {
				Renderer r = GetComponent(typeof(Renderer)) as Renderer;
				return r != null ? r : AddComponent(typeof(Renderer)) as Renderer;
			}
		}

		public Component AddComponent(Type componentType) {
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(req.requiredComponent) == null) {
					AddComponent(req.requiredComponent);
				}
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (!isPrefab) {
				c.Awoken();
			}
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		internal void Attach(Component c) {
			c._gameObject = this;
			components.Add(c);
			if (!isPrefab) {
				Host.Register(c);
			}
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type) {
			Type t = Messages.TypeByName(type);
			return t == null ? null : GetComponent(t);
		}

		public T GetComponent<T>() where T : Component {
			return GetComponent(typeof(T)) as T;
		}

		public Component[] GetComponents() {
			return components.ToArray();
		}

		public T[] GetComponents<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T) {
					found.Add((T)c);
				}
			}
			return found.ToArray();
		}

		// Self and every descendant, active or not.
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found) where T : Component {
			found.AddRange(go.GetComponents<T>());
			for (int i = 0; i < go.transform.childCount; ++i) {
				Collect(go.transform.GetChild(i).gameObject, found);
			}
		}

		// Calls the method on every script of this object that has it; nothing when none has it
		// or the object is inactive or destroyed.
		public void SendMessage(string name, object arg = null) {
			if (destroyed || !activeInHierarchy) {
				return;
			}
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour && !c.destroyed) {
					Messages.Invoke(c, name, arg, arg != null);
				}
			}
		}

		// Active scene objects only.
		public static GameObject Find(string name) {
			foreach (GameObject go in Host.objects) {
				if (go.name == name && !go.destroyed && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}
	}
}
