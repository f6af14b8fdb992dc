// Stand-in for Unity's Resources (UnityEngine): Load reads a text file shipped in Resources/ beside the program.
using System;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		// <base>/Resources/<name>, then <name>.txt; null when neither exists.
		public static Object Load(string name) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", name);
			if (!File.Exists(file)) {
				file = file + ".txt";
				if (!File.Exists(file)) {
					return null;
				}
			}
			return new TextAsset(name, File.ReadAllText(file));
		}
	}
}
