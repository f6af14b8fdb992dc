/*
 * Keeps the current stage's grid of block types in a lazily created singleton. LoadStage fills the
 * grid from the stages text resource at a size taken from GameEngine, and the Set methods then
 * change single cells during play. Queries and writes are bounds-checked, and setting a cell to
 * gold runs CheckVictory over the whole grid.
 */
using UnityEngine;

/// <summary>
/// 关卡数据：当前关卡每个格子的背景类型（row × colum，与 GameEngine 相同，xCo = 行，yCo = 列）。
/// 布局从 Resources/stages 读取；除了洞（Wall）以外的格子全部变成黄金即过关。
/// </summary>
public class StageManager {

	//格子类型
	private const int BLOCK_BLANK	= 0;	//普通格子
	private const int BLOCK_BLANK_W	= 1;	//需要消除两次 (BLANK_W → Gold_H → Gold)
	private const int BLOCK_GOLD	= 2;	//黄金
	private const int BLOCK_GOLD_H	= 3;	//半黄金，再消除一次变黄金
	private const int BLOCK_WALL	= 4;	//洞，没有格子也没有宝石
	private const int BLOCK_WALL1	= 5;	//石头，敲一下变普通格子
	private const int BLOCK_WALL2	= 6;	//硬石头，敲一下变石头
	private const int BLOCK_ICE1	= 7;	//冰1～冰5，每敲一下少一层
	private const int BLOCK_ICE2	= 8;
	private const int BLOCK_ICE3	= 9;
	private const int BLOCK_ICE4	= 10;
	private const int BLOCK_ICE5	= 11;
	private const int BLOCK_CHAIN	= 12;	//锁链（宝石不能移动）
	private const int BLOCK_DCHAIN	= 13;	//双锁链
	private const int BLOCK_TCHAIN	= 14;	//三锁链

	private const int MAX_STAGE		= 128;
	private const int DEFAULT_SIZE	= 8;

	//文件里一个字符表示一种格子，顺序与上面的类型相同
	private const string BLOCK_CHARS = ".wghXrR12345cdt";

	private static StageManager _instance;

	/// <summary>
	/// Indexed [row, colum]. It is null until the first LoadStage, and every access goes through
	/// InGrid first.
	/// </summary>
	private int[,] _blocks;
	private int _row;
	private int _colum;
	private int _currentStage = 1;
	/// <summary>
	/// Set by CheckVictory and cleared by LoadStage, so GameVictoryPending fires at most once per
	/// load.
	/// </summary>
	private bool _victoryNotified = false;

	private StageManager() {
	}

	public static StageManager GetInstance() {
		if (_instance == null) {
			_instance = new StageManager();
		}
		return _instance;
	}

	public int CurrentStage {
		get { return _currentStage; }
	}

	//现在挡住宝石的格子数（洞、石头、冰；敲碎后就不算了）
	public int WallBlockNum {
		get {
			int num = 0;
			for (int r = 0; r < _row; r++) {
				for (int c = 0; c < _colum; c++) {
					if (BackgroundBlockWall(r, c)) {
						num++;
					}
				}
			}
			return num;
		}
	}

	public void ReInitStageData(int stage) {
		LoadStage(stage);
	}

	public void GotoStage(int stage) {
		LoadStage(stage);
	}

	//过关：保存进度到下一关（最多 128 关）
	public void GotoNextStage() {
		// Only the saved progress moves; _currentStage stays the same until a stage is loaded. For
		// example, finishing stage 128 saves 128 again.
		int next = _currentStage + 1;
		if (next > MAX_STAGE) {
			next = MAX_STAGE;
		}
		UserManager.GetInstance().Stage = next;
	}

	//--- 查询 ---//
	public bool BackgroundBlockBlank(int xCo, int yCo) {
		return IsBlock(xCo, yCo, BLOCK_BLANK);
	}

	public bool BackgroundBlockBLANK_W(int xCo, int yCo) {
		return IsBlock(xCo, yCo, BLOCK_BLANK_W);
	}

