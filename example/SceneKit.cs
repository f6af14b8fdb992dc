using System;
using UnityEngine;

/// <summary>
/// Building blocks of the example's scenes: objects with components, NGUI widgets, buttons and
/// prefabs. Sprites and fonts are blank placeholders named after what they stand for.
/// </summary>
public static class SceneKit {

	public static GameObject Root(string name, params Type[] components) {
		return Obj(name, (Transform)null, components);
	}

	public static GameObject Obj(string name, Transform parent, params Type[] components) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		foreach (Type t in components) {
			go.AddComponent(t);
		}
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, params Type[] components) {
		return Obj(name, parent == null ? null : parent.transform, components);
	}

	public static T Get<T>(GameObject go) where T : Component {
		return go.GetComponent(typeof(T)) as T;
	}

	public static GameObject At(GameObject go, float x, float y) {
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static UISprite Sprite(string name, GameObject parent, string spriteName = null, params Type[] scripts) {
		UISprite sprite = Obj(name, parent, typeof(UISprite)).GetComponent(typeof(UISprite)) as UISprite;
		sprite.spriteName = spriteName ?? name;
		AddAll(sprite.gameObject, scripts);
		return sprite;
	}

	public static UILabel Label(string name, GameObject parent, string text, params Type[] scripts) {
		UILabel label = Obj(name, parent, typeof(UILabel)).GetComponent(typeof(UILabel)) as UILabel;
		label.text = text;
		AddAll(label.gameObject, scripts);
		return label;
	}

	public static UIPanel Panel(string name, GameObject parent, params Type[] scripts) {
		UIPanel panel = Obj(name, parent, typeof(UIPanel)).GetComponent(typeof(UIPanel)) as UIPanel;
		AddAll(panel.gameObject, scripts);
		return panel;
	}

	/// <summary>
	/// An image button: UIImageButton with a "Background" sprite child, then its scripts.
	/// </summary>
	public static GameObject Button(string name, GameObject parent, params Type[] scripts) {
		GameObject button = Obj(name, parent, typeof(UIImageButton));
		Sprite("Background", button, name);
		AddAll(button, scripts);
		return button;
	}

	/// <summary>
	/// A button that reaches a no-argument method of target through NGUI's UIButtonMessage.
	/// </summary>
	public static GameObject MessageButton(string name, GameObject parent, GameObject target, string functionName, params Type[] scripts) {
		GameObject button = Button(name, parent, typeof(UIButtonMessage));
		UIButtonMessage message = Get<UIButtonMessage>(button);
		message.target = target;
		message.functionName = functionName;
		AddAll(button, scripts);
		return button;
	}

	public static GameObject Prefab(GameObject go) {
		Host.MakePrefab(go);
		return go;
	}

	public static UIFont Font(string name) {
		return Get<UIFont>(Prefab(Root(name, typeof(UIFont))));
	}

	static void AddAll(GameObject go, Type[] scripts) {
		foreach (Type t in scripts) {
			go.AddComponent(t);
		}
	}
}
