/*
 * Reads and writes three on/off flags in PlayerPrefs as 1 or 0 through a lazily created singleton.
 * The two sound setters also pass the new volume, 1.0 or 0.0, to MusicManager.
 */
using UnityEngine;

/// <summary>
/// 游戏设置：背景音乐、音效、魔法特效，默认全部打开，保存在 PlayerPrefs。
/// </summary>
public class SettingManager {

	private const string KEY_BGM			= "BGMEnable";
	private const string KEY_SE				= "SEEnable";
	private const string KEY_MAGIC_EFFECT	= "MagicEffectEnable";

	private static SettingManager _instance;

	private SettingManager() {
	}

	public static SettingManager GetInstance() {
		if (_instance == null) {
			_instance = new SettingManager();
		}
		return _instance;
	}

	public bool IsBGMEnable() {
		// A missing key reads as 1, so a fresh install has everything on; any stored value other
		// than 1 reads as off.
		return PlayerPrefs.GetInt(KEY_BGM, 1) == 1;
	}

	//马上打开或关闭背景音乐
	public void SetBGMEnable(bool enable) {
		SaveFlag(KEY_BGM, enable);
		MusicManager.SetBGMVolume(enable ? 1.0f : 0.0f);
	}

	public bool IsSEEnable() {
		return PlayerPrefs.GetInt(KEY_SE, 1) == 1;
	}

	//马上打开或关闭音效
	public void SetSEEnable(bool enable) {
		SaveFlag(KEY_SE, enable);
		MusicManager.SetSoundVolume(enable ? 1.0f : 0.0f);
	}

	public bool IsMagicEffectEnable() {
		return PlayerPrefs.GetInt(KEY_MAGIC_EFFECT, 1) == 1;
	}

	public void SetMagicEffectEnable(bool enable) {
		SaveFlag(KEY_MAGIC_EFFECT, enable);
	}

	private void SaveFlag(string key, bool enable) {
		PlayerPrefs.SetInt(key, enable ? 1 : 0);
		// Save writes to disk at once, so a change is kept even without a clean exit.
		PlayerPrefs.Save();
	}
}
