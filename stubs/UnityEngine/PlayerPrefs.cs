// Stand-in for Unity's PlayerPrefs (UnityEngine): values kept in a plain text file, written at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, object> _values;

		// PLAYERPREFS_PATH, else playerprefs.txt in the current directory.
		static string path {
			get {
				string p = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
				return string.IsNullOrEmpty(p) ? "playerprefs.txt" : p;
			}
		}

		static Dictionary<string, object> values {
			get {
				if (_values == null) {
					Reload();
				}
				return _values;
			}
		}

		// Re-reads the file, as a restart of the program would. Lines: I|S, tab, key, tab, value.
		public static void Reload() {
			_values = new Dictionary<string, object>();
			if (!File.Exists(path)) {
				return;
			}
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) {
					continue;
				}
				string key = Unescape(parts[1]);
				int number;
				if (parts[0] == "I" && int.TryParse(parts[2], out number)) {
					_values[key] = number;
				} else if (parts[0] == "S") {
					_values[key] = Unescape(parts[2]);
				}
			}
		}

		public static int GetInt(string key, int defaultValue = 0) {
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
			Save();
		}

		public static string GetString(string key, string defaultValue = "") {
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetString(string key, string value) {
			values[key] = value ?? "";
			Save();
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static void DeleteAll() {
			values.Clear();
			Save();
		}

		public static void Save() {
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in values) {
				string kind = pair.Value is int ? "I" : "S";
				text.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value.ToString())).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
		}

		static string Escape(string s) {
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s) {
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; ++i) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				} else {
					b.Append(s[i]);
				}
			}
			return b.ToString();
		}
	}
}