	public bool BackgroundBlockGold(int xCo, int yCo) {
		return IsBlock(xCo, yCo, BLOCK_GOLD);
	}

	public bool BackgroundBlockGold_H(int xCo, int yCo) {
		return IsBlock(xCo, yCo, BLOCK_GOLD_H);
	}

	//洞、石头和冰都挡住宝石
	public bool BackgroundBlockWall(int xCo, int yCo) {
		int block = GetBlock(xCo, yCo);
		// Chains are not counted here, so a chained cell is neither a wall nor a blank for these
		// checks.
		return block == BLOCK_WALL || block == BLOCK_WALL1 || block == BLOCK_WALL2
			|| (block >= BLOCK_ICE1 && block <= BLOCK_ICE5);
	}

	public bool BackgroundBlockWall1(int xCo, int yCo) {
		return IsBlock(xCo, yCo, BLOCK_WALL1);
	}

	public bool BackgroundBlockWall2(int xCo, int yCo) {
		return IsBlock(xCo, yCo, BLOCK_WALL2);
	}

	public bool BackgroundBlockIce1(int xCo, int yCo) {
		return IsBlock(xCo, yCo, BLOCK_ICE1);
	}

	public bool BackgroundBlockIce2(int xCo, int yCo) {
		return IsBlock(xCo, yCo, BLOCK_ICE2);
	}

	public bool BackgroundBlockIce3(int xCo, int yCo) {
		return IsBlock(xCo, yCo, BLOCK_ICE3);
	}

	public bool BackgroundBlockIce4(int xCo, int yCo) {
		return IsBlock(xCo, yCo, BLOCK_ICE4);
	}

	public bool BackgroundBlockIce5(int xCo, int yCo) {
		return IsBlock(xCo, yCo, BLOCK_ICE5);
	}

	public bool BackgroundBlockChain(int xCo, int yCo) {
		return IsBlock(xCo, yCo, BLOCK_CHAIN);
	}

	public bool BackgroundBlockDChain(int xCo, int yCo) {
		return IsBlock(xCo, yCo, BLOCK_DCHAIN);
	}

	public bool BackgroundBlockTChain(int xCo, int yCo) {
		return IsBlock(xCo, yCo, BLOCK_TCHAIN);
	}

	//--- 设置 ---//
	public void SetBackgroundBlank(int xCo, int yCo) {
		SetBlock(xCo, yCo, BLOCK_BLANK);
	}

	//变成黄金后检查是否过关
	public void SetBackgroundGold(int xCo, int yCo) {
		SetBlock(xCo, yCo, BLOCK_GOLD);
		CheckVictory();
	}

	public void SetBackgroundGoldH(int xCo, int yCo) {
		SetBlock(xCo, yCo, BLOCK_GOLD_H);
	}

	public void SetBackgroundWall1(int xCo, int yCo) {
		SetBlock(xCo, yCo, BLOCK_WALL1);
	}

	public void SetBackgroundIce1(int xCo, int yCo) {
		SetBlock(xCo, yCo, BLOCK_ICE1);
	}

	public void SetBackgroundIce2(int xCo, int yCo) {
		SetBlock(xCo, yCo, BLOCK_ICE2);
	}

	public void SetBackgroundIce3(int xCo, int yCo) {
		SetBlock(xCo, yCo, BLOCK_ICE3);
	}

	public void SetBackgroundIce4(int xCo, int yCo) {
		SetBlock(xCo, yCo, BLOCK_ICE4);
	}

	//锁链少一层
	public void SetBackgroundChain1(int xCo, int yCo) {
		SetBlock(xCo, yCo, BLOCK_CHAIN);
	}

	public void SetBackgroundChain2(int xCo, int yCo) {
		SetBlock(xCo, yCo, BLOCK_DCHAIN);
	}

	//--- 内部 ---//
	private bool InGrid(int xCo, int yCo) {
		return _blocks != null && xCo >= 0 && xCo < _row && yCo >= 0 && yCo < _colum;
	}

