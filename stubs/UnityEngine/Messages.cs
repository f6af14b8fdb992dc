// Part of the Unity engine stand-in (UnityEngine): finds and calls script methods by name, as Unity's messages do.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Messages {
		const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

		// The most derived instance method of that name with that many parameters (private included).
		internal static MethodInfo Find(Type type, string name, int parameterCount) {
			(Type, string, int) key = (type, name, parameterCount);
			MethodInfo found;
			if (_methods.TryGetValue(key, out found)) {
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(FLAGS)) {
					if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition) {
						found = m;
						break;
					}
				}
			}
			_methods[key] = found;
			return found;
		}

		// With an argument: a one-parameter method taking it, else a method with no parameters.
		// Without: a method with no parameters only. Reset is never sent. Exceptions propagate.
		internal static bool Invoke(object target, string name, object arg, bool hasArg) {
			if (name == "Reset") {
				return false;
			}
			if (hasArg) {
				MethodInfo one = Find(target.GetType(), name, 1);
				if (one != null && (arg == null || one.GetParameters()[0].ParameterType.IsInstanceOfType(arg))) {
					one.Invoke(target, BindingFlags.DoNotWrapExceptions, null, new object[] { arg }, null);
					return true;
				}
			}
			MethodInfo none = Find(target.GetType(), name, 0);
			if (none == null) {
				return false;
			}
			none.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			return true;
		}

		// A component type by its name: global namespace (the game's and NGUI's types), then UnityEngine.
		internal static Type TypeByName(string name) {
			Type found;
			if (_types.TryGetValue(name, out found)) {
				return found;
			}
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				found = assembly.GetType(name) ?? assembly.GetType("UnityEngine." + name);
				if (found != null && typeof(Component).IsAssignableFrom(found)) {
					break;
				}
				found = null;
			}
			if (found != null) {
				_types[name] = found;
			}
			return found;
		}
	}
}
