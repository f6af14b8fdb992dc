// Part of the Unity engine stand-in (UnityEngine): Object.Instantiate's deep copy of a GameObject hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Cloner {
		const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// Copies the object with its children and components; references into the copied hierarchy
		// point to the copies. The copy is a scene object named "<name>(Clone)". A component is
		// cloned with its whole object and the copy of that component is returned.
		internal static Object Clone(Object original) {
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : original as GameObject;
			// Unity also copies other objects, such as materials; this stub throws.
			if (source == null) {
				throw new NotSupportedException("Instantiate: only GameObjects and components can be copied here");
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component[]> pairs = new List<Component[]>();
			GameObject copy = CopyObject(source, null, map, pairs);
			copy.name = source.name + "(Clone)";
			foreach (Component[] pair in pairs) {
				for (Type t = pair[0].GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
					// Private unserialized fields are copied too; Unity copies only serialized
					// ones.
					foreach (FieldInfo f in t.GetFields(FLAGS)) {
						f.SetValue(pair[1], Remap(f.GetValue(pair[0]), map));
					}
				}
			}
			foreach (Component[] pair in pairs) {
				// Awake runs on inactive copies too; Unity waits for activation.
				if (!pair[1].destroyed) {
					pair[1].Awoken();
				}
			}
			return component != null ? (Object)map[component] : copy;
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map, List<Component[]> pairs) {
			GameObject copy = new GameObject(source.name);
			copy.SetActive(source.activeSelfValue);
			Transform from = source.transform;
			Transform to = copy.transform;
			to.parent = parent;
			to.localPosition = from.localPosition;
			to.localScale = from.localScale;
			to.localEulerAngles = from.localEulerAngles;
			map[source] = copy;
			map[from] = to;
			foreach (Component c in source.components) {
				if (c is Transform) {
					continue;
				}
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(made);
				map[c] = made;
				pairs.Add(new Component[] { c, made });
			}
			foreach (Transform child in from.children) {
				CopyObject(child.gameObject, to, map, pairs);
			}
			return copy;
		}

		static object Remap(object value, Dictionary<object, object> map) {
			if (value == null) {
				return null;
			}
			object mapped;
			if ((value is GameObject || value is Component) && map.TryGetValue(value, out mapped)) {
				return mapped;
			}
			Material material = value as Material;
			// Unity keeps the same material; this makes a new one with only the colour.
			if (material != null) {
				Material own = new Material();
				own.color = material.color;
				return own;
			}
			Array array = value as Array;
			if (array != null && array.Rank == 1) {
				Array made = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; ++i) {
					made.SetValue(Remap(array.GetValue(i), map), i);
				}
				return made;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList made = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) {
					made.Add(Remap(item, map));
				}
				return made;
			}
			return value;
		}
	}
}