	//格子外返回 -1，所有查询都为 false
	private int GetBlock(int xCo, int yCo) {
		// InGrid also fails while _blocks is null, so this covers the time before the first load
		// as well.
		if (!InGrid(xCo, yCo)) {
			return -1;
		}
		return _blocks[xCo, yCo];
	}

	private bool IsBlock(int xCo, int yCo, int block) {
		return GetBlock(xCo, yCo) == block;
	}

	private void SetBlock(int xCo, int yCo, int block) {
		if (InGrid(xCo, yCo)) {
			_blocks[xCo, yCo] = block;
		}
	}

	//除了洞以外全部是黄金：通知游戏胜利（每关一次）
	private void CheckVictory() {
		if (_victoryNotified || _blocks == null) {
			return;
		}
		for (int r = 0; r < _row; r++) {
			for (int c = 0; c < _colum; c++) {
				// Any cell other than a hole or gold stops the check. For example, one remaining
				// BLOCK_GOLD_H cell in an otherwise gold grid means no victory yet.
				if (_blocks[r, c] != BLOCK_WALL && _blocks[r, c] != BLOCK_GOLD) {
					return;
				}
			}
		}
		// The flag is set even when no GameEngine exists, so a later gold cell in the same stage
		// will not notify.
		_victoryNotified = true;
		if (GameEngine.GetInstance() != null) {
			GameEngine.GetInstance().GameVictoryPending();
		}
	}

	//读取第 stage 关：文件第一行是屏幕最上面一行（row-1），最后一行是 row 0
	private void LoadStage(int stage) {
		_row = DEFAULT_SIZE;
		_colum = DEFAULT_SIZE;
		if (GameEngine.GetInstance() != null && GameEngine.GetInstance().row > 0 && GameEngine.GetInstance().colum > 0) {
			_row = GameEngine.GetInstance().row;
			_colum = GameEngine.GetInstance().colum;
		}

		_currentStage = stage;
		_victoryNotified = false;
		_blocks = new int[_row, _colum];

		string[] layout = ReadLayout(stage);
		if (layout == null) {
			Debug.Log("StageManager: no layout for stage " + stage);
		}

		for (int r = 0; r < _row; r++) {
			for (int c = 0; c < _colum; c++) {
				int line = _row - 1 - r;
				int block = BLOCK_BLANK;
				if (layout != null && line < layout.Length && c < layout[line].Length) {
					// A character's position in BLOCK_CHARS is its block value, so the first
					// character gives 0. Characters not in the string, and cells past the end of a
					// short line, fall back to blank.
					block = BLOCK_CHARS.IndexOf(layout[line][c]);
					if (block < 0) {
						block = BLOCK_BLANK;
					}
				}
				_blocks[r, c] = block;
			}
		}
	}

	//找到 "stage N" 下面的布局行，# 开头的是注释
	private string[] ReadLayout(int stage) {
		TextAsset asset = Resources.Load("stages") as TextAsset;
		if (asset == null) {
			return null;
		}

		string[] lines = asset.text.Replace("\r", "").Split('\n');
		System.Collections.Generic.List<string> layout = null;
		foreach (string raw in lines) {
			string line = raw.Trim();
			// Lines are trimmed first, so leading spaces in a layout row are lost and empty lines
			// are skipped.
			if (line.Length == 0 || line.StartsWith("#")) {
				continue;
			}
			// The first header whose number matches starts collecting rows; the next header after
			// it ends the scan.
			if (line.StartsWith("stage")) {
				if (layout != null) {
					break;
				}
				// Substring(5) drops the word, so "stage 12" yields "12", which is compared as
				// text with stage.ToString().
				if (line.Substring(5).Trim() == stage.ToString()) {
					layout = new System.Collections.Generic.List<string>();
				}
				continue;
			}
			// Lines beyond _row rows are dropped, so _row must already be set before this call, as
			// LoadStage does.
			if (layout != null && layout.Count < _row) {
				layout.Add(line);
			}
		}
		// Returns null when no header matched, and an empty array when the matching header had no
		// rows under it.
		return layout == null ? null : layout.ToArray();
	}
}
