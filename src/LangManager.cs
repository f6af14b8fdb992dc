/*
 * Loads all strings once, on the first GetInstance call, into a dictionary keyed by integer id.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 文字资源：从 Resources/strings 读取，每行 "id=文字"，# 开头的是注释。
/// </summary>
public class LangManager {

	private static LangManager _instance;

	private Dictionary<int, string> _strings;

	private LangManager() {
		_strings = new Dictionary<int, string>();
		TextAsset asset = Resources.Load("strings") as TextAsset;
		if (asset == null) {
			Debug.Log("LangManager: strings not found");
			return;
		}
		foreach (string raw in asset.text.Replace("\r", "").Split('\n')) {
			if (raw.StartsWith("#")) {
				continue;
			}
			int split = raw.IndexOf('=');
			int id;
			// The id is the trimmed text before the first '=', which must not be at position 0.
			// The value is the untrimmed rest of the line, so it may itself contain '='.
			if (split > 0 && int.TryParse(raw.Substring(0, split).Trim(), out id)) {
				// A repeated id keeps the last value read.
				_strings[id] = raw.Substring(split + 1);
			}
		}
	}

	public static LangManager GetInstance() {
		if (_instance == null) {
			_instance = new LangManager();
		}
		return _instance;
	}

	//没有这个 id 时返回空字符串
	public string GetString(int id) {
		string text;
		if (_strings.TryGetValue(id, out text)) {
			return text;
		}
		return "";
	}
}
