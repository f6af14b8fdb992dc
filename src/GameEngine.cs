/*
 * Runs a grid match-three board: it lays out background tiles and cubes cell by cell, takes click,
 * drag and arrival notices from each GameCube, swaps or slides cubes, finds runs of three or more
 * of one type, and refills columns by dropping cubes and spawning new ones at the top. Two
 * parallel grids, _data for a type or marker value and _cubeData for the cube object, are the
 * shared state that the notify callbacks keep in step with the allCubes list as cubes arrive, fall
 * and are destroyed. Update runs one phase per frame in a fixed order: time bonus payout,
 * end-of-stage sweep, delayed loss or victory popup, then the running clock, staged board creation
 * and queued spawns. GameStart or GameReinit must run before play so that InitCubeData has sized
 * the grids, and StageManager supplies which cells are walls, ice, chains or gold. The class also
 * handles the Escape key, pause timing and in-app purchase results.
 */
using UnityEngine;
using System.Collections;
public class GameEngine : MonoBehaviour {
	/// <summary>
	/// Negative markers written into _data while a cell's cube is swapping or being destroyed;
	/// being below GAME_CUBE_NONE they never equal a cube type, so IsCubeOfType rejects such cells
	/// and NotifyCubeDragged refuses them as targets through its less-than-NONE test.
	/// </summary>
	private const int GAME_CUBE_SWITCHING = -2;
	private const int GAME_CUBE_DESTROYING = -1;
	/// <summary>
	/// Empty cell value in _data; the seven type values that follow are the range the random draws
	/// pick from, capped by _cubeTypeCount.
	/// </summary>
	public const int GAME_CUBE_NONE = 0;
	public const int GAME_CUBE_TYPE1 = 1;
	public const int GAME_CUBE_TYPE2 = 2;
	public const int GAME_CUBE_TYPE3 = 3;
	public const int GAME_CUBE_TYPE4 = 4;
	public const int GAME_CUBE_TYPE5 = 5;
	public const int GAME_CUBE_TYPE6 = 6;
	public const int GAME_CUBE_TYPE7 = 7;
	
	/// <summary>
	/// A second set of names for the same values 1 to 7; CheckDisappear compares against
	/// GAME_CUBE_WOOD to leave wood runs out of the per-cube InvokeSkillMagic calls.
	/// </summary>
	public const int GAME_CUBE_FIRE = 1;
	public const int GAME_CUBE_WATER = 2;
	public const int GAME_CUBE_METAL = 3;
	public const int GAME_CUBE_WOOD = 4;
	public const int GAME_CUBE_STONE = 5;
	public const int GAME_CUBE_BLACK = 6;
	public const int GAME_CUBE_LIGHT = 7;
	
	/// <summary>
	/// Local height at which newly spawned cubes are placed before they move down to their target
	/// cell; each cube still falling raises the next spawn by one tileWidth.
	/// </summary>
	private const int BIRTH_PLACE_OFFSET = 800;
	
	/// <summary>
	/// Centre of the random range returned by GetCubeDamage.
	/// </summary>
	private const int CUBE_DAMAGE	= 15;
	
	/// <summary>
	/// colum is the number of columns (second index of _data, _cubeData and _backgroundBlock,
	/// horizontal on screen); row below is the number of rows (first index, vertical on screen, row
	/// 0 at the bottom).
	/// </summary>
	public int colum;
	public int row;
	
	/// <summary>
	/// Cell spacing used by GetCubePosition and GenerateGameBackground; the spawn code also uses
	/// tileWidth to stack new cubes vertically.
	/// </summary>
	public float tileWidth;
	public float tileHeight;
	
	/// <summary>
	/// Number of cube types in play; Start caps it at 7 and GameStart overwrites it by stage (5 up
	/// to stage 1, 6 up to stage 39, otherwise 7).
	/// </summary>
	public int _cubeTypeCount;
	
	private const int GAME_STATE_NONE				= 0;	//游戏未开始
	private const int GAME_STATE_INIT				= 1;	//游戏创建中
	private const int GAME_STATE_READY				= 2;	//游戏已创建, 等待操作
	private const int GAME_STATE_DISTROYING			= 3;	//游戏消除中
	private const int GAME_STATE_OVER				= 4;	//游戏结束
	
	private const int GAME_INIT_FRMAE_GAP			= 2;	//创建水晶的帧率间隔
	
	private const int GAME_CLEAR_GAP				= 2;	//每两帧间隔清除
	
	/// <summary>
	/// Returned by both GetCubeMoveSpeed and GetCubeFallSpeed, so moving and falling share one
	/// speed.
	/// </summary>
	public float _cubeMoveSpeed;
	
	
	private const int GAME_CLEAR_FRAME_COUNTS = 200;		//满分清除时间
	
	private const int GAME_OVER_PENDING_FRAMES = 30;		//游戏失败,等三十帧再弹出失败窗
	
	/// <summary>
	/// Hint directions stored by CheckIfCanSwitch: LEFT and RIGHT name the neighbour at yCo-1 or
	/// yCo+1, DOWN and UP the neighbour at xCo-1 or xCo+1, the same mapping NotifyCubeDragged uses
	/// for touch directions.
	/// </summary>
	public const int HINT_DRECTION_LEFT = 1;
	public const int HINT_DRECTION_RIGHT = 2;
	public const int HINT_DRECTION_UP = 3;
	public const int HINT_DRECTION_DOWN = 4;
	
	public GameObject cubePrefab;
	public GameObject cubeFocusPrefab;
	public GameObject cubeBackgroundPrefab;
	
	/// <summary>
	/// When true, GenerateGameBackground also places a CubeTestScript tile labelled with its row
	/// and column in every cell.
	/// </summary>
	private bool testCube = false;
	public GameObject cubeTestPrefab;
	
	public GameObject cubeBuletFire;
	public GameObject cubeBuletWater;
	public GameObject cubeBuletStone;
	public GameObject cubeBuletMetal;
	public GameObject cubeBuletWood;
	public GameObject cubeBuletBlack;
	public GameObject cubeBuletLight;
	
	public GameObject fireAttackEffectPrefab;
	public GameObject waterAttackEffectPrefab;
	public GameObject woodHealEffectPrefab;
	public GameObject metalAttackEffectPrefab;
	public GameObject stoneAttackEffectPrefab;
	public GameObject blackAttackEffectPrefab;
	public GameObject lightAttackEffectPrefab;
	
	public GameObject magicColumPrefab;
	public GameObject magicRowPrefab;
	public GameObject magicSquarePrefab;
	public GameObject magicAllPrefab;
	public GameObject magicTimePrefab;
	public GameObject magicScoreFactorPrefab;
	
	/// <summary>
	/// When true, a pending loss is held in Update and StageLose is not called from there.
	/// </summary>
	public bool timeMode = false;
	/// <summary>
	/// Seconds allowed for the stage; GameStart resets it to 300, 420 or 600 depending on purchased
	/// extensions, so the inspector value holds only until the first GameStart.
	/// </summary>
	public int timeLimit = 100;
	
	/// <summary>
	/// Selects the gold sprite variants for cleared cells; when false, cleared cells keep the plain
	/// background sprite.
	/// </summary>
	public bool SJQMode = true;
	
	public GameObject DestroyWallEffectPrefab;
	public GameObject DestroyIceEffectPrefab;
	
	/// <summary>
	/// Optional extra panel; hidden in Start and DestroyGameBackground, shown by
	/// GenerateGameBackground.
	/// </summary>
	public UIPanel _background1Panel;
	
	/// <summary>
	/// Found by child name in Start: cubes are parented to _gamePanel and background tiles to
	/// _backgroundPanel, so teardown can destroy each group by walking that panel's children.
	/// </summary>
	private UIPanel _gamePanel;
	private UIPanel _backgroundPanel;
	
