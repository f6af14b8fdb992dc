// Part of the Unity engine stand-in (UnityEngine): the host's side of the engine - scenes, prefabs and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Host {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> _scripts = new List<MonoBehaviour>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<Object> _toDestroy = new List<Object>();
		static readonly List<KeyValuePair<int, Action>> _later = new List<KeyValuePair<int, Action>>();
		static readonly Dictionary<int, Action> _scenes = new Dictionary<int, Action>();
		static int _pendingLoad = -1;
		static bool _inFrame;

		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(int index, Action build) {
			_scenes[index] = build;
		}

		// Now: every scene object goes, with its coroutines and tweens; then the scene is built.
		public static void LoadScene(int index) {
			Action build;
			if (!_scenes.TryGetValue(index, out build)) {
				throw new InvalidOperationException("scene " + index + " is not registered");
			}
			ClearScene();
			build();
		}

		static void ClearScene() {
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
			}
			objects.Clear();
			_scripts.Clear();
			_coroutines.Clear();
			_toDestroy.Clear();
		}

		internal static void RequestLoad(int index) {
			if (_inFrame) {
				_pendingLoad = index;
			} else {
				LoadScene(index);
			}
		}

		// Forgets everything: scene objects, prefabs, scenes, input, quit flag, pending loads.
		public static void Reset() {
			ClearScene();
			_scenes.Clear();
			_later.Clear();
			_pendingLoad = -1;
			_inFrame = false;
			QuitRequested = false;
			Input.Clear();
			Time.frameCount = 0;
		}

		// Takes the object and its children out of the scene: never updated, never found, no Start.
		public static void MakePrefab(GameObject go) {
			go.transform.parent = null;
			MarkPrefab(go);
		}

		internal static void MarkPrefab(GameObject go) {
			go.isPrefab = true;
			objects.Remove(go);
			foreach (Component c in go.components) {
				_scripts.Remove(c as MonoBehaviour);
			}
			_coroutines.RemoveAll(co => co.owner.gameObject == go);
			foreach (Transform child in go.transform.children) {
				MarkPrefab(child.gameObject);
			}
		}

		public static void ApplicationPause(bool paused) {
			foreach (GameObject go in objects.ToArray()) {
				go.SendMessage("OnApplicationPause", paused);
			}
		}

		// The scene's root objects, active and inactive, in creation order.
		public static List<GameObject> Roots() {
			return objects.FindAll(go => (object)go.transform.parent == null);
		}

		public static void RunSeconds(float seconds) {
			Step((int)Math.Round(seconds * 60));
		}

		public static void Step(int frames) {
			for (int i = 0; i < frames; ++i) {
				Step();
			}
		}

		// One frame: Start (scripts not yet started), Update, OnGUI, coroutines, delayed calls,
		// destroys, a requested level load; then input edges are cleared and the frame is counted.
		public static void Step() {
			_inFrame = true;
			try {
				MonoBehaviour[] scripts = _scripts.ToArray();
				foreach (MonoBehaviour s in scripts) {
					if (!s.started && Live(s)) {
						s.started = true;
						Messages.Invoke(s, "Start", null, false);
					}
				}
				foreach (MonoBehaviour s in scripts) {
					if (s.started && Live(s)) {
						Messages.Invoke(s, "Update", null, false);
					}
				}
				foreach (MonoBehaviour s in scripts) {
					if (s.started && Live(s)) {
						Messages.Invoke(s, "OnGUI", null, false);
					}
				}
				foreach (Coroutine co in _coroutines.ToArray()) {
					if (!co.done && !Live(co.owner)) {
						co.done = true;
					}
					if (!co.done && Time.frameCount >= co.resumeFrame && (co.waitingFor == null || co.waitingFor.done)) {
						co.Advance(Time.frameCount);
					}
				}
				_coroutines.RemoveAll(co => co.done);
				foreach (KeyValuePair<int, Action> later in _later.ToArray()) {
					if (later.Key <= Time.frameCount) {
						_later.Remove(later);
						later.Value();
					}
				}
				while (_toDestroy.Count > 0) {
					Object obj = _toDestroy[0];
					_toDestroy.RemoveAt(0);
					DestroyNow(obj);
				}
				if (_pendingLoad >= 0) {
					int index = _pendingLoad;
					_pendingLoad = -1;
					LoadScene(index);
				}
			} finally {
				_inFrame = false;
				Input.EndFrame();
				Time.frameCount = Time.frameCount + 1;
			}
		}

		static bool Live(MonoBehaviour s) {
			GameObject go = s.gameObject;
			return !s.destroyed && !go.destroyed && !go.isPrefab && go.activeInHierarchy;
		}

		internal static void Register(GameObject go) {
			objects.Add(go);
		}

		internal static void Register(Component c) {
			MonoBehaviour s = c as MonoBehaviour;
			if (s != null) {
				_scripts.Add(s);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine(owner, routine);
			co.Advance(_inFrame ? Time.frameCount : Time.frameCount - 1);
			if (!co.done) {
				_coroutines.Add(co);
			}
			return co;
		}

		// Runs the action in the frame that is frames ahead of this one.
		internal static void Later(int frames, Action action) {
			_later.Add(new KeyValuePair<int, Action>(Time.frameCount + frames, action));
		}

		internal static void DestroyLater(Object obj) {
			if ((object)obj != null && !obj.destroyed && !_toDestroy.Contains(obj)) {
				_toDestroy.Add(obj);
			}
		}

		// Destroys at once: a GameObject with its children and components, or one component.
		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) {
				return;
			}
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray()) {
					DestroyNow(child.gameObject);
				}
				go.transform.parent = null;
				foreach (Component part in go.components) {
					part.destroyed = true;
					_scripts.Remove(part as MonoBehaviour);
				}
				objects.Remove(go);
			} else if (c != null) {
				if (c is Transform) {
					return;
				}
				c.gameObject.components.Remove(c);
				_scripts.Remove(c as MonoBehaviour);
			}
			obj.destroyed = true;
		}
	}
}
