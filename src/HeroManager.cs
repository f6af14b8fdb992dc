/*
 * Loads the hero list once, on the first GetInstance call, and keeps it in memory; lookups by name
 * scan that list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 英雄资料：从 Resources/heroes 读取，每行 "id,类型,名字"，# 开头的是注释。
/// </summary>
public class HeroManager {

	private static HeroManager _instance;

	private List<HeroVO> _heroes;

	private HeroManager() {
		_heroes = new List<HeroVO>();
		TextAsset asset = Resources.Load("heroes") as TextAsset;
		if (asset == null) {
			Debug.Log("HeroManager: heroes not found");
			return;
		}
		foreach (string raw in asset.text.Replace("\r", "").Split('\n')) {
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#")) {
				continue;
			}
			string[] fields = line.Split(',');
			int id;
			int type;
			// A line with fewer than three fields, or with a non-numeric id or type, is skipped.
			// Fields past the third are ignored, so a name is cut at its first comma.
			if (fields.Length >= 3 && int.TryParse(fields[0].Trim(), out id) && int.TryParse(fields[1].Trim(), out type)) {
				HeroVO vo = new HeroVO();
				vo.HeroID = id;
				vo.HeroType = type;
				vo.Name = fields[2].Trim();
				_heroes.Add(vo);
			}
		}
	}

	public static HeroManager GetInstance() {
		if (_instance == null) {
			_instance = new HeroManager();
		}
		return _instance;
	}

	//没有这个名字的英雄时返回 null
	public HeroVO GetHeroByName(string name) {
		// This is a linear search, so when two heroes share a name the one loaded first is
		// returned.
		foreach (HeroVO vo in _heroes) {
			if (vo.Name == name) {
				return vo;
			}
		}
		return null;
	}
}
