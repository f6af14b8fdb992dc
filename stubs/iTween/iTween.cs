// Stand-in for iTween: tweens of position, scale, rotation and renderer colour, moved linearly once a frame (60 a second).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType {
		linear,
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		spring,
		punch
	}

	enum Kind {
		Move,
		Scale,
		Rotate,
		Color
	}

	Kind _kind;
	bool _local;
	int _totalFrames;
	int _frames;
	bool _begun;
	Vector3 _fromVector;
	Vector3 _toVector;
	Color _fromColor;
	Color _toColor;
	string _onComplete;
	GameObject _onCompleteTarget;

	// Key, value, key, value...
	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, args, Kind.Move, "position");
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Launch(target, args, Kind.Scale, "scale");
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		Launch(target, args, Kind.Rotate, "rotation");
	}

	// Tweens the colour of the target's renderer material.
	public static void ColorTo(GameObject target, Hashtable args) {
		Launch(target, args, Kind.Color, "color");
	}

	// Keys in any case; time as int, float or double (1 s when missing). A running tween of the
	// same kind on the target is replaced.
	static void Launch(GameObject target, Hashtable args, Kind kind, string valueKey) {
		// Only time, islocal, the value key and the oncomplete keys are read. Keys such as delay
		// and easetype are ignored, unlike real iTween, which honours them.
		Dictionary<string, object> a = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args) {
			a[e.Key.ToString()] = e.Value;
		}
		foreach (iTween running in target.GetComponents<iTween>()) {
			if (running._kind == kind) {
				Host.DestroyNow(running);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween._kind = kind;
		float time = a.ContainsKey("time") ? Convert.ToSingle(a["time"]) : 1f;
		tween._totalFrames = (int)Math.Round(time * 60);
		tween._local = a.ContainsKey("islocal") && Convert.ToBoolean(a["islocal"]);
		if (kind == Kind.Color) {
			tween._toColor = a.ContainsKey(valueKey) ? (Color)a[valueKey] : new Color(1, 1, 1, 1);
		} else if (a.ContainsKey(valueKey)) {
			tween._toVector = (Vector3)a[valueKey];
		}
		tween._onComplete = a.ContainsKey("oncomplete") ? a["oncomplete"] as string : null;
		tween._onCompleteTarget = a.ContainsKey("oncompletetarget") ? a["oncompletetarget"] as GameObject : null;
	}

	Vector3 vector {
		get {
			switch (_kind) {
			case Kind.Move:
				return _local ? transform.localPosition : transform.position;
			case Kind.Scale:
				return transform.localScale;
			default:
				return _local ? transform.localEulerAngles : transform.eulerAngles;
			}
		}
		set {
			switch (_kind) {
			case Kind.Move:
				if (_local) {
					transform.localPosition = value;
				} else {
					transform.position = value;
				}
				break;
			case Kind.Scale:
				transform.localScale = value;
				break;
			default:
				if (_local) {
					transform.localEulerAngles = value;
				} else {
					transform.eulerAngles = value;
				}
				break;
			}
		}
	}

	void Update() {
		if (!_begun) {
			_begun = true;
			if (_kind == Kind.Color) {
				_fromColor = gameObject.renderer.material.color;
			} else {
				_fromVector = vector;
			}
		}
		++_frames;
		// Progress is frames over total frames with no easing, so every tween is linear whatever
		// EaseType is chosen, unlike real iTween, which eases by the easetype key.
		float t = _totalFrames <= 0 ? 1 : Math.Min(1, _frames / (float)_totalFrames);
		if (_kind == Kind.Color) {
			gameObject.renderer.material.color = new Color(_fromColor.r + (_toColor.r - _fromColor.r) * t,
				_fromColor.g + (_toColor.g - _fromColor.g) * t, _fromColor.b + (_toColor.b - _fromColor.b) * t,
				_fromColor.a + (_toColor.a - _fromColor.a) * t);
		} else {
			vector = _fromVector + (_toVector - _fromVector) * t;
		}
		if (t >= 1) {
			Destroy(this);
			if (!string.IsNullOrEmpty(_onComplete)) {
				GameObject receiver = _onCompleteTarget != null ? _onCompleteTarget : gameObject;
				receiver.SendMessage(_onComplete);
			}
		}
	}
}
