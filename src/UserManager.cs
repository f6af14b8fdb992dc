/*
 * Wraps PlayerPrefs keys behind a lazily created singleton. Getters read the stored value, or a
 * default, on each call, and every setter writes and saves at once through SaveInt.
 */
using UnityEngine;

/// <summary>
/// 玩家数据：关卡进度、金币、最高分、名字、购买的时间包。
/// 每次读写都直接用 PlayerPrefs，重新启动后数据还在。
/// </summary>
public class UserManager {

	private const string KEY_STAGE				= "Stage";
	private const string KEY_CORNS				= "Corns";
	private const string KEY_HIGH_SCORE			= "HighScore";
	private const string KEY_USER_NAME			= "UserName";
	private const string KEY_NOTIFIED_REVIEW	= "NotifiedForReview";
	private const string KEY_PLUS_2MIN			= "Plus2Min";
	private const string KEY_PLUS_5MIN			= "Plus5Min";

	//锤子和提示的价格
	public int CHUI_COST_CORNS = 300;
	public int HINT_COST_CORNS = 50;

	private static UserManager _instance;

	private UserManager() {
	}

	public static UserManager GetInstance() {
		if (_instance == null) {
			_instance = new UserManager();
		}
		return _instance;
	}

	//当前关卡（新玩家从第一关开始）
	public int Stage {
		get { return PlayerPrefs.GetInt(KEY_STAGE, 1); }
		set { SaveInt(KEY_STAGE, value); }
	}

	//金币
	public int Corns {
		// Defaults to 0. There is no setter, so corns change only through AddCorns and UseCorns.
		get { return PlayerPrefs.GetInt(KEY_CORNS, 0); }
	}

	public void AddCorns(int amount) {
		SaveInt(KEY_CORNS, Corns + amount);
	}

	//金币不会变成负数
	public void UseCorns(int amount) {
		// A cost larger than the balance clamps to 0; for example, 30 corns minus 50 saves 0
		// rather than -20.
		int corns = Corns - amount;
		if (corns < 0) {
			corns = 0;
		}
		SaveInt(KEY_CORNS, corns);
	}

	public int GetHighScore() {
		return PlayerPrefs.GetInt(KEY_HIGH_SCORE, 0);
	}

	public void SetNewHighScore(int score) {
		// Saves the score as given, without comparing it against the current high score.
		SaveInt(KEY_HIGH_SCORE, score);
	}

	public string GetUserName() {
		// Falls back to "HIGH SCORE" when no name has been stored.
		return PlayerPrefs.GetString(KEY_USER_NAME, "HIGH SCORE");
	}

	public void SetUserName(string name) {
		PlayerPrefs.SetString(KEY_USER_NAME, name);
		PlayerPrefs.Save();
	}

	//是否已经请求过评价
	public bool NotifiedForReview {
		// Stored as 1 or 0; only a stored 1 reads as true.
		get { return PlayerPrefs.GetInt(KEY_NOTIFIED_REVIEW, 0) == 1; }
		set { SaveInt(KEY_NOTIFIED_REVIEW, value ? 1 : 0); }
	}

	//加2分钟
	public bool Plus2Min {
		get { return PlayerPrefs.GetInt(KEY_PLUS_2MIN, 0) == 1; }
		set { SaveInt(KEY_PLUS_2MIN, value ? 1 : 0); }
	}

	//加5分钟
	public bool Plus5Min {
		get { return PlayerPrefs.GetInt(KEY_PLUS_5MIN, 0) == 1; }
		set { SaveInt(KEY_PLUS_5MIN, value ? 1 : 0); }
	}

	private void SaveInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
}
