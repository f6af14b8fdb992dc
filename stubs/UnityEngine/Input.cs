// Stand-in for Unity's Input (UnityEngine): one simulated touch and key presses set by the host.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		static bool _touching;
		static Touch _touch;
		// 2: down during the next frame, 1: up during the frame after, 0: nothing.
		static readonly Dictionary<KeyCode, int> _keys = new Dictionary<KeyCode, int>();

		public static int touchCount {
			get { return _touching ? 1 : 0; }
		}

		public static Touch GetTouch(int index) {
			return _touch;
		}

		public static bool GetKeyDown(KeyCode key) {
			int state;
			return _keys.TryGetValue(key, out state) && state == 2;
		}

		public static bool GetKeyUp(KeyCode key) {
			int state;
			return _keys.TryGetValue(key, out state) && state == 1;
		}

		// touchCount is 1 and GetTouch(0) gives this touch until ClearTouch.
		public static void SetTouch(Vector2 position, TouchPhase phase) {
			_touch._position = position;
			_touch._phase = phase;
			_touching = true;
		}

		public static void ClearTouch() {
			_touching = false;
		}

		// GetKeyDown is true during the next frame, GetKeyUp during the frame after.
		public static void PressKey(KeyCode key) {
			_keys[key] = 2;
		}

		internal static void EndFrame() {
			foreach (KeyCode key in new List<KeyCode>(_keys.Keys)) {
				if (_keys[key] > 0) {
					_keys[key] = _keys[key] - 1;
				}
			}
		}

		internal static void Clear() {
			_touching = false;
			_touch = new Touch();
			_keys.Clear();
		}
	}
}