	/// <summary>
	/// Escape acts only on key release after its press was seen, so one press and release gives one
	/// action. An open message window is closed first; otherwise the game view is paused, secondary
	/// views return to the main view, or from the main view a static ExitGame method is called on
	/// the Android activity taken from UnityPlayer.
	/// </summary>
	private void OnGUI() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			escPressed = true;
		}
		
		if (Input.GetKeyUp (KeyCode.Escape) && escPressed) {
			escPressed = false;
		
			if (MessageWindow.GetInstance().IsMessageWindowOn()) {
				MessageWindow.GetInstance().Hide();
			}
			else {		
				switch (UIManager.GetInstance().CurrentView()) {
				case UIManager.VIEW_GAME:
					GameView.GetInstance().GamePause();
					break;
				case UIManager.VIEW_CHART:
				case UIManager.VIEW_ABOUT:
				case UIManager.VIEW_STORE:
				case UIManager.VIEW_CHAPTER:
					UIManager.GetInstance().ShowView(UIManager.VIEW_MAIN);
					break;
				case UIManager.VIEW_MAIN:
					AndroidJavaObject currentActivity;
					
					AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
					
					currentActivity.CallStatic("ExitGame", currentActivity);
					break;
				}
			}
		}
	}

	private void Start() {
		// Registers the instance returned by GetInstance; until this runs GetInstance returns
		// null.
		_instance = this;
		_pendingGameLose = false;
		_pendingGameVictory = false;
		_pendingFrameCount = 0;
		// Requires an Anchor child holding GamePanel and BackgroundPanel children; if one is
		// missing FindChild returns null and the following member access throws.
		GameObject anchor = transform.FindChild("Anchor").gameObject;
		_gamePanel = anchor.transform.FindChild("GamePanel").GetComponent(typeof(UIPanel)) as UIPanel;
		_backgroundPanel = anchor.transform.FindChild("BackgroundPanel").GetComponent(typeof(UIPanel)) as UIPanel;
		
		// Only seven type constants exist, so larger inspector values are clamped.
		if (_cubeTypeCount > 7) {
			_cubeTypeCount = 7;
		}
		
		ToState(GAME_STATE_NONE);
		
		lastUpdateTime = System.DateTime.Now;

		// Make the game run as fast as possible
		Application.targetFrameRate = 600;		
		
		if (_background1Panel!=null){
			_background1Panel.gameObject.active = false;
		}
	}
	
	static int[,] stage37 = {{1,3,2,3,5,5,4,1},
							{3,4,1,4,3,3,1,3},
							{2,2,4,3,4,1,3,4},
							{2,3,3,1,1,1,2,1},						
							{3,1,1,4,2,4,2,1},
							{3,4,2,3,3,3,3,4},
							{1,4,1,4,4,5,4,3},
							{1,1,2,2,3,3,1,2}};
	
	/// <summary>
	/// Starts the end-of-stage sweep that Update runs ahead of everything except the time bonus;
	/// when the sweep ends it hands over to the time bonus payout.
	/// </summary>
	public void GameClear() {
		_gameClearIndex = 0;
		_gameClear = true;
	}
	
	/// <summary>
	/// Each call counts one step; after 21 calls since OnApplicationPause(false) reset the index,
	/// the pending interstitial flag is cleared.
	/// </summary>
	private void CheckInterstitial() {
		_pendingDisplayInterstitialIndex++;
		if (_pendingDisplayInterstitialIndex > INTERSTITIAL_GAP_FRAMES) {
			_pendingDisplayInterstitial = false;
		}
	}
	
	public bool PausedByInterstitial {
		get {
			return _pausedByInterstitial;
		}
	}
	
	/// <summary>
	/// On resume (pause false) arms the interstitial flag and restarts its counter; entering pause
	/// changes nothing here.
	/// </summary>
	private void OnApplicationPause(bool pause){
		if (!pause) {
			//When Resume application
			_pendingDisplayInterstitial = true;
			_pendingDisplayInterstitialIndex = 0;
		}
	}
	
	const int			INTERSTITIAL_GAP_FRAMES		= 20;
	/// <summary>
	/// The branches are exclusive and ordered: time bonus payout, end-of-stage sweep, delayed loss,
	/// delayed victory, and only then normal play, so while an earlier phase runs the clock, board
	/// creation and spawn queue are frozen.
	/// </summary>
	private void Update() {
		
		if (_timeBonus) {
			_timeFrameIndex++;
			// Pays out one remaining second every _timeBonusFrameGap frames. Example: victory 120
			// s into a 300 s limit leaves _timeBonusValue 180, so the payout takes about 360
			// frames, adds 180 coins and plays the coin sound 18 times (at 180, 170, ..., 10).
			if (_timeFrameIndex % _timeBonusFrameGap == 0) {
				if (_timeBonusValue > 0) {
					// Shows the clock running on as the bonus drains: elapsed is reported as
					// (timeLimit - remaining) seconds in milliseconds.
					GameClock.GetInstance().UpdateTimeEx(timeLimit*1000-_timeBonusValue*1000, timeLimit);
					// With _timeBonusStep at 1 every remaining second earns a coin; a larger step
					// would pay only on its multiples.
					if (_timeBonusValue%_timeBonusStep == 0) {
						if(_timeBonusValue%10==0){
							MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_CORNS, 100, 2);	
						}
						UserManager.GetInstance().AddCorns(1);
					}
					_timeBonusValue--;
				}
				else {
					// Reached once nothing remains, or on the first tick if victory came with zero
					// or negative seconds left; the payout ends and the game view is told.
					_timeBonus = false;
					GameView.GetInstance().NotifyGameClearFinish();
				}
			}
		}
		else if (_gameClear) {
			// Every GAME_CLEAR_GAP frames the next cube in allCubes order gets FallClear, and the
			// index check stops at the list end. Over 200 frames the sweep reaches cube indexes 0
			// to 100, so at most 101 cubes are cleared.
			if (_gameClearIndex%GAME_CLEAR_GAP == 0 && _gameClearIndex/GAME_CLEAR_GAP < allCubes.Count) {
				GameObject gameCube = allCubes[_gameClearIndex/GAME_CLEAR_GAP] as GameObject;
				GameCube cube = gameCube.GetComponent(typeof(GameCube)) as GameCube;
				cube.FallClear();
			}
			
			_gameClearIndex++;
			// After the fixed frame count, whether or not every cube was reached, the time bonus
			// starts from frame 0.
			if (_gameClearIndex > GAME_CLEAR_FRAME_COUNTS) {
				_gameClear = false;
				_timeBonus = true;
				_timeFrameIndex = 0;
			}
		}
		else if (_pendingGameLose) {
			// In time mode the pending loss stays set here, which also keeps the later branches
			// from running.
			if (timeMode) {
			}
			else {
				// _pendingFrameCount is shared with the victory delay; both pending setters reset
				// it to 0, so the popup appears on the 31st frame after the flag was set.
				_pendingFrameCount++;
				if (_pendingFrameCount>GAME_OVER_PENDING_FRAMES){
					_pendingGameLose = false;
					GameView.GetInstance().StageLose();
				}
			}
		}
		else if (_pendingGameVictory) {
			_pendingFrameCount++;
			if (_pendingFrameCount>GAME_OVER_PENDING_FRAMES){
				_pendingGameVictory = false;
				GameView.GetInstance().StageVictory();
				_gamePlaying = false;
			}
		}
		else {
			// While paused the clock, staged creation and spawn queue all stop; GameResume then
			// moves _gameStartTime forward by the pause length so paused time is not counted.
			if (_gamePause) {
				return;
			}
				
			if (_gamePlaying && !_gamePause && !_timeBonus && !_pendingGameVictory) {
				System.DateTime time = System.DateTime.Now;
				// Elapsed time is wall-clock time since _gameStartTime, which pause, resume and
				// AddTime shift; it does not depend on the frame rate.
				double ms = time.Subtract(_gameStartTime).TotalMilliseconds;
				GameClock.GetInstance().UpdateTime(ms, timeLimit);
				// Once elapsed passes the limit the loss goes pending (popup after the delay),
				// TimeUp is shown, and _gamePlaying is cleared so this check does not repeat.
				if (ms > timeLimit*1000) {
					if (!_pendingGameLose && !_pendingGameVictory) {
						_pendingGameLose = true;
						_pendingFrameCount = 0;
						GameView.GetInstance().TimeUp();
						_gamePlaying = false;
					}
				}
			}
			
			if (InState(GAME_STATE_INIT)) {
				// Every GAME_INIT_FRMAE_GAP frames one full row of cells is created: the cursor
				// walks yCo across colum cells, then wraps to the next xCo, so the board appears
				// bottom row first, one row every second frame. Wall cells advance the cursor but
				// get no cube.
				if (_gameInitFrameIndex%GAME_INIT_FRMAE_GAP == 0) {
					//
					//	随机创建多个水晶
					//
					for (int j=0; j<colum; j++) {
						if(StageManager.GetInstance().BackgroundBlockWall(_gameInitIndexX, _gameInitIndexY)==false){
							// Filling bottom-up and left to right means the two cells below and
							// the two to the left already exist, which GenerateRandomTypeEx relies
							// on to avoid a starting run of three.
							int type = GenerateRandomTypeEx(_gameInitIndexX, _gameInitIndexY);
							
							GameObject gameCube = Object.Instantiate(cubePrefab) as GameObject;
							gameCube.transform.parent = _gamePanel.transform;
							gameCube.transform.localScale = new Vector3(1, 1, 1);
							// Cubes are placed directly at their cell centre, with the coordinate
							// set to that same cell.
							gameCube.transform.localPosition = GetCubePosition(_gameInitIndexX, _gameInitIndexY);
							GameCube cube = gameCube.GetComponent(typeof(GameCube)) as GameCube;
							cube.SetGameCoordinate(_gameInitIndexX, _gameInitIndexY);
							cube.StartMove(1.0f);
							cube.SetCubeType(type);
							
							// The first matching chain marker from stage data wins; cells with
							// none get DisableChain.
							if(StageManager.GetInstance().BackgroundBlockChain(_gameInitIndexX, _gameInitIndexY)){
								cube.EnableChain1();
							}
							else if (StageManager.GetInstance().BackgroundBlockDChain(_gameInitIndexX, _gameInitIndexY)){
								cube.EnableChain2();
							}
							else if (StageManager.GetInstance().BackgroundBlockTChain(_gameInitIndexX, _gameInitIndexY)){
								cube.EnableChain3();
							}
							else{
								cube.DisableChain();
							}
							
							// allCubes is the list searched by GetCubeTypeEx1, HaveCubeWithTarget
							// and the fall routines, so a cube missing from it is invisible to
							// them.
							allCubes.Add(gameCube);
						}
						
						_gameInitIndexY++;
						if (_gameInitIndexY >= colum) {
							_gameInitIndexY = 0;
							_gameInitIndexX++;
						}
						
						// When the cursor passes the top row the board is complete and the state
						// moves to READY, which stops this block from the next frame on.
						if (_gameInitIndexX >= row) {
							//游戏创建完毕, 检查是否有可消除项
							ToState(GAME_STATE_READY);
							// The two tutorial messages show once per engine lifetime, since
							// _trainedFlag and _trainedFlag2 are only ever set to true.
							if (UserManager.GetInstance().Stage == 1 && !_trainedFlag) {
								_trainedFlag = true;
								MessageWindow.GetInstance().ShowWarning("消除之后格子会变成黄金色，把所有的格子都变成黄金色就可以过关！");
							}
							
							if (UserManager.GetInstance().Stage == 2 && !_trainedFlag2) {
								_trainedFlag2 = true;
								MessageWindow.GetInstance().ShowWarning("你可以水平移动宝石到空的格子内！请利用好这个小技巧！");
							}
							
							// After stage 5, on every stage that is a multiple of 3 and until
							// UserManager records NotifiedForReview, a custom message window is
							// shown.
							if (UserManager.GetInstance().Stage > 5) {
								if (!UserManager.GetInstance().NotifiedForReview && UserManager.GetInstance().Stage%3==0) {
									MessageWindow.GetInstance().ShowMessage("", "送你5000金币去给我们写个5星评价可以吗？谢谢亲！", MessageWindow.MESSAGE_WINDOW_CUSTOMER_REVIEW);
								}
							}
						}
					}
				}				
				_gameInitFrameIndex++;
			}		
		
			// Queued column spawns are handled one every second frame: birthQueueIndex counts
			// frames with a non-empty queue and a column is dequeued on even counts.
			if (birthQueue != null && birthQueue.Count>0) {
				Debug.Log("birthQueueIndex="+birthQueueIndex);
				birthQueueIndex++;
				if (birthQueueIndex%2==0) {
					birthOneCubeDo( (int)(birthQueue.Dequeue()));
				}			
			}
		}
		
	}
	
	
	private static GameEngine _instance;
	/// <summary>
	/// Returns null before Start has run, and the most recently started instance if there is more
	/// than one.
	/// </summary>
	public static GameEngine GetInstance() {
		return _instance;
	}
	
	public bool GameTimePlaying() {
		return _gamePlaying;
	}
	
	/// <summary>
	/// True while a loss or victory popup is waiting out its delay.
	/// </summary>
	public bool GamePendingEnd() {
		return _pendingGameLose || _pendingGameVictory;
	}
	
	/// <summary>
	/// Ignored if either outcome is already pending, so the first outcome wins; also pauses the
	/// game.
	/// </summary>
	public void GameLosePending() {
		if(_pendingGameLose||_pendingGameVictory){
			return;
		}
		_pendingFrameCount = 0;
		_pendingGameLose = true;
		GamePause();
	}
	
		
	/// <summary>
	/// Also ignored when an outcome is pending. Records the whole seconds left as the time bonus: a
	/// 300 s limit with 245.8 s elapsed gives 300 - 245 = 55. _gamePendingV blocks drags until
	/// GameStart clears it. The game is not paused.
	/// </summary>
	public void GameVictoryPending() {
		if(_pendingGameLose||_pendingGameVictory){
			return;
		}
		_pendingFrameCount = 0;
		_pendingGameVictory = true;
		_gamePendingV = true;
		
		System.DateTime time = System.DateTime.Now;
		double ms = time.Subtract(_gameStartTime).TotalMilliseconds;
		_timeBonusValue = timeLimit-(int)(ms/1000);
	}
	
	/// <summary>
	/// Rebuilds the board in place when CheckIfCanSwitch finds no move: every GameCube under the
	/// game panel is destroyed, the background is recreated from the current stage data and staged
	/// creation restarts. The clock, stage data and timeLimit stay as they are.
	/// </summary>
	public void GameReinit() {		
		int count = _gamePanel.transform.childCount;
		for(int i=0;i<count;i++){
			GameObject child = _gamePanel.transform.GetChild(i).gameObject;
			if(child==null){
				continue;
			}
			GameCube childCube = child.GetComponent(typeof(GameCube)) as GameCube;
			if(childCube!=null){
				childCube.DestroyMeIm();
			}
		}	
		
		if (_cubeBackground!=null) {
			Destroy (_cubeBackground);
		}		
		
		DestroyGameBackground();
		
		ToState(GAME_STATE_INIT);
		GenerateGameBackground();
		InitCubeData();
		InitCubeFocus();
	}
	
	/// <summary>
	/// Sets up a stage: type count and time limit from the stage and purchases, then stage data,
	/// background, skills and empty grids, leaving the state at INIT so Update creates the cubes
	/// over the next frames.
	/// </summary>
	public void GameStart() {
		
		if (StageManager.GetInstance().CurrentStage<=1){
			_cubeTypeCount = 5;
		}
		else if (StageManager.GetInstance().CurrentStage<=39){
			_cubeTypeCount = 6;
		}
		else {
			_cubeTypeCount = 7;
		}
		
		timeLimit = 300;
		// Plus5Min is checked last, so with both purchases the limit is 600 s.
		if (UserManager.GetInstance().Plus2Min) {
			timeLimit = 420;			
		}
		
		if (UserManager.GetInstance().Plus5Min) {
			timeLimit = 600;			
		}
		
		ToState(GAME_STATE_INIT);
		// The start time is kept while the clock is already running, so calling GameStart mid-play
		// does not give back used time.
		if (!_gamePlaying) {
			_gameStartTime = System.DateTime.Now;
		}
		
		_gamePause = false;
		
		_pendingGameLose = false;
		_gamePlaying = true;
		_gamePendingV = false;
		StageManager.GetInstance().ReInitStageData(GameView.GetInstance().Stage);
		GenerateGameBackground();
		
		SkillManager.GetInstance().InitSkill();
		InitCubeData();
		InitCubeFocus();
	}
	
	
	private void InitCubeFocus() {
	}
	
	/// <summary>
	/// Allocates fresh grids and lists sized row by colum, which every later grid access depends
	/// on. Old cube objects are not destroyed here; GameReinit destroys them before calling it.
	/// </summary>
	private void InitCubeData() {
		_data = new int[row, colum];
		_cubeData = new GameObject[row, colum];
		birthQueue = new Queue();
		fallingCubes = new ArrayList();
		allCubes = new ArrayList();
		_gameInitIndexX = 0;
		_gameInitIndexY = 0;
		_gameInitFrameIndex = 0;
		_pressedCubeX = -1;
		_pressedCubeY = -1;
	}
	
	/// <summary>
	/// Returns the previous state; callers in this class ignore it.
	/// </summary>
	private int ToState(int newState) {
		int oldState = _gameState;
		_gameState = newState;
		return oldState;
	}
	
	private bool InState(int state) {
		return _gameState == state;
	}
	
	/// <summary>
	/// Places an object above column yCo at BIRTH_PLACE_OFFSET, using the same column-centre
	/// formula as the spawn code.
	/// </summary>
	private void SetBirthPlace(GameObject obj, int xCo, int yCo) {
		obj.transform.localPosition = new Vector3((yCo + 1) * tileWidth - tileWidth/2, BIRTH_PLACE_OFFSET, 0);
	}
	
	/// <summary>
	/// Finds a cube by its target coordinate with a linear search of allCubes; returns -1 when
	/// there is none, which covers out-of-range and wall cells and never equals a type.
	/// </summary>
	private int GetCubeTypeEx1(int xCo, int yCo) {
		foreach (GameObject obj in allCubes) {
			GameCube cube = obj.GetComponent(typeof(GameCube)) as GameCube;
			if (cube.GetCOX() == xCo && cube.GetCOY() == yCo) {
				return cube.GetCubeType();
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so types run from 1 to
	/// _cubeTypeCount. The draw repeats while it would complete three with the two cells below or
	/// the two to the left; at most two values are excluded, so with three or more types the loop
	/// ends.
	/// </summary>
	private int GenerateRandomTypeEx(int xCo, int yCo) {
		int type = Random.Range(1, _cubeTypeCount + 1);
		int down1 = GetCubeTypeEx1(xCo - 1, yCo);
		int down2 = GetCubeTypeEx1(xCo - 2, yCo);
		int left1 = GetCubeTypeEx1(xCo, yCo - 1);
		int left2 = GetCubeTypeEx1(xCo, yCo - 2);
		while (type == down1 && type == down2 || type == left1 && type == left2) {
			type = Random.Range(1, _cubeTypeCount + 1);
		}
		return type;
	}
	
	/// <summary>
	/// Refill cubes use this plain draw, so new runs can form as cubes land; CubeAtPosition then
	/// clears them as cascades.
	/// </summary>
	private int GenerateRandomType() {
		return Random.Range(1, _cubeTypeCount + 1);
	}
	
	//游戏数据
	private int[,] _data = null;
	/// <summary>
	/// Together with _data above (type value or marker per cell), holds the cube object per cell;
	/// the arrival, fall and destroy callbacks keep the two grids in step, and entries can lag
	/// while cubes are moving.
	/// </summary>
	private GameObject[,] _cubeData = null;
	/// <summary>
	/// Background sprite object per cell, filled by GenerateGameBackground and rewritten when ice,
	/// walls or gold change.
	/// </summary>
	private GameObject[,] _backgroundBlock = null;
	
	/// <summary>
	/// Last moved cell, set by slides and settled arrivals and reset to -1 after a match or a
	/// further fall.
	/// </summary>
	private int _moveCubeX;
	private int _moveCubeY;
	private bool _moveCubeFlag = false;
	
	//当前游戏状态
	private int _gameState = GAME_STATE_NONE;
	
	//游戏开始的坐标和索引(用于实现flash效果)
	private int _gameInitIndexX = 0;
	private int _gameInitIndexY = 0;
	/// <summary>
	/// Cursor and frame counter for staged creation in Update; InitCubeData resets all three.
	/// </summary>
	private int _gameInitFrameIndex = 0;
	
	/// <summary>
	/// Column indexes, stored boxed, waiting for birthOneCubeDo.
	/// </summary>
	private Queue birthQueue;
	private int birthQueueIndex = 0;
	
	/// <summary>
	/// Spawned cubes not yet landed; its count raises the height of each new spawn.
	/// </summary>
	private ArrayList			fallingCubes;
	/// <summary>
	/// Every live cube; NotifyCubeDestroyed removes entries and InitCubeData replaces the list.
	/// </summary>
	private ArrayList			allCubes;
	
	
	//按的起点
	private int _pressedCubeX;
	/// <summary>
	/// Cell last pressed, -1 when none; NotifyCubeDragged takes the drag target relative to it.
	/// </summary>
	private int _pressedCubeY;
	
	//拖动的起点
	private int _draggedCubeX;
	private int _draggedCubeY;
	
	//正在交换
	private bool _switching = false;
	/// <summary>
	/// The two cells of the current swap; _switchingCount counts their arrivals and _switchingPass
	/// records whether either produced a match.
	/// </summary>
	private int _switchingCube1X;
	private int _switchingCube1Y;
	private int _switchingCube2X;
	private int _switchingCube2Y;
	private int _switchingCount = 0;
	private bool _switchingPass = false;
	
	//暂停
	private bool _gamePause = false;
	/// <summary>
	/// True while the stage clock runs; cleared by time-up, delayed victory and GameDestroy.
	/// </summary>
	private bool _gamePlaying = false;	
	
	private bool _gameClear = false;
	
	//游戏胜利
	private bool _timeBonus = false;
	/// <summary>
	/// Whole seconds left at victory, paid out as coins during the time bonus.
	/// </summary>
	private int _timeBonusValue = 0;
	private int _timeFrameIndex = 0;
	private int _timeBonusStep = 1;
	private int _timeBonusFrameGap = 2;
	private bool _gamePendingV = false;
	private int _gameClearIndex = 0;
	
	//焦点同步信息
	private GameObject _cubeBackground = null;
	
	private bool _pendingGameLose = false;
	private bool _pendingGameVictory = false;
	/// <summary>
	/// Frame counter shared by both pending outcomes.
	/// </summary>
	private int _pendingFrameCount = 0;
	
	private System.DateTime lastUpdateTime;
	
	/// <summary>
	/// Start of the stage clock; pause, resume and AddTime shift it rather than keeping elapsed
	/// time separately.
	/// </summary>
	private System.DateTime _gameStartTime;
	
	//storeHint
	private int hintX = 0;
	private int hintY = 0;
	private int hintDirection = 0;
	private bool escPressed = false;
	
	private System.DateTime backupPauseTime;
	
	/// <summary>
	/// Combo factor: reset to 1 by a match from a player swap, raised by each cascade match, read
	/// by GetMagicFactor.
	/// </summary>
	private int magicFactor = 1;
	private int chuiX=-1;
	private int chuiY=-1;
	
	/// <summary>
	/// Interstitial state: OnApplicationPause arms _pendingDisplayInterstitial and
	/// CheckInterstitial counts it down.
	/// </summary>
	private bool _pausedByInterstitial = false;
	private bool _pendingDisplayInterstitial = false;
	private int _pendingDisplayInterstitialIndex = 0;
	private bool _trainedFlag = false;
	private bool _trainedFlag2 = false;
	
	private bool chuiMode = false;
	
	/// <summary>
	/// Plays a combo sound for the current factor: a distinct clip for each of 2 to 6, one shared
	/// clip for 7 to 20, none for 1 or above 20. Returns the factor unchanged.
	/// </summary>
	public int GetMagicFactor() {
		switch(magicFactor){
		case 2:
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_COMBO_2, 100, 3);
			break;
		case 3:
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_COMBO_3, 100, 3);
			break;
		case 4:
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_COMBO_4, 100, 3);
			break;
		case 5:
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_COMBO_5, 100, 3);
			break;
		case 6:
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_COMBO_6, 100, 3);
			break;
		case 7:
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
		case 16:
		case 17:
		case 18:
		case 19:
		case 20:
			
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_COMBO_7, 100, 3);
			break;
		}
		return magicFactor;
	}
	
	/// <summary>
	/// Called when a cube arrives at (xCo, yCo). Counts the same-type run through the cell along
	/// xCo, then along yCo, and destroys each run of three or more. IsCubeOfType skips moving
	/// cubes, so only settled neighbours count.
	/// </summary>
	private bool CheckDisappear(int xCo, int yCo) {
		bool result = false;
		
		if (_cubeData[xCo, yCo] == null) {
			return result;
		}
	
		//检查横向
		int count = 1;
		int j;
		int shift = 0;
		int shift2 = 0;
		// shift2 and shift count the matches below and above xCo; shift sets where the destruction
		// sweep starts.
		for (j=xCo-1; j>=0; j--) {
			if (IsCubeOfType(j, yCo, _data[xCo, yCo])) {
				count++;
				shift2++;
			}
			else {
				j = -1;
				break;
			}
		}
		
		//向右检查
		for (j=xCo+1; j<row; j++) {
			if (IsCubeOfType(j, yCo, _data[xCo, yCo])) {
				count++;
				shift++;
			}
			else {
				j = 10;
				break;
			}
		}
		
		//获得横向连续出现的个数
		if (count >= 3) {
			// A match from a player swap (_switching) resets magicFactor to 1 and lets
			// SkillManager.AddTypeEx decide whether the skill fires; a cascade match raises
			// magicFactor instead. An L or T shape runs this once per axis.
			bool magic = false;
			int n = 0;
			if (_switching) {
				if (SkillManager.GetInstance().AddTypeEx(_data[xCo, yCo])) {
					magic = true;
				}
				magicFactor = 1;
			}
			else {
				magicFactor++;
			}
			
			if (magic) {
				InvokeSkillMagic(xCo, yCo, _data[xCo, yCo]);
			}
			
			// Destroys from the far end toward the landing cell, then the cell, then downward,
			// each with one more frame of delay. Example: a run over xCo 2 to 5 landing at 3
			// (shift 2) gives 5 delay 0, 4 delay 1, 3 delay 2, 2 delay 3.
			for (j=xCo+shift; j>xCo; j--) {
				if (IsCubeOfType(j, yCo, _data[xCo, yCo])) {
					if (magic && _data[xCo, yCo]!=GAME_CUBE_WOOD) {
						InvokeSkillMagic(j, yCo, _data[xCo, yCo]);
					}
					DestroyCube(j, yCo, n++);
				}
				else {
					j = 10;
					break;
				}
			}
			
			DestroyCube(xCo, yCo, n++);

			for (j=xCo-1; j>=0; j--) {
				if (IsCubeOfType(j, yCo, _data[xCo, yCo])) {
					if (magic && _data[xCo, yCo]!=GAME_CUBE_WOOD) {
						InvokeSkillMagic(j, yCo, _data[xCo, yCo]);
					}
					DestroyCube(j, yCo, n++);
				}
				else {
					j = -1;
					break;
				}
			}
			
			result = true;
		}
		
		//检查横向
		count = 1;
		for (j=yCo-1; j>=0; j--) {
			if (IsCubeOfType(xCo, j, _data[xCo, yCo])) {
				count++;
			}
			else {
				j = -1;
				break;
			}
		}
		
		for (j=yCo+1; j<colum; j++) {
			if (IsCubeOfType(xCo, j, _data[xCo, yCo])) {
				count++;
			}
			else {
				j = 10;
				break;
			}
		}
		
		if (count >= 3) {
			bool magic = false;
			if (_switching) {
				if (SkillManager.GetInstance().AddTypeEx(_data[xCo, yCo])) {
					magic = true;
				}
				magicFactor = 1;
			}
			else {
				magicFactor++;
			}
			
			DestroyCube(xCo, yCo);
			
			if (magic) {
				InvokeSkillMagic(xCo, yCo, _data[xCo, yCo]);
			}
						
			for (j=yCo-1; j>=0; j--) {
				if (IsCubeOfType(xCo, j, _data[xCo, yCo])) {
					if (magic && _data[xCo, yCo]!=GAME_CUBE_WOOD) {
						InvokeSkillMagic(xCo, j, _data[xCo, yCo]);
					}
					DestroyCube(xCo, j);
				}
				else {
					j = -1;
					break;
				}
			}
			
			for (j=yCo+1; j<colum; j++) {
				if (IsCubeOfType(xCo, j, _data[xCo, yCo])) {
					if (magic  && _data[xCo, yCo]!=GAME_CUBE_WOOD) {
						InvokeSkillMagic(xCo, j, _data[xCo, yCo]);
					}	
					DestroyCube(xCo, j);
				}
				else {
					j = 10;
					break;
				}
			}
			
			result = true;
		}
		
		// A match cancels the last-move coordinates recorded by the slide and arrival paths.
		if (result) {
			_moveCubeX = _moveCubeY = -1;
		}
		
		return result;
	}
	
	public void InvokeSkillMagic(int xCo, int yCo, int type) {
	}
	
	/// <summary>
	/// Gives back seconds by moving the start time forward, capped at the whole seconds already
	/// elapsed so elapsed time stays non-negative: at 12.7 s elapsed, AddTime(30) shifts by 12,
	/// leaving 0.7 s.
	/// </summary>
	public void AddTime(float second) {
		System.DateTime time = System.DateTime.Now;
		double ms = time.Subtract(_gameStartTime).TotalMilliseconds;
		int currentTime = (int)(ms/1000);
		if (second>currentTime) {
			second = currentTime;
		}
		_gameStartTime = _gameStartTime.AddSeconds(second);
		MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_MAGIC_CLOCK, 100, 3);
	}
	
	/// <summary>
	/// True only when a press is recorded and (xCo, yCo) is an orthogonal neighbour of it (distance
	/// 1); the pressed cell itself and diagonals give false.
	/// </summary>
	private bool CheckCanMove(int xCo, int yCo) {
		if (_pressedCubeX == xCo && _pressedCubeY == yCo) {
			return false;
		}
		
		if (_pressedCubeX >= 0 && _pressedCubeY >= 0 
			&& Mathf.Abs (xCo-_pressedCubeX) + Mathf.Abs(yCo-_pressedCubeY) == 1)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Records the pressed cell before any check, so NotifyCubeDragged uses it even when the click
	/// is refused; every path returns false.
	/// </summary>
	public bool NotifyClickCube(int xCo, int yCo, GameObject cube) {
		_pressedCubeX = xCo;
		_pressedCubeY = yCo;
		
		if (_switching) {
			return false;
		}
		
		if (ISDestroying(xCo, yCo)) {
			return false;
		}
		
		if (HaveMovingCubes()) {
			return false;
		}
	
		return false;
	}
	
	/// <summary>
	/// Swaps the pair back after a swap that made no match. The flags are set before the null
	/// checks; _switchingPass true makes the next two arrivals in CubeAtPosition end the switch
	/// instead of swapping again, and ComboManager.Wrong reports the failed move.
	/// </summary>
	private void ReSwitch() {
		_switching = true;
		_switchingPass = true;
		_switchingCount = 0;
		
		if (_cubeData[_switchingCube1X, _switchingCube1Y] == null) {
			return ;
		}
		if (_cubeData[_switchingCube2X, _switchingCube2Y] == null) {
			return ;
		}
		GameCube cube = _cubeData[_switchingCube1X, _switchingCube1Y].GetComponent(typeof(GameCube)) as GameCube;
		cube.SetGameCoordinate(_switchingCube2X, _switchingCube2Y);
		cube.StartMove(1.0f);
		_data[_switchingCube1X, _switchingCube1Y] = GAME_CUBE_SWITCHING;
		
		cube = _cubeData[_switchingCube2X, _switchingCube2Y].GetComponent(typeof(GameCube)) as GameCube;
		cube.SetGameCoordinate(_switchingCube1X, _switchingCube1Y);
		cube.StartMove(1.0f);
		_data[_switchingCube2X, _switchingCube2Y] = GAME_CUBE_SWITCHING;
		
		ComboManager.GetInstance().Wrong();
	}
	
	/// <summary>
	/// Starts a swap between the pressed cell and (xCo, yCo). Both cells carry the SWITCHING marker
	/// until each cube arrives and CubeAtPosition rewrites them; the pressed cube is started with a
	/// factor of 1.2 and the other with 1.0.
	/// </summary>
	private void Switch(int xCo, int yCo) {
		if (_cubeData[_pressedCubeX, _pressedCubeY] == null || _cubeData[xCo, yCo] == null) {
			Debug.Log("Switch   one null");
			return ;
		}
		
		_switching = true;
		_switchingPass = false;
		
		_switchingCube1X = _pressedCubeX;
		_switchingCube1Y = _pressedCubeY;
		_switchingCube2X = xCo;
		_switchingCube2Y = yCo;
		
		_switchingCount = 0;
		GameCube cube = _cubeData[_pressedCubeX, _pressedCubeY].GetComponent(typeof(GameCube)) as GameCube;
		cube.SetGameCoordinate(xCo, yCo);
		cube.StartMove(1.2f);
		_data[_pressedCubeX, _pressedCubeY] = GAME_CUBE_SWITCHING;
		
		cube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		cube.SetGameCoordinate(_pressedCubeX, _pressedCubeY);
		cube.StartMove(1.0f);
		_data[xCo, yCo] = GAME_CUBE_SWITCHING;
	}
	
	/// <summary>
	/// Out-of-range and empty cells are ignored, which lets callers pass neighbours without
	/// checking them; delayFrames goes to DestroyMe.
	/// </summary>
	private void DestroyCube(int xCo, int yCo, int delayFrames = 0) {
		if (xCo < 0 || xCo >= row) {
			return ;
		}
		if (yCo < 0 || yCo >= colum) {			
			return ;
		}
		
		if (_cubeData[xCo, yCo] == null) {
			return ;
		}
		GameCube cube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		cube.DestroyMe(delayFrames);
	}
	
	/// <summary>
	/// False outside the grid, for empty cells and for cubes still moving; otherwise compares the
	/// _data value, so marker cells never match.
	/// </summary>
	private bool IsCubeOfType(int xCo, int yCo, int type) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] == null) {
			return false;
		}
		GameCube cube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		
		if (cube.IsMoving()) {
			return false;
		}
		
		return (_data[xCo, yCo] == type);
	}
	
	/// <summary>
	/// Object.Destroy takes effect at the end of the frame, so the children stay in place and the
	/// index loop over the count read up front visits each one.
	/// </summary>
	private void DestroyGameBackground() {
		int count = _backgroundPanel.transform.childCount;
		for (int i = 0; i < count; i++) {
			Destroy(_backgroundPanel.transform.GetChild(i).gameObject);
		}	
		
		if (_background1Panel!=null){
			_background1Panel.gameObject.active = false;
		}
	}
	
	public int GetCubeType(int x ,int y) {
		return _data[x,y];
	}
	
	/// <summary>
	/// Builds one background sprite per cell and keeps it in _backgroundBlock so later ice, wall
	/// and gold changes can swap its sprite. The if-chain sets precedence when stage data marks a
	/// cell several ways: wall levels, ice 5 to 1, plain wall (drawn with alpha 0), gold, blank,
	/// gold_H, then the default.
	/// </summary>
	private void GenerateGameBackground() {
		if (_background1Panel!=null){
			_background1Panel.gameObject.active = true;
		}
		
		_backgroundBlock = new GameObject[row,colum];
				
		for (int r=0; r<row; r++) {
			for (int c=0; c<colum; c++) {
				if(testCube){
					GameObject gameCubeTest = Object.Instantiate(cubeTestPrefab) as GameObject;
					gameCubeTest.transform.parent = _backgroundPanel.transform;
					gameCubeTest.transform.localScale = new Vector3(48, 48, 1);
					gameCubeTest.transform.localPosition = new Vector3(c * tileWidth, r * tileHeight, -4);
					CubeTestScript cubeTest = gameCubeTest.GetComponent(typeof(CubeTestScript)) as CubeTestScript;
					cubeTest.SetCoordinates (r, c);
				}
				
				GameObject background = Object.Instantiate(cubeBackgroundPrefab) as GameObject;
				_backgroundBlock[r,c] = background;
				background.transform.parent = _backgroundPanel.transform;
				background.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
				// Background tiles sit at the cell corner (c * tileWidth, r * tileHeight) at z 1,
				// behind cubes at z -0.5 from GetCubePosition.
				background.transform.localPosition = new Vector3(c * tileWidth, r * tileHeight, 1);
				UISprite backgroundSprite = background.GetComponent(typeof(UISprite)) as UISprite;
				
				if (StageManager.GetInstance().BackgroundBlockWall1(r,c)) {
					backgroundSprite.spriteName = "cubeBackground7";
					backgroundSprite.alpha = 1;
				}
				else if (StageManager.GetInstance().BackgroundBlockWall2(r,c)) {
					backgroundSprite.spriteName = "cubeBackground8";
					backgroundSprite.alpha = 1;
				}
				else if (StageManager.GetInstance().BackgroundBlockIce5(r,c)) {
					backgroundSprite.spriteName = "cubeTerrainIce5";
					backgroundSprite.alpha = 1;
				}
				else if (StageManager.GetInstance().BackgroundBlockIce4(r,c)) {
					backgroundSprite.spriteName = "cubeTerrainIce4";
					backgroundSprite.alpha = 1;
				}
				else if (StageManager.GetInstance().BackgroundBlockIce3(r,c)) {
					backgroundSprite.spriteName = "cubeTerrainIce3";
					backgroundSprite.alpha = 1;
				}
				else if (StageManager.GetInstance().BackgroundBlockIce2(r,c)) {
					backgroundSprite.spriteName = "cubeTerrainIce2";
					backgroundSprite.alpha = 1;
				}
				else if (StageManager.GetInstance().BackgroundBlockIce1(r,c)) {
					backgroundSprite.spriteName = "cubeTerrainIce1";
					backgroundSprite.alpha = 1;
				}
				else if (StageManager.GetInstance().BackgroundBlockWall(r,c)) {
					backgroundSprite.spriteName = "cubeBackground2";
					backgroundSprite.alpha = 0;
				}
				else if (StageManager.GetInstance().BackgroundBlockGold(r,c)) {
					if(SJQMode){
						backgroundSprite.spriteName = "cubeBackground1";
					}
					else{
						backgroundSprite.spriteName = "cubeBackground";
					}
					backgroundSprite.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundBlockBlank(r,c)){
					backgroundSprite.spriteName = "cubeBackground";
					backgroundSprite.alpha = 1;
				}
				else if(StageManager.GetInstance().BackgroundBlockGold_H(r,c)){
					if (SJQMode) {
						backgroundSprite.spriteName = "cubeBackground2";
					}
					else {
						backgroundSprite.spriteName = "cubeBackground";
					}
					backgroundSprite.alpha = 1;
				}
				else {
					backgroundSprite.spriteName = "cubeBackground";
					backgroundSprite.alpha = 1;
				}
				
				backgroundSprite.depth = -1;
			}
		}
	}
	
	/// <summary>
	/// Centre of cell (x, y): the column index sets the horizontal coordinate and the row index the
	/// vertical one. Example: with 80 by 80 tiles, cell (2, 3) is at (280, 200, -0.5).
	/// </summary>
	public Vector3 GetCubePosition(int x, int y) {
		return new Vector3(y * tileWidth + tileWidth/2, x * tileHeight + tileHeight/2, -0.5f);
	}
	
	public float GetCubeMoveSpeed() {
		return _cubeMoveSpeed;
	}
	
	public float GetCubeFallSpeed() {
		return _cubeMoveSpeed;
	}
	
	/// <summary>
	/// Resynchronises one column from allCubes by each cube's target row, writing both grids. If
	/// two cubes claim one row, the last one found is moved to the lowest unclaimed row: claims 0,
	/// 1, 1, 3 mark rows 0, 1 and 3, so the duplicate goes to row 2.
	/// </summary>
	private void FixColum(int col) {
		bool[] complete = new bool[row];
		GameObject repeatedObj = null;
		for (int i = 0; i < row; i++) {
			complete[i] = false;
		}
		
		foreach (GameObject obj in allCubes) {
			GameCube cube = obj.GetComponent(typeof(GameCube)) as GameCube;
			if (cube.GetCOY() == col) {
				if (complete[cube.GetCOX()]) {
					repeatedObj = obj;
				}
				else {
					complete[cube.GetCOX()] = true;
					_data[cube.GetCOX(), col] = cube.GetCubeType();
					_cubeData[cube.GetCOX(), col] = obj;
				}
			}
		}
		
		if (repeatedObj != null) {
			int emptyRow = 0;
			for (; emptyRow < row; emptyRow++) {
				if (!complete[emptyRow]) {
					break;
				}
			}
			GameCube cube = repeatedObj.GetComponent(typeof(GameCube)) as GameCube;
			cube.SetGameCoordinate(emptyRow, col);
			cube.StartMove(1.0f);
		}
	}

	/// <summary>
	/// True only when stage data marks a chain and a cube is registered there; FallOneLevel uses
	/// these to count blocked cells at the top of a column.
	/// </summary>
	private bool CubeChain(int xCo, int yCo) {
		return (StageManager.GetInstance().BackgroundBlockChain(xCo, yCo) && _cubeData[xCo,yCo]!=null);
	}

	private bool CubeDChain(int xCo, int yCo) {
		return (StageManager.GetInstance().BackgroundBlockDChain(xCo, yCo) && _cubeData[xCo,yCo]!=null);
	}

	private bool CubeTChain(int xCo, int yCo) {
		return (StageManager.GetInstance().BackgroundBlockTChain(xCo, yCo) && _cubeData[xCo,yCo]!=null);
	}
	
	/// <summary>
	/// Arrival callback for a cube reaching (xCo, yCo): registers it in both grids, clears its
	/// stale previous cell, checks for matches, lets it keep falling into open cells below, settles
	/// a running swap, and rebuilds the board when no move is left.
	/// </summary>
	public void CubeAtPosition(int xCo, int yCo, int type, GameObject cube) {
		
		// The cell still holds the SWITCHING marker but the arriving cube's own target is neither
		// swap cell: the cube is sent down one more level and not registered here.
		if (_data[xCo, yCo] == GAME_CUBE_SWITCHING) {
			GameCube gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.GetCOX() == _switchingCube1X && gameCube.GetCOY() == _switchingCube1Y 
				|| gameCube.GetCOX() == _switchingCube2X && gameCube.GetCOY() == _switchingCube2Y) 
			{
			}
			else {
				gameCube.FallOneLevel();
				Debug.Log("KKKKKKKKKKKKKKKKKKKKKKKKKKKK at position fall one level");
				return ;
			}
		}
		else {
			GameCube gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;
			// A swap cube arriving at a cell without the marker means the column may be out of
			// step, so FixColum rebuilds it before registering.
			if (gameCube.GetCOX() == _switchingCube1X && gameCube.GetCOY() == _switchingCube1Y 
				|| gameCube.GetCOX() == _switchingCube2X && gameCube.GetCOY() == _switchingCube2Y) 
			{
				FixColum(yCo);
			}
		}
		
		_data[xCo, yCo] = type;
		_cubeData[xCo, yCo] = cube;
		
		GameCube oldCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		
		int prevX = oldCube.GetPrevX();
		int prevY = oldCube.GetPrevY();
		
		// Clears the grid entry at the cube's previous cell unless the object now stored there
		// names that same cell as its own previous cell.
		if (prevX >= 0 && prevY >= 0 && _cubeData[prevX, prevY] != null) {
			oldCube = _cubeData[prevX, prevY].GetComponent(typeof(GameCube)) as GameCube;
			if (prevX != oldCube.GetPrevX() || prevY != oldCube.GetPrevY()) {
				_cubeData[prevX, prevY] = null;
			}
		}				
		
		bool result = CheckDisappear(xCo, yCo);
		
		// With no match the cube keeps falling if the cell below is open: in range, not a wall or
		// chain, empty in _data and not the target of another cube.
		if (!result && xCo > 0 && !StageManager.GetInstance().BackgroundBlockWall(xCo-1,yCo) 
			&& !StageManager.GetInstance().BackgroundBlockChain(xCo-1,yCo)
			&& !StageManager.GetInstance().BackgroundBlockDChain(xCo-1,yCo)
			&& !StageManager.GetInstance().BackgroundBlockTChain(xCo-1,yCo)
			&& _data[xCo-1,yCo] == GAME_CUBE_NONE
			&& !HaveCubeWithTarget(xCo-1,yCo)
			) 
		{
			int N = 0;
			// N counts consecutive open cells below. Example: arrival at row 5 with rows 4 and 3
			// open and row 2 occupied gives N = 2; the cube falls 2, and FallNLevel drops the
			// column above it and, when nothing blocks above, spawns 2 new cubes.
			for (int i=xCo-1;i>=0;i--) {
				if (_data[i,yCo]==GAME_CUBE_NONE
					&& !StageManager.GetInstance().BackgroundBlockWall(i,yCo) 
					&& !StageManager.GetInstance().BackgroundBlockChain(i,yCo)
					&& !StageManager.GetInstance().BackgroundBlockDChain(i,yCo)
					&& !StageManager.GetInstance().BackgroundBlockTChain(i,yCo)
					&& !HaveCubeWithTarget(i,yCo)
					) 
				{
					N++;
				}
				else {
					break;
				}
			}
			GameCube gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;
			gameCube.FallNLevel(N);
			
			_data[xCo, yCo] = GAME_CUBE_NONE;
			FallNLevel(xCo, yCo, N);
			_moveCubeX = _moveCubeY = -1;
			return;
		}
		else {		
			// Each swap cell's arrival is counted and any match sets _switchingPass. Once both
			// have arrived the switch ends on a pass; otherwise ReSwitch swaps them back, and
			// because it sets the pass flag the return trip then ends the switch.
			if(_switching){
				if (xCo == _switchingCube1X && yCo == _switchingCube1Y || xCo == _switchingCube2X && yCo == _switchingCube2Y) {
					if (result) {
						_switchingPass = true;
					}
					
					_switchingCount++;
					if (_switchingCount >= 2) {
						if (_switchingPass) {
							_switching = false;
						}
						else {
							ReSwitch();
						}
					}
				}
			}
		}
		
		// A cube that kept falling returned earlier, so it stays in fallingCubes and still raises
		// spawn heights.
		RemoveFalling(cube);
		
		// The full board scan runs on every arrival; when it finds no move, GameReinit rebuilds
		// the board.
		if (!CheckIfCanSwitch()) {
			Debug.Log("There is no swich you can do. Should restart this game!!!");
			GameReinit();
		}
	}
	
	/// <summary>
	/// Tests whether placing type at (xCo, yCo) would complete a run of three: the cell counts as
	/// one and neighbours are matched with IsCubeOfType along each axis. Out-of-range cells give
	/// false.
	/// </summary>
	private bool CheckIfCanWitchSingle(int xCo, int yCo, int type) {
		bool result = false;
		
		if (xCo < 0 || xCo >= row) {
			return result;
		}
		if (yCo < 0 || yCo >= colum) {			
			return result;
		}
		
		//检查横向
		int count = 1;
		int j;
		for (j=xCo-1; j>=0; j--) {
			if (IsCubeOfType(j, yCo, type)) {
				count++;
			}
			else {
				j = -1;
				break;
			}
		}
		
		//向右检查
		for (j=xCo+1; j<row; j++) {
			if (IsCubeOfType(j, yCo, type)) {
				count++;
			}
			else {
				j = 10;
				break;
			}
		}
		
		//获得横向连续出现的个数
		if (count >= 3) {
			result = true;
		}
		
		//检查横向
		count = 1;
		for (j=yCo-1; j>=0; j--) {
			if (IsCubeOfType(xCo, j, type)) {
				count++;
			}
			else {
				j = -1;
				break;
			}
		}
		
		for (j=yCo+1; j<colum; j++) {
			if (IsCubeOfType(xCo, j, type)) {
				count++;
			}
			else {
				j = 10;
				break;
			}
		}
		
		if (count >= 3) {
			result = true;
		}
		
		return result;
	}

	/// <summary>
	/// Linear search of allCubes by target coordinate, so a cell already claimed by a cube on its
	/// way there counts as occupied even while _data is still empty.
	/// </summary>
	private bool HaveCubeWithTarget(int xCo, int yCo) {
		foreach (GameObject cube in allCubes) {
			GameCube gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;
			if(gameCube.GetCOX() == xCo && gameCube.GetCOY() == yCo){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// True while any cube moves, is being destroyed or falls; used to block input and, in
	/// CheckIfCanSwitch, to treat the board as not yet settled.
	/// </summary>
	private bool HaveMovingCubes() {
		foreach (GameObject cube in allCubes) {
			GameCube gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsMoving() || gameCube.IsDestroying() || gameCube.IsFalling()) {
				return true;
			}
		}
		return false;
	}
	
	private void StoreHint(int x, int y, int direction) {
			hintX = x;
			hintY = y;
			hintDirection = direction;
	}
	
	/// <summary>
	/// Looks for any legal move and stores the first one found as the hint. A running swap or any
	/// moving cube counts as a move, since the board is still changing.
	/// </summary>
	private bool CheckIfCanSwitch() {
		if (_switching) {
			return true;
		}
	
		for (int xCo = 0; xCo < row; xCo++) {
			for (int yCo = 0; yCo < colum; yCo++) {
				
				if (HaveMovingCubes()) {
					return true;
				}
				
				if (StageManager.GetInstance().BackgroundBlockChain(xCo,yCo) ||
					StageManager.GetInstance().BackgroundBlockDChain(xCo,yCo) ||
					StageManager.GetInstance().BackgroundBlockTChain(xCo,yCo) ||
					StageManager.GetInstance().BackgroundBlockWall(xCo,yCo)) 
				{
					continue;
				}
				
				// During INIT empty cells are tested too; after it they are skipped.
				if (!InState(GAME_STATE_INIT) && _data[xCo,yCo]==GAME_CUBE_NONE) {
					continue;
				}
				
				int cubeType = _data[xCo,yCo];
				
				// Simulates a swap with the neighbour below: its type is written into this cell,
				// so the run check from the neighbour's cell sees the board as it would be after
				// the swap, and cubeType is tested there. Every exit restores the cell; at xCo 0
				// nothing is written and CheckIfCanWitchSingle returns false for row -1.
				if (xCo >=1) {
					_data[xCo,yCo] = _data[xCo-1,yCo];
				}
				
				if (!StageManager.GetInstance().BackgroundBlockChain(xCo-1,yCo)
					&& !StageManager.GetInstance().BackgroundBlockDChain(xCo-1,yCo)
					&& !StageManager.GetInstance().BackgroundBlockTChain(xCo-1,yCo)
					&& !StageManager.GetInstance().BackgroundBlockWall(xCo-1,yCo) 
					&& CheckIfCanWitchSingle(xCo-1, yCo, cubeType)) 
				{
					_data[xCo,yCo] = cubeType;
					StoreHint(xCo, yCo, HINT_DRECTION_DOWN);
					return true;
				}
				
				// Sliding into an empty non-wall cell below also counts as a move, matching the
				// slide in NotifyCubeDragged.
				if (xCo >= 1 && _data[xCo-1,yCo]==GAME_CUBE_NONE 
					&& !StageManager.GetInstance().BackgroundBlockWall(xCo-1,yCo)) {
					_data[xCo,yCo] = cubeType;
					StoreHint(xCo, yCo, HINT_DRECTION_DOWN);
					return true;		
				}
			
				_data[xCo,yCo] = cubeType;
				
				if (xCo < row-1) {
					_data[xCo,yCo] = _data[xCo+1,yCo];
				}
				
				// Same test with the neighbour above; no empty-cell slide is counted in this
				// direction.
				if (!StageManager.GetInstance().BackgroundBlockChain(xCo+1,yCo) 
					&& !StageManager.GetInstance().BackgroundBlockDChain(xCo+1,yCo)
					&& !StageManager.GetInstance().BackgroundBlockTChain(xCo+1,yCo)
					&& !StageManager.GetInstance().BackgroundBlockWall(xCo+1,yCo) 
					&& CheckIfCanWitchSingle(xCo+1, yCo, cubeType)) 
				{
					_data[xCo,yCo] = cubeType;
					StoreHint(xCo, yCo, HINT_DRECTION_UP);
					return true;
				}
				
				_data[xCo,yCo] = cubeType;
				
				// Left neighbour; an empty-cell slide counts here as well.
				if (yCo >= 1) {
					_data[xCo,yCo] = _data[xCo,yCo-1];
				}
				
				if (!StageManager.GetInstance().BackgroundBlockChain(xCo,yCo-1) 
					&& !StageManager.GetInstance().BackgroundBlockDChain(xCo,yCo-1)
					&& !StageManager.GetInstance().BackgroundBlockTChain(xCo,yCo-1)
					&& !StageManager.GetInstance().BackgroundBlockWall(xCo,yCo-1) 
					&& CheckIfCanWitchSingle(xCo, yCo-1, cubeType)) 
				{
					_data[xCo,yCo] = cubeType;
					StoreHint(xCo, yCo, HINT_DRECTION_LEFT);
					return true;
				}

				if (yCo >= 1 && _data[xCo,yCo-1]==GAME_CUBE_NONE
					&& !StageManager.GetInstance().BackgroundBlockWall(xCo,yCo-1)) {
					_data[xCo,yCo] = cubeType;
					StoreHint(xCo, yCo, HINT_DRECTION_LEFT);
					return true;	
				}
				
				_data[xCo,yCo] = cubeType;
				
				// Right neighbour, with the same two tests.
				if (yCo < colum-1) {
					_data[xCo,yCo] = _data[xCo,yCo+1];
				}
				
				if (!StageManager.GetInstance().BackgroundBlockChain(xCo,yCo+1)
					&& !StageManager.GetInstance().BackgroundBlockDChain(xCo,yCo+1)
					&& !StageManager.GetInstance().BackgroundBlockTChain(xCo,yCo+1)
					&& !StageManager.GetInstance().BackgroundBlockWall(xCo,yCo+1)  
					&& CheckIfCanWitchSingle(xCo, yCo+1, cubeType)) 
				{
					_data[xCo,yCo] = cubeType;
					StoreHint(xCo, yCo, HINT_DRECTION_RIGHT);
					return true;
				}

				if (yCo < colum-1 && _data[xCo,yCo+1]==GAME_CUBE_NONE
					&& !StageManager.GetInstance().BackgroundBlockWall(xCo,yCo+1)) {
					_data[xCo,yCo] = cubeType;
					StoreHint(xCo, yCo, HINT_DRECTION_RIGHT);
					return true;
				}
				
				_data[xCo,yCo] = cubeType;
				
			}
		}
		
		return false;		
	}

	/// <summary>
	/// Logs both grid values for every row of column c.
	/// </summary>
	private void DebugColum(int c) {
		for (int i=0;i<row;i++) {
			Debug.Log ("_data["+i+","+c+"]="+_data[i,c]);
			Debug.Log ("_cubeData["+i+","+c+"]="+_cubeData[i,c]);
			
		}
	}
	
	
	/// <summary>
	/// While other cubes are moving and the cell below is open, the cube is sent down N levels as
	/// in CubeAtPosition instead of being registered; otherwise it goes to CubeAtPosition. With the
	/// board settled, the cell is first recorded as the last moved cell.
	/// </summary>
	public void NotifyCubeNChained(int xCo, int yCo, int type, GameObject cube)
	{
		if(HaveMovingCubes()) {
			if(xCo>0 
				&& !StageManager.GetInstance().BackgroundBlockWall(xCo-1,yCo) 
				&& !StageManager.GetInstance().BackgroundBlockChain(xCo-1,yCo)
				&& !StageManager.GetInstance().BackgroundBlockDChain(xCo-1,yCo)
				&& !StageManager.GetInstance().BackgroundBlockTChain(xCo-1,yCo)
				&& _data[xCo-1,yCo] == GAME_CUBE_NONE
				&& !HaveCubeWithTarget(xCo, yCo)
				) 
			{
				int N = 0;
				for (int i=xCo-1;i>=0;i--) {
					if (_data[i,yCo]==GAME_CUBE_NONE
						&& !StageManager.GetInstance().BackgroundBlockWall(i,yCo) 
						&& !StageManager.GetInstance().BackgroundBlockChain(i,yCo)
						&& !StageManager.GetInstance().BackgroundBlockDChain(i,yCo)
						&& !StageManager.GetInstance().BackgroundBlockTChain(i,yCo)
						&& !HaveCubeWithTarget(i,yCo)
						) 
					{
						N++;
					}
					else {
						break;
					}
				}
				
				GameCube gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;
				gameCube.FallNLevel(N);
				
				_data[xCo, yCo] = GAME_CUBE_NONE;
				FallNLevel(xCo, yCo, N);
				
			}
			else {
				CubeAtPosition(xCo, yCo, type, cube);
			}
		}
		else {
			_moveCubeX = xCo;
			_moveCubeY = yCo;
			CubeAtPosition(xCo, yCo, type, cube);
		}
	}
	
	/// <summary>
	/// Handles a drag from (xCo, yCo) in a touch direction; the target is taken from the pressed
	/// cell set by NotifyClickCube, not from (xCo, yCo). Drags are refused while an outcome is
	/// pending, anything moves, the source is destroying or chained, or a swap runs.
	/// </summary>
	public void NotifyCubeDragged(int xCo, int yCo, int direction, GameObject cube) {
		int tx = _pressedCubeX;
		int ty = _pressedCubeY;
		
		if (_pendingGameLose || _pendingGameVictory || _gamePendingV) {
			return;
		}
		
		if (HaveMovingCubes()) {
			return ;
		}
		
		if (ISDestroying(xCo, yCo)) {
			Debug.Log("cube destroying");
			return ;
		}
		
		if (StageManager.GetInstance().BackgroundBlockChain(xCo, yCo)) {
			return;
		}
		
		
		if (StageManager.GetInstance().BackgroundBlockDChain(xCo, yCo)) {
			return;
		}
		
		if (StageManager.GetInstance().BackgroundBlockTChain(xCo, yCo)) {
			return;
		}
		
		if (_switching) {
			Debug.Log("cube switching");
			return ;
		}
		
		switch(direction) {
		case GameCube.TOUCH_DIRECTION_NONE:
			return;
		case GameCube.TOUCH_DIRECTION_LEFT:
			ty = _pressedCubeY-1;
			break;
		case GameCube.TOUCH_DIRECTION_RIGHT:
			ty = _pressedCubeY+1;
			break;
		// DOWN lowers the row index, matching the bottom-up layout of GetCubePosition.
		case GameCube.TOUCH_DIRECTION_DOWN:
			tx = _pressedCubeX-1;
			break;
		case GameCube.TOUCH_DIRECTION_UP:
			tx = _pressedCubeX+1;
			break;
		}
		
		if (tx < 0 || tx >= row) {
			Debug.Log("tx<0 || tx>=row");
			return ;
		}
		if (ty < 0 || ty >= colum) {
			Debug.Log("ty<0 || ty>=colum");
			return ;
		}
		
		// An empty non-wall target takes the cube without a swap: the source is cleared and,
		// unless the drag was upward, the column above the source drops one level through
		// FallOneLevel.
		if (_data[tx,ty] == GAME_CUBE_NONE && !StageManager.GetInstance().BackgroundBlockWall(tx,ty)) {
			GameCube gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;
			gameCube.SetGameCoordinate(tx, ty);
			gameCube.StartMove(1.0f);
			_data[xCo,yCo] = GAME_CUBE_NONE;
			_cubeData[xCo,yCo] = null;
			if (direction!=GameCube.TOUCH_DIRECTION_UP) { 
				if (_data[xCo,yCo] == GAME_CUBE_DESTROYING) {
					_data[xCo,yCo] = GAME_CUBE_NONE;
				}
				
				FallOneLevel(xCo, yCo);
			}
			_moveCubeFlag = true;
			_moveCubeX = tx;
			_moveCubeY = ty;
			
			return;
		}
		
		// Negative values are the SWITCHING and DESTROYING markers.
		if (_data[tx,ty] < GAME_CUBE_NONE) {
			Debug.Log("_data[tx,ty]==null");
			return ;
		}		
		
		if (_cubeData[tx,ty] == null) {
			Debug.Log("_cubeData[tx,ty]==null");
			return ;
		}
		
		if (StageManager.GetInstance().BackgroundBlockChain(tx, ty)) {
			return;
		}
		
		if (StageManager.GetInstance().BackgroundBlockDChain(tx, ty)) {
			return;
		}
		
		if (StageManager.GetInstance().BackgroundBlockTChain(tx, ty)) {
			return;
		}
		
		// The source cell is rewritten from the dragged cube before the swap so Switch and the
		// later match checks see its real type.
		GameCube oldGameCube = cube.GetComponent(typeof(GameCube)) as GameCube;
		_data[xCo, yCo] = oldGameCube.GetCubeType();
		_cubeData[xCo, yCo] = cube;
		
		if (ISDestroying(tx, ty)) {
			Debug.Log("target destroying");
			return ;
		}
		
		_draggedCubeX = xCo;
		_draggedCubeY = yCo;
		Switch(tx, ty);
	}
	
	/// <summary>
	/// Called when a wall or ice cell is cleared: the cell becomes blank and the column above drops
	/// into it. The +1 passed to FallNLevel covers the freed cell itself: with rows 3 and 2 open
	/// below a cleared row 4, cubes above fall 3 levels and, when nothing blocks above, 3 new ones
	/// spawn.
	/// </summary>
	public void NotifyWallDestroyed(int xCo, int yCo, int lastX, int lastY) {
		_data[xCo, yCo] = GAME_CUBE_NONE;
		StageManager.GetInstance().SetBackgroundBlank(lastX, lastY);
		if (_backgroundBlock[lastX, lastY]!=null){
			UISprite sprite = _backgroundBlock[lastX, lastY].GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeBackground";
			sprite.alpha = 1;
			sprite.MarkAsChanged();
		}
		else {
		}
		
		if (xCo > 0 && !StageManager.GetInstance().BackgroundBlockWall(xCo-1,yCo) 
			&& !StageManager.GetInstance().BackgroundBlockChain(xCo-1,yCo)
			&& !StageManager.GetInstance().BackgroundBlockDChain(xCo-1,yCo)
			&& !StageManager.GetInstance().BackgroundBlockTChain(xCo-1,yCo)
			&& _data[xCo-1,yCo] == GAME_CUBE_NONE 
			&& !HaveCubeWithTarget(xCo, yCo)
			) 
		{
			int N = 0;
			for (int i=xCo-1;i>=0;i--) {
				if (_data[i,yCo]==GAME_CUBE_NONE
					&& !StageManager.GetInstance().BackgroundBlockWall(i,yCo) 
					&& !StageManager.GetInstance().BackgroundBlockChain(i,yCo)
					&& !StageManager.GetInstance().BackgroundBlockDChain(i,yCo)
					&& !StageManager.GetInstance().BackgroundBlockTChain(i,yCo)
					&& !HaveCubeWithTarget(i,yCo)
					) 
				{
					N++;
				}
				else {
					break;
				}
			}

			Debug.Log ("NotifyCubeNChained  fall n level  2   N="+N+",["+xCo+","+yCo+"]");
			
			_data[xCo, yCo] = GAME_CUBE_NONE;
			FallNLevel(xCo, yCo, N+1);		
		}
		else {		
			FallOneLevel(xCo, yCo);
		}
	}
	
	
	/// <summary>
	/// Called when a cube finishes destroying. The background at (lastX, lastY) turns gold (the
	/// BLANK_W variant becomes gold_H), the cube leaves allCubes, the column above drops one level,
	/// and with checkWall true each of the four neighbours loses one level of ice or wall.
	/// </summary>
	public void NotifyCubeDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY, bool checkWall = true) {
		_data[xCo, yCo] = GAME_CUBE_NONE;
		if (StageManager.GetInstance().BackgroundBlockBLANK_W(lastX, lastY)) {
			StageManager.GetInstance().SetBackgroundGoldH(lastX, lastY);
			if (_backgroundBlock[lastX, lastY]!=null){
				UISprite sprite = _backgroundBlock[lastX, lastY].GetComponent(typeof(UISprite)) as UISprite;
				if (SJQMode) {
					sprite.spriteName = "cubeBackground2";	
				}
				else {
					sprite.spriteName = "cubeBackground";
				}
				
				sprite.alpha = 1;
				sprite.MarkAsChanged();
			}
			else {
			}
		}
		else {
			StageManager.GetInstance().SetBackgroundGold(lastX, lastY);
			if (_backgroundBlock[lastX, lastY]!=null){
				UISprite sprite = _backgroundBlock[lastX, lastY].GetComponent(typeof(UISprite)) as UISprite;
				if (SJQMode) {
					sprite.spriteName = "cubeBackground1";	
				}
				else {
					sprite.spriteName = "cubeBackground";
				}			
				sprite.alpha = 1;
				sprite.MarkAsChanged();
			}
			else {
			}
		}
		allCubes.Remove(cube);
		
		FallOneLevel(xCo, yCo);
		
		if (checkWall) {
			CheckDestroyTypeWall(xCo-1,yCo);
			CheckDestroyTypeWall(xCo+1,yCo);
			CheckDestroyTypeWall(xCo,yCo-1);
			CheckDestroyTypeWall(xCo,yCo+1);
		}
	}
	
	public void DestroyBackgroundChui(int xCo, int yCo) {
	}
	
	/// <summary>
	/// Lowers one cell by one step: blank becomes gold, each ice level drops by one with ice 1
	/// becoming blank, wall 2 becomes wall 1 and wall 1 becomes blank. When ice 1 or wall 1 turns
	/// blank, NotifyWallDestroyed lets the column refill. Only the first matching branch runs per
	/// call.
	/// </summary>
	public void DestroyWallByChui(int xCo, int yCo) {		
		if (xCo<0 || xCo>=row) {
			return ;
		}
		
		if (yCo<0 || yCo>=colum) {
			return ;
		}
		
		if (StageManager.GetInstance().BackgroundBlockBlank(xCo, yCo)) {
			StageManager.GetInstance().SetBackgroundGold(xCo, yCo);
			UISprite sprite = _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeBackground1";
			sprite.alpha = 1;
			sprite.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_FALL_GROUND, 100, 3);
		}
		else if (StageManager.GetInstance().BackgroundBlockIce5(xCo, yCo)) {
			StageManager.GetInstance().SetBackgroundIce4(xCo, yCo);
			UISprite sprite = _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeTerrainIce4";
			sprite.alpha = 1;
			sprite.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_ICE, 100, 2);
			
			GameObject effect = Object.Instantiate(DestroyIceEffectPrefab) as GameObject;
			// The effect is placed 0.1 in front of the tile on z.
			effect.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, sprite.transform.position.z - 0.1f);
		}
		else if (StageManager.GetInstance().BackgroundBlockIce4(xCo, yCo)) {
			StageManager.GetInstance().SetBackgroundIce3(xCo, yCo);
			UISprite sprite = _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeTerrainIce3";
			sprite.alpha = 1;
			sprite.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_ICE, 100, 2);
			
			GameObject effect = Object.Instantiate(DestroyIceEffectPrefab) as GameObject;
			effect.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, sprite.transform.position.z - 0.1f);
		}
		else if (StageManager.GetInstance().BackgroundBlockIce3(xCo, yCo)) {
			StageManager.GetInstance().SetBackgroundIce2(xCo, yCo);
			UISprite sprite = _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeTerrainIce2";
			sprite.alpha = 1;
			sprite.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_ICE, 100, 2);
			
			GameObject effect = Object.Instantiate(DestroyIceEffectPrefab) as GameObject;
			effect.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, sprite.transform.position.z - 0.1f);
		}
		else if (StageManager.GetInstance().BackgroundBlockIce2(xCo, yCo)) {
			StageManager.GetInstance().SetBackgroundIce1(xCo, yCo);
			UISprite sprite = _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeTerrainIce1";
			sprite.alpha = 1;
			sprite.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_ICE, 100, 2);
			
			GameObject effect = Object.Instantiate(DestroyIceEffectPrefab) as GameObject;
			effect.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, sprite.transform.position.z - 0.1f);
		}
		else if (StageManager.GetInstance().BackgroundBlockIce1(xCo, yCo)) {
			StageManager.GetInstance().SetBackgroundBlank(xCo, yCo);
			UISprite sprite = _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeBackground";
			sprite.alpha = 1;
			sprite.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_ICE, 100, 2);
			
			GameObject effect = Object.Instantiate(DestroyIceEffectPrefab) as GameObject;
			effect.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, sprite.transform.position.z - 0.1f);
			
			NotifyWallDestroyed(xCo, yCo, xCo, yCo);
		}
		else if (StageManager.GetInstance().BackgroundBlockWall2(xCo, yCo)) {
			StageManager.GetInstance().SetBackgroundWall1(xCo, yCo);
			UISprite sprite = _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeBackground7";
			sprite.alpha = 1;
			sprite.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_ROCK, 100, 2);
			
			GameObject effect = Object.Instantiate(DestroyWallEffectPrefab) as GameObject;
			effect.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, sprite.transform.position.z - 0.1f);
		}
		else if (StageManager.GetInstance().BackgroundBlockWall1(xCo, yCo)) {
			StageManager.GetInstance().SetBackgroundBlank(xCo, yCo);
			UISprite sprite = _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeBackground";
			sprite.alpha = 1;
			sprite.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_ROCK, 100, 2);
			
			GameObject effect = Object.Instantiate(DestroyWallEffectPrefab) as GameObject;
			effect.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, sprite.transform.position.z - 0.1f);
			
			NotifyWallDestroyed(xCo, yCo, xCo, yCo);
		}
		
	}
	
	/// <summary>
	/// The same one-step reduction as DestroyWallByChui for ice and walls, applied to a neighbour
	/// of a destroyed cube; blank cells are left as they are.
	/// </summary>
	private void CheckDestroyTypeWall(int xCo, int yCo){
		if (xCo<0 || xCo>=row) {
			return ;
		}
		
		if (yCo<0 || yCo>=colum) {
			return ;
		}
		
		if (StageManager.GetInstance().BackgroundBlockIce5(xCo, yCo)) {
			StageManager.GetInstance().SetBackgroundIce4(xCo, yCo);
			UISprite sprite = _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeTerrainIce4";
			sprite.alpha = 1;
			sprite.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_ICE, 100, 2);
			
			GameObject effect = Object.Instantiate(DestroyIceEffectPrefab) as GameObject;
			effect.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, sprite.transform.position.z - 0.1f);
		}
		else if (StageManager.GetInstance().BackgroundBlockIce4(xCo, yCo)) {
			StageManager.GetInstance().SetBackgroundIce3(xCo, yCo);
			UISprite sprite = _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeTerrainIce3";
			sprite.alpha = 1;
			sprite.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_ICE, 100, 2);
			
			GameObject effect = Object.Instantiate(DestroyIceEffectPrefab) as GameObject;
			effect.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, sprite.transform.position.z - 0.1f);
		}
		else if (StageManager.GetInstance().BackgroundBlockIce3(xCo, yCo)) {
			StageManager.GetInstance().SetBackgroundIce2(xCo, yCo);
			UISprite sprite = _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeTerrainIce2";
			sprite.alpha = 1;
			sprite.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_ICE, 100, 2);
			
			GameObject effect = Object.Instantiate(DestroyIceEffectPrefab) as GameObject;
			effect.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, sprite.transform.position.z - 0.1f);
		}
		else if (StageManager.GetInstance().BackgroundBlockIce2(xCo, yCo)) {
			StageManager.GetInstance().SetBackgroundIce1(xCo, yCo);
			UISprite sprite = _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeTerrainIce1";
			sprite.alpha = 1;
			sprite.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_ICE, 100, 2);
			
			GameObject effect = Object.Instantiate(DestroyIceEffectPrefab) as GameObject;
			effect.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, sprite.transform.position.z - 0.1f);
		}
		else if (StageManager.GetInstance().BackgroundBlockIce1(xCo, yCo)) {
			StageManager.GetInstance().SetBackgroundBlank(xCo, yCo);
			UISprite sprite = _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeBackground";
			sprite.alpha = 1;
			sprite.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_ICE, 100, 2);
			
			GameObject effect = Object.Instantiate(DestroyIceEffectPrefab) as GameObject;
			effect.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, sprite.transform.position.z - 0.1f);
			
			NotifyWallDestroyed(xCo, yCo, xCo, yCo);
		}
		else if (StageManager.GetInstance().BackgroundBlockWall2(xCo, yCo)) {
			StageManager.GetInstance().SetBackgroundWall1(xCo, yCo);
			UISprite sprite = _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeBackground7";
			sprite.alpha = 1;
			sprite.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_ROCK, 100, 2);
			
			GameObject effect = Object.Instantiate(DestroyWallEffectPrefab) as GameObject;
			effect.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, sprite.transform.position.z - 0.1f);
			
		}
		else if (StageManager.GetInstance().BackgroundBlockWall1(xCo, yCo)) {
			StageManager.GetInstance().SetBackgroundBlank(xCo, yCo);
			UISprite sprite = _backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
			sprite.spriteName = "cubeBackground";
			sprite.alpha = 1;
			sprite.MarkAsChanged();
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_ROCK, 100, 2);
			
			GameObject effect = Object.Instantiate(DestroyWallEffectPrefab) as GameObject;
			effect.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, sprite.transform.position.z - 0.1f);
			
			NotifyWallDestroyed(xCo, yCo, xCo, yCo);
		}
	}
	
	/// <summary>
	/// Drops a stale object reference when the cube stored here now targets another cell; falling
	/// cubes are left alone.
	/// </summary>
	private void UpdateCubeObject(int xCo, int yCo) {
		if (_cubeData[xCo,yCo] != null) {
			GameCube cube = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
			if (cube.IsFalling()) {
				return ;
			}
			if (xCo != cube.GetCOX() || yCo != cube.GetCOY()) {
				_cubeData[xCo,yCo] = null;
			}
		}	
	}
	
	/// <summary>
	/// A cube leaving a cell by falling clears only the object entry; the type value stays until a
	/// fall routine or an arrival rewrites it.
	/// </summary>
	public void NotifyFalling(int xCo, int yCo, GameObject cube) {
		if (xCo < 0 || xCo >= row) {
			return ;
		}
		if (yCo < 0 || yCo >= colum) {
			return ;
		}
		
		_cubeData[xCo,yCo] = null;
	}
	
	/// <summary>
	/// Marks the cell so ISDestroying, IsCubeOfType and NotifyCubeDragged treat it as busy until
	/// NotifyCubeDestroyed clears it.
	/// </summary>
	public void NotifyDestroying(int xCo, int yCo, GameObject cube) {
		_data[xCo, yCo] = GAME_CUBE_DESTROYING;
	}
	
	/// <summary>
	/// Queues a column index; Update spawns one queued cube every second frame.
	/// </summary>
	private void birthOneCube(int colum) {
		birthQueue.Enqueue(colum);
	}
	
	/// <summary>
	/// The parameter colum hides the field of the same name, so the grid size is read as this.row
	/// and this.colum. N counts blocked cells at the top of the column, and the new cube targets
	/// the highest cell below them.
	/// </summary>
	private void birthOneCubeDo(int colum) {
		int N = 0;
		for (int row=this.row-1;row>=0;row--) {
			if (StageManager.GetInstance().BackgroundBlockWall(row, colum)
				||StageManager.GetInstance().BackgroundBlockChain(row, colum)
				||StageManager.GetInstance().BackgroundBlockDChain(row, colum)
				||StageManager.GetInstance().BackgroundBlockTChain(row, colum)
				) 
			{
				N++;
			}
			else {
				break;
			}
		}
		
		// Caps live cubes at row * colum + WallBlockNum; at or above it nothing spawns. Example: 8
		// by 8 with WallBlockNum 4 allows 68.
		if (allCubes.Count < this.row*this.colum + StageManager.GetInstance().WallBlockNum) {
			int type = GenerateRandomType();
				
			GameObject gameCube = Object.Instantiate(cubePrefab) as GameObject;
			gameCube.transform.parent = _gamePanel.transform;
			gameCube.transform.localScale = new Vector3(1, 1, 1);
			// Spawns above the board at BIRTH_PLACE_OFFSET, raised one tileWidth per cube still
			// falling so spawns made close together stack instead of overlapping.
			gameCube.transform.localPosition = new Vector3((colum + 1) * tileWidth - tileWidth/2, BIRTH_PLACE_OFFSET + fallingCubes.Count*tileWidth, 0);
			GameCube cube = gameCube.GetComponent(typeof(GameCube)) as GameCube;
			
			Debug.Log ("Birth one cube fall N levels N="+N);
			
			cube.SetGameCoordinate(this.row-1-N, colum);
			cube.StartMove(1.0f);
			cube.SetCubeType(type);
			AddFalling(gameCube);
			allCubes.Add(gameCube);
			
		}
	}
		
	
	
	private void AddFalling(GameObject obj) {
		fallingCubes.Add(obj);
	}
	
	private void RemoveFalling(GameObject obj) {
		if (fallingCubes.Contains(obj)) {
			fallingCubes.Remove(obj);
		}
	}
	
	/// <summary>
	/// Drops every cube above (xCo, yCo) in column yCo by N and spawns N new cubes at the top. The
	/// first scan finds the lowest blocking cell (wall or chain) above xCo and whether any open
	/// cell lies beyond it.
	/// </summary>
	public void FallNLevel(int xCo, int yCo, int N) {
		bool hasBlock = false;
		bool fillBlock = false;
		int blockRow = 0;
		
		for (int i=xCo;i<row;i++) {
			if(hasBlock) {
				if (StageManager.GetInstance().BackgroundBlockWall(i,yCo) 
					|| StageManager.GetInstance().BackgroundBlockChain(i,yCo)
					|| StageManager.GetInstance().BackgroundBlockDChain(i,yCo)
					|| StageManager.GetInstance().BackgroundBlockTChain(i,yCo)
					) 
				{
					continue;
				}
				else {
					fillBlock = true;
				}
			}
			else {
				if (StageManager.GetInstance().BackgroundBlockWall(i,yCo)
					|| StageManager.GetInstance().BackgroundBlockChain(i,yCo)
					|| StageManager.GetInstance().BackgroundBlockDChain(i,yCo)
					|| StageManager.GetInstance().BackgroundBlockTChain(i,yCo)
					) 
				{
					hasBlock = true;
					blockRow = i;
				}
				else {
				}
			}
		}
		
		foreach(GameObject obj in allCubes) {
			GameCube cube = obj.GetComponent(typeof(GameCube)) as GameCube;
			if (cube.GetCOY() == yCo
				&& cube.GetCOX() > xCo
				) 
			{
				// With a block above, only cubes at or below it that are not on chained cells
				// fall; cubes beyond the block stay. Each moved cube's old cell is set empty
				// before it falls.
				if (hasBlock) {
					if ((cube.GetCOX()<=blockRow)
						&& !StageManager.GetInstance().BackgroundBlockChain(cube.GetCOX(), cube.GetCOY())	
						&& !StageManager.GetInstance().BackgroundBlockDChain(cube.GetCOX(), cube.GetCOY())
						&& !StageManager.GetInstance().BackgroundBlockTChain(cube.GetCOX(), cube.GetCOY())
						) 
					{
						_data[cube.GetCOX(), cube.GetCOY()] = GAME_CUBE_NONE;
						cube.FallNLevel(N);
					}
				}
				else {
					_data[cube.GetCOX(), cube.GetCOY()] = GAME_CUBE_NONE;
					cube.FallNLevel(N);
				}
			}
		}
		
		// New cubes spawn only when there is no block or nothing open lies beyond it.
		if (!fillBlock) {
			int N1 = 0;
			for (int i=row-1;i>=0;i--) {
				if (StageManager.GetInstance().BackgroundBlockWall(i,yCo)
					|| StageManager.GetInstance().BackgroundBlockChain(i,yCo)
					|| StageManager.GetInstance().BackgroundBlockDChain(i,yCo)
					|| StageManager.GetInstance().BackgroundBlockTChain(i,yCo)
					) 
				{
					N1++;
				}
				else {
					break;
				}
			}
			
			// Spawned cubes fill the N highest open rows below the N1 blocked top cells: with row
			// 8, N1 0 and N 2, i = 0 targets row 6 and i = 1 targets row 7.
			for (int i=0;i<N;i++) {
				if (allCubes.Count < this.row*this.colum + StageManager.GetInstance().WallBlockNum) {
					int type = GenerateRandomType();
					
					GameObject gameCube = Object.Instantiate(cubePrefab) as GameObject;
					gameCube.transform.parent = _gamePanel.transform;
					gameCube.transform.localScale = new Vector3(1, 1, 1);
					gameCube.transform.localPosition = new Vector3((yCo + 1) * tileWidth - tileWidth/2, BIRTH_PLACE_OFFSET + fallingCubes.Count*tileWidth, 0);
					GameCube cube = gameCube.GetComponent(typeof(GameCube)) as GameCube;
					cube.SetGameCoordinate(this.row - 1 - N1-(N-i-1), yCo);
					cube.StartMove(1.0f);
					cube.SetCubeType(type);
					AddFalling(gameCube);
					allCubes.Add(gameCube);
				}
			}
		}
				
	}
	
	/// <summary>
	/// Single-step form of FallNLevel: cubes drop one level and at most one new cube spawns. Its
	/// top-blocked count includes chain cells only while a cube is registered in them.
	/// </summary>
	public void FallOneLevel(int xCo, int yCo) {
		
		bool hasBlock = false;
		bool fillBlock = false;
		int blockRow = 0;
		
		for (int i=xCo;i<row;i++) {
			if(hasBlock) {
				if (StageManager.GetInstance().BackgroundBlockWall(i,yCo) 
					|| StageManager.GetInstance().BackgroundBlockChain(i,yCo)
					|| StageManager.GetInstance().BackgroundBlockDChain(i,yCo)
					|| StageManager.GetInstance().BackgroundBlockTChain(i,yCo)
					) 
				{
					continue;
				}
				else {
					fillBlock = true;
				}
			}
			else {
				if (StageManager.GetInstance().BackgroundBlockWall(i,yCo)
					|| StageManager.GetInstance().BackgroundBlockChain(i,yCo)
					|| StageManager.GetInstance().BackgroundBlockDChain(i,yCo)
					|| StageManager.GetInstance().BackgroundBlockTChain(i,yCo)
					) 
				{
					hasBlock = true;
					blockRow = i;
				}
				else {
				}
			}
		}
		
		foreach(GameObject obj in allCubes) {
			GameCube cube = obj.GetComponent(typeof(GameCube)) as GameCube;
			if (cube.GetCOY() == yCo
				&& cube.GetCOX() > xCo
				) 
			{
				if (hasBlock) {
					if ((cube.GetCOX()<=blockRow)
						&& !StageManager.GetInstance().BackgroundBlockChain(cube.GetCOX(), cube.GetCOY())	
						&& !StageManager.GetInstance().BackgroundBlockDChain(cube.GetCOX(), cube.GetCOY())
						&& !StageManager.GetInstance().BackgroundBlockTChain(cube.GetCOX(), cube.GetCOY())
						) 
					{
						_data[cube.GetCOX(), cube.GetCOY()] = GAME_CUBE_NONE;
						cube.FallOneLevel();
					}
				}
				else {
					_data[cube.GetCOX(), cube.GetCOY()] = GAME_CUBE_NONE;
					cube.FallOneLevel();
				}
			}
		}
		
		if (!fillBlock) {
			int N = 0;
			for (int i=row-1;i>=0;i--) {
				if (StageManager.GetInstance().BackgroundBlockWall(i,yCo)
					|| CubeChain(i,yCo)
					|| CubeDChain(i,yCo)
					|| CubeTChain(i,yCo)
					) 
				{
					N++;
				}
				else {
					break;
				}
			}
			if (allCubes.Count < this.row*this.colum + StageManager.GetInstance().WallBlockNum) {
				int type = GenerateRandomType();
				
				GameObject gameCube = Object.Instantiate(cubePrefab) as GameObject;
				gameCube.transform.parent = _gamePanel.transform;
				gameCube.transform.localScale = new Vector3(1, 1, 1);
				gameCube.transform.localPosition = new Vector3((yCo + 1) * tileWidth - tileWidth/2, BIRTH_PLACE_OFFSET + fallingCubes.Count*tileWidth, 0);
				GameCube cube = gameCube.GetComponent(typeof(GameCube)) as GameCube;
				cube.SetGameCoordinate(this.row-1-N, yCo);
				cube.StartMove(1.0f);
				cube.SetCubeType(type);
				AddFalling(gameCube);
				allCubes.Add(gameCube);
			}
		}
					
	}
	
	
	/// <summary>
	/// Shows the move stored by the last successful CheckIfCanSwitch; the hint is not recomputed
	/// here.
	/// </summary>
	public void Hint() {
		GameHint.GetInstance().Show(hintX, hintY, hintDirection);
	}
	
	/// <summary>
	/// True when a registered cube sits at the cell and is not moving; false outside the grid and
	/// for empty cells.
	/// </summary>
	public bool ISStatic(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] != null) {
			GameCube cube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if (!cube.IsMoving()) {
				return true;
			}
		}
		
		return false;		
	}
	
	/// <summary>
	/// True when the registered cube is destroying or the cell holds the DESTROYING marker; false
	/// outside the grid.
	/// </summary>
	public bool ISDestroying(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] != null) {
			GameCube cube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if (cube.IsDestroying()) {
				return true;
			}
		}
		
		return _data[xCo, yCo] == GAME_CUBE_DESTROYING;
	}
	
	/// <summary>
	/// Stops Update's normal branch and records when the pause began, for GameResume.
	/// </summary>
	public void GamePause() {
		_gamePause = true;
		backupPauseTime = System.DateTime.Now;
	}
	
	/// <summary>
	/// Moves the start time forward by the pause length so paused time is not counted: paused at 50
	/// s elapsed for 20 s, the clock reads 50 s again on resume.
	/// </summary>
	public void GameResume() {
		System.DateTime time = System.DateTime.Now;
		_gameStartTime = _gameStartTime.AddMilliseconds(time.Subtract(backupPauseTime).TotalMilliseconds);
		_gamePause = false;
	}
	
	public bool IsGamePause() {
		return _gamePause;
	}
	
	/// <summary>
	/// Stops the clock and removes every GameCube under the game panel and all background tiles;
	/// the grids and the game state stay until the next GameStart.
	/// </summary>
	public void GameDestroy() {
		_gamePause = false;
		_gamePlaying = false;
		int count = _gamePanel.transform.childCount;
		for(int i=0;i<count;i++){
			GameObject child = _gamePanel.transform.GetChild(i).gameObject;
			if(child==null){
				continue;
			}
			GameCube childCube = child.GetComponent(typeof(GameCube)) as GameCube;
			if(childCube!=null){
				childCube.DestroyMeIm();
			}
		}
		
		if (_cubeBackground!=null) {
			Destroy (_cubeBackground);
		}		
		DestroyGameBackground();
	}
	
	public void GameDestroyDelay(int frames) {
	}
	
	/// <summary>
	/// Random.Range with int bounds excludes the maximum, so damage runs from 12 to 17.
	/// </summary>
	public int GetCubeDamage() {
		return Random.Range(CUBE_DAMAGE-3, CUBE_DAMAGE+3);
	}
	
	/// <summary>
	/// Handles a purchase result code. Each coin code adds its fixed amount, the time codes set
	/// Plus2Min or Plus5Min (read by GameStart for the time limit), and coin, time, full and
	/// ad-removal codes also turn off the ad banner. Every recognised code clears
	/// IAPConnection.Purchasing; an unrecognised code leaves it unchanged.
	/// </summary>
	public void PurchaseCorns(string result) {
		Debug.Log("PurchaseCorns   callback result="+result);
		if (result.Equals("2000C") || result.Equals("JQCN_2000Coins")) {
			UserManager.GetInstance().AddCorns(2000);		
			MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			AdBannerManager.GetInstance().DisableAd();
		}		
		else if (result.Equals("5000C") || result.Equals("JQCN_4400Coins")) {
			UserManager.GetInstance().AddCorns(4400);
			MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			AdBannerManager.GetInstance().DisableAd();
		}
		else if (result.Equals("12000C") || result.Equals("JQCN_7200Coins")) {
			UserManager.GetInstance().AddCorns(7200);
			MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			AdBannerManager.GetInstance().DisableAd();
		}
		else if (result.Equals("21000C") || result.Equals("JQCN_10400Coins")) {
			UserManager.GetInstance().AddCorns(10400);
			MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			AdBannerManager.GetInstance().DisableAd();
		}
		else if (result.Equals("32000C") || result.Equals("JQCN_15000Coins")) {
			UserManager.GetInstance().AddCorns(15000);
			MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			AdBannerManager.GetInstance().DisableAd();
		}
		else if (result.Equals("45000C") || result.Equals("JQCN_36666Coins")) {
			UserManager.GetInstance().AddCorns(36666);
			MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			AdBannerManager.GetInstance().DisableAd();
		}
		else if (result.Equals("99999C") || result.Equals("JQCN_66666Coins")) {
			UserManager.GetInstance().AddCorns(66666);
			MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			AdBannerManager.GetInstance().DisableAd();
		}
		else if (result.Equals("IADRemove")) {
			MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			AdBannerManager.GetInstance().DisableAd();
		}
		else if (result.Equals("2MIN") || result.Equals("JQCN_2min")) {
			MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().Plus2Min = true;
			AdBannerManager.GetInstance().DisableAd();
		}
		else if (result.Equals("5MIN") || result.Equals("JQCN_5min")) {
			MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().Plus5Min = true;
			AdBannerManager.GetInstance().DisableAd();
		}
		else if (result.Equals("FULL")) {
			MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().Plus5Min = true;
			AdBannerManager.GetInstance().DisableAd();
			UserManager.GetInstance().AddCorns(99999);
		}
		else if (result.Equals("FAIL")) {
			MessageWindow.GetInstance().ShowWarning("购买失败！");
			IAPConnection.GetInstance().Purchasing = false;
		}
		else if (result.Equals("RESTORE-F")) {
			MessageWindow.GetInstance().ShowWarning("恢复失败！");
			IAPConnection.GetInstance().Purchasing = false;
		}
		else if (result.Equals("RESTORE-I")) {
			MessageWindow.GetInstance().ShowWarning("恢复成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			AdBannerManager.GetInstance().DisableAd();
		}
		else if (result.Equals("RESTORE-2M")) {
			MessageWindow.GetInstance().ShowWarning("恢复成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().Plus2Min = true;
		}
		else if (result.Equals("RESTORE-MM")) {
			MessageWindow.GetInstance().ShowWarning("恢复成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().Plus5Min = true;
		}
	}
	
	/// <summary>
	/// Turning the mode off moves the ChuiScript object to y 2000 and resets ChuiX and ChuiY to -1;
	/// turning it on changes nothing else.
	/// </summary>
	public bool ChuiMode {
		get {
			return chuiMode;
		}
		
		set {
			chuiMode = value;
			if (!chuiMode) {
				ChuiScript.GetInstance().transform.localPosition = new Vector3(0, 2000, -2);
				chuiX = chuiY = -1;
			}
		}
	}
	
	public int ChuiX {
		get {
			return chuiX;
		}
		
		set {
			chuiX = value;
		}
	}
	
	public int ChuiY {
		get {
			return chuiY;
		}
		
		set {
			chuiY = value;
		}
	}
}
