/*
 * Runs the in-game screen flow. It holds stage, target and score, and moves its panels with iTween
 * scale and move tweens whose onComplete callbacks name methods on this object, so each step
 * starts the next. Stage entry goes through GameStart or GameStartFromStage, then the next-stage
 * panel scales in, NextStage runs, and GameEngine.GameStart follows. Timeup, victory and pause
 * follow the same kind of callback chain, and several paths call GameEngine.GameDestroy before
 * switching UIManager views. Other scripts reach this object through GetInstance, which is set in
 * Start.
 */
using UnityEngine;

public class GameView : MonoBehaviour {

	/// <summary>
	/// Number of frames Update counts after OnTimeupFadeInCompleteEx before OnTimeupFadeInComplete
	/// runs.
	/// </summary>
	private const int TIME_UP_LAST_FRAMES = 60;

	/// <summary>
	/// This panel is assigned in the inspector and is only shrunk in Start. The game-over tweens
	/// act on _gameOverPanel, the child found by name.
	/// </summary>
	public UIPanel _gameoverPanel;
	
	public UIPanel _nextStagePanel;

	public UIPanel _completeLevelPanel;


	private static GameView _instance;

	private Vector3 _timeupPanelOrigPosition;
	private UIPanel _timeupPanel;


	private UIPanel _gameOverPanel;
	private UIPanel _newScorePanel;

	private UIPanel _pausePanel;

	private UILabel _scoreLabel;

	private NumberLabel _scoreScript;



	private bool timeupStart;
	private int timeupFrameCount; 


	public float tweenInTime = 0.5f;

	public float tweenOutTime = 0.3f;



	private bool _pause;



	private int _stage;
	private int _target;
	private int _score;

	private Vector3 _stagePanelPos = new Vector3(-55f,426f,-1.0f);


	/// <summary>
	/// Near-zero scale that stands for the hidden state of panels that scale in and out.
	/// </summary>
	private Vector3 scaleToAmt = new Vector3 (0.001f, 0.001f, 0.001f);
		
	// Use this for initialization
	void Start () {
		_instance = this;
		
	
		_pause = false;
		
	
		// Child lookups by name. Renaming any of these children makes Start fail with a null
		// reference.
		_gameOverPanel = (transform.FindChild("GameOver-Panel").GetComponent(typeof(UIPanel)) as UIPanel);


		
		_pausePanel = (transform.FindChild("Pause-Panel").GetComponent(typeof(UIPanel)) as UIPanel);
		_newScorePanel = (transform.FindChild("NewScore-Panel").GetComponent(typeof(UIPanel)) as UIPanel);
		_timeupPanel = (transform.FindChild("Timeup-Panel").GetComponent(typeof(UIPanel)) as UIPanel);


		// Hides the three inspector panels at startup so their first tween grows them from near
		// zero.
		_gameoverPanel.transform.localScale = scaleToAmt;
		_nextStagePanel.transform.localScale = scaleToAmt;
		_completeLevelPanel.transform.localScale = scaleToAmt;

	
	}
	
	// Update is called once per frame
	void Update () {


			// Counts only after OnTimeupFadeInCompleteEx sets timeupStart. On frame 61
			// OnTimeupFadeInComplete runs, and it clears the flag, so it runs once.
			if (timeupStart) {
				timeupFrameCount++;
								
								if (timeupFrameCount > TIME_UP_LAST_FRAMES) {
										OnTimeupFadeInComplete();		
								}
						}
		

	}

		/// <summary>
		/// When the application is paused, this goes through GamePause, which ignores the call
		/// unless play is running.
		/// </summary>
		void OnApplicationPause(bool pause) {
			if (pause) {
			GamePause();
			}
		}

	void OnApplicationFocus(bool focus) {

	}

	public static GameView GetInstance() {

		return _instance;
	}

	/// <summary>
	/// Scales the game-over panel in. OnGameOverScaleInComplete then scales it back out, and
	/// OnGameOverScaleOutComplete ends the game and returns to the main view.
	/// </summary>
	public void TimeUp() {
		
		Debug.Log ("TimeUp  enter");

					iTween.ScaleTo (_gameOverPanel.gameObject, iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", tweenInTime, "islocal", true,"onComplete", "OnGameOverScaleInComplete", "onCompleteTarget", gameObject));
		
		
		
	}
	public void OnGameOverScaleInComplete() {

		Debug.Log ("OnGameOverScaleInComplete  enter");
		
		

		iTween.ScaleTo (_gameOverPanel.gameObject, iTween.Hash ("scale", scaleToAmt, "time", tweenOutTime, "islocal", true,"onComplete", "OnGameOverScaleOutComplete", "onCompleteTarget", gameObject));


	}
	public void OnGameOverScaleOutComplete() {

		Debug.Log ("OnGameOverScaleOutComplete  enter");


		GameEngine.GetInstance().GameDestroy(); 

		UIManager.GetInstance().ShowView(UIManager.VIEW_MAIN);

		AdBannerManager.GetInstance().ShowInterstitialAD();
		// Reports a failed level to Umeng analytics, using the user's stage number.
		Umeng.GA.FailLevel ("Level " + UserManager.GetInstance().Stage);
	}


	public void OnTimeupFadeInCompleteEx() {
		timeupStart = true;
		timeupFrameCount = 0;
		
	}

	public void StageLose() {

	}

	/// <summary>
	/// Victory chain: the complete-level panel scales in, StageManager advances, the panel scales
	/// out, and GameEngine.GameClear runs.
	/// </summary>
	public void StageVictory() {


		Debug.Log ("StageVictory  enter");
		
		
	
		
		iTween.ScaleTo (_completeLevelPanel.gameObject, iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", tweenInTime,"islocal", true, "onComplete", "OnCompleteLevelFadeInComplete", "onCompleteTarget", gameObject));
	}


	public void OnCompleteLevelFadeInComplete() {




		StageManager.GetInstance().GotoNextStage();
		
		iTween.ScaleTo (_completeLevelPanel.gameObject, iTween.Hash ("scale", scaleToAmt, "time", tweenOutTime,"islocal", true, "onComplete", "OnCompleteLevelFadeOutComplete", "onCompleteTarget", gameObject));

	}

	/// <summary>
	/// Shows view 2 and passes _stage + 1 to the next-stage panel's NextStageClick. When the panel
	/// finishes scaling in, NextStage continues the stage-entry chain.
	/// </summary>
	public void NotifyGameClearFinishExt() {

		UIManager.GetInstance ().ShowView (2);
		



		(_nextStagePanel.GetComponent (typeof(NextStageClick)) as NextStageClick).SetStage (_stage + 1);



		_nextStagePanel.transform.localPosition = new Vector3 (0.0f, 0.0f, -2.0f);




		iTween.ScaleTo (_nextStagePanel.gameObject, iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", tweenInTime, "islocal", true, "onComplete", "OnNextStagePanelFadeInComplete", "onCompleteTarget", gameObject));

	}
	public void NotifyGameClearFinish() {
	
		Debug.Log ("NotifyGameClearFinish   stage="+UserManager.GetInstance ().Stage);	
		

		// If CityNumPerStage were 8, stages 1, 9, 17 and so on, plus stage 128, would take view 7.
		// Other stages record the finished level, take view 6 and show an interstitial ad. The
		// game is destroyed on both paths.
		if (UserManager.GetInstance ().Stage % MapPanel.GetInstance ().CityNumPerStage == 1
		    || UserManager.GetInstance ().Stage == 128) {
						GameEngine.GetInstance ().GameDestroy ();
						UIManager.GetInstance ().ShowView (7);
				} else {
						//Show Ad
						GameEngine.GetInstance ().GameDestroy ();


						Umeng.GA.FinishLevel ("Level " + UserManager.GetInstance ().Stage);
			UIManager.GetInstance ().ShowView (6);
						AdBannerManager.GetInstance ().ShowInterstitialAD (); 
				}

	}
	
	
	public void OnCompleteLevelFadeOutComplete() {
		GameEngine.GetInstance().GameClear();
	}
	
	
	
	/// <summary>
	/// Ends the engine game and slides the timeup panel off to x -768. If the target was missed, it
	/// slides in either the new-score panel or the game-over panel.
	/// </summary>
	public void OnTimeupFadeInComplete() {


		timeupStart = false;
		GameEngine.GetInstance().GameDestroy(); 


		iTween.MoveTo (_timeupPanel.gameObject, iTween.Hash ("position", new Vector3 (-768.0f, 0.0f, 0.0f), "time", 2, "islocal", true, "onComplete", "OnTimeupFadeOutComplete", "onCompleteTarget", gameObject));


		// Reaching the target needs no further step here.
		if (_score >= _target) {
			
		} else {

			
		
			// The new score is saved before its panel slides in. Because the check is ">=", tying
			// the stored high score also counts as a new one.
			if(_score >= UserManager.GetInstance ().GetHighScore()){


				UserManager.GetInstance().SetNewHighScore(_score);
				iTween.MoveTo(_newScorePanel.gameObject, iTween.Hash("position",new Vector3 (0.0f, 0.0f, -2.0f), "time",2, "islocal", true,"onComplete", "OnNewScorePanelFadeInComplete", "onCompleteTarget", gameObject));
				
				
			} else {
				iTween.MoveTo(_gameOverPanel.gameObject, iTween.Hash("position",new Vector3 (0.0f, 0.0f, -2.0f), "time",2, "islocal", true));
			}
			



			

			
		}
	}
	
	

	
	public void OnGameOverPanelFadeOutComplete() {
		GameEngine.GetInstance().GameStart();
	}
	
	public void OnGameOverPanelFadeInComplete() {
		
	}
	
	public void OnTimeupFadeOutComplete() {
		
		
		
		
		

	}
	
	
	public void OnNextStagePanelFadeInComplete() {
		NextStage ();
	}
	
	/// <summary>
	/// _stage advances only here, after the panel has shrunk and moved aside; play begins right
	/// after.
	/// </summary>
	public void OnNextStagePanelFadeOutComplete() {
		_stage++;
		GameEngine.GetInstance ().GameStart ();
	}
	
	
	public void FirstStage() {
		
		
	}
	
	
	
	public void NextStage () {


	
		MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_STAGE_COMPLETE, 100, 2);

		



		// Shrinks to 0.2 and moves to (-45, 426) at the same time. Only the scale tween has a
		// callback, and both use tweenOutTime, so they finish together.
		iTween.ScaleTo (_nextStagePanel.gameObject, iTween.Hash ("scale", new Vector3 (0.2f, 0.2f, 0.2f), "time", tweenOutTime, "islocal", true, "onComplete", "OnNextStagePanelFadeOutComplete", "onCompleteTarget", gameObject));

		iTween.MoveTo (_nextStagePanel.gameObject, iTween.Hash ("position", new Vector3 (-45f, 426f, -2.0f), "time", tweenOutTime, "islocal", true));





	}
	

	/// <summary>
	/// Each guard leaves everything unchanged: no play time running, already paused here, a game
	/// pending end, or an engine already paused. Only after all four checks is the engine paused
	/// and the pause panel slid to the centre.
	/// </summary>
	public void GamePause() {


		if (!GameEngine.GetInstance().GameTimePlaying()) {
			

			return;
		}

		if (_pause) {
			
			return;
		}
		if (GameEngine.GetInstance().GamePendingEnd()) {
		
			return;
				}
		
		if (GameEngine.GetInstance().IsGamePause()) {
		
			return;
				}
		GameEngine.GetInstance().GamePause();
		_pause = true;

		iTween.MoveTo (_pausePanel.gameObject, iTween.Hash ("position", new Vector3 (0.0f, 0.0f, -2.0f), "time", 1, "islocal", true));

	}

	/// <summary>
	/// Acts only while paused: slides the pause panel out, ends the engine game and shows view 2.
	/// </summary>
	public void RestartLevel() {
		
		if (!_pause) {
			return;
		}


		
		_pause = false;

		iTween.MoveTo (_pausePanel.gameObject, iTween.Hash ("position", new Vector3 (-768.0f, 0.0f, 0.0f), "time", 1, "islocal", true));
		GameEngine.GetInstance ().GameDestroy ();

		UIManager.GetInstance ().ShowView (2);



	}

	/// <summary>
	/// Like RestartLevel, but it re-enters from stage 1 through GameStart instead of switching
	/// views.
	/// </summary>
	public void NewGame() {
		
		if (!_pause) {
			return;
		}


		
		_pause = false;

		iTween.MoveTo (_pausePanel.gameObject, iTween.Hash ("position", new Vector3 (-768.0f, 0.0f, 0.0f), "time", 1, "islocal", true));
		GameEngine.GetInstance ().GameDestroy ();
		GameStart();
	}
	public void OnPausePanelFadeOutCompleteForNewGame() {
		
	}
	
	
	
	/// <summary>
	/// _pause stays true until the slide-out finishes. The engine resumes in
	/// OnPausePanelFadeOutComplete.
	/// </summary>
	public void GameResume() {
		if (!_pause) {
		return;
		}
		iTween.MoveTo (_pausePanel.gameObject, iTween.Hash ("position", new Vector3 (-768.0f, 0.0f, 0.0f), "time", 1, "islocal", true, "onComplete", "OnPausePanelFadeOutComplete", "onCompleteTarget", gameObject));
	}


	public void OnPausePanelFadeOutComplete() {
		
		GameEngine.GetInstance ().GameResume ();
		_pause = false;
	}


	/// <summary>
	/// Stores stage - 1 because OnNextStagePanelFadeOutComplete adds one before play. For example,
	/// stage 5 is kept as 4, the panel is given 5, and play starts with _stage at 5. Score resets
	/// and StageManager moves to the stage first.
	/// </summary>
	public void GameStartFromStage(int stage) {
		
		Debug.Log ("GameStartFromStage  enter  stage=" + stage);
		
		
		
		_stage = stage - 1;
		_score = 0;
		
		

		StageManager.GetInstance().GotoStage(stage);
		
		
		(_nextStagePanel.GetComponent (typeof(NextStageClick)) as NextStageClick).SetStage (_stage + 1);
		
		
		
		_nextStagePanel.transform.localPosition = new Vector3 (0f, 0f, -2.0f);
		
		

		
		iTween.ScaleTo (_nextStagePanel.gameObject, iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", tweenInTime, "islocal", true, "onComplete", "OnNextStagePanelFadeInComplete", "onCompleteTarget", gameObject));
		

	}



	/// <summary>
	/// Same entry chain from the beginning: _stage 0 becomes 1 before GameEngine.GameStart runs.
	/// </summary>
	public void GameStart() {
		
		_stage = 0;
		_score = 0;
		
		
		(_nextStagePanel.GetComponent (typeof(NextStageClick)) as NextStageClick).SetStage (_stage + 1);
		
		
		
		_nextStagePanel.transform.localPosition = new Vector3 (0f, 0f, -2.0f);
		
		

		
		iTween.ScaleTo (_nextStagePanel.gameObject, iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", tweenInTime, "islocal", true, "onComplete", "OnNextStagePanelFadeInComplete", "onCompleteTarget", gameObject));
		
	}
	
	
	public void Replay() {
		
		
		GameStart();
		
		
		
		
	}
	
	
	/// <summary>
	/// Slides the pause panel out over 2 seconds, clears _pause and shows the main view.
	/// </summary>
	public void BackMainMenuEx() {
		
		
		
		iTween.MoveTo (_pausePanel.gameObject, iTween.Hash ("position", new Vector3 (-768.0f, 0.0f, 0.0f), "time", 2, "islocal", true));
		_pause = false;


		UIManager.GetInstance().ShowView(UIManager.VIEW_MAIN);
		
		
		
		
		
		
	}
	
	
	/// <summary>
	/// Slides the game-over panel off to x 768 and shows the main view. GameOverBackButton starts
	/// the main-menu music after calling this.
	/// </summary>
	public void BackMainMenu() {
		iTween.MoveTo (_gameOverPanel.gameObject, iTween.Hash ("position", new Vector3 (768.0f, 0.0f, 0.0f), "time", 2, "islocal", true));
		

		UIManager.GetInstance().ShowView(UIManager.VIEW_MAIN);
		
		
		
	}
	
	
	/// <summary>
	/// Saves the name, then slides the new-score panel off and the game-over panel in at the same
	/// time. NewHighScoreOKButton passes "HIGH SCORE" when the input is empty.
	/// </summary>
	public void NewScoreInputComplete(string name) {
		UserManager.GetInstance().SetUserName(name);
		
		iTween.MoveTo(_newScorePanel.gameObject, iTween.Hash("position",new Vector3 (-768.0f, 0.0f, 0.0f),"time",2, "islocal",true ,"onComplete", "OnNewScorePanelFadeInComplete", "onCompleteTarget", gameObject)); 
		
		
		iTween.MoveTo(_gameOverPanel.gameObject, iTween.Hash("position",new Vector3 (0.0f, 0.0f, -2.0f),"time",2, "islocal", true));
		
		
		
	}
	
	
	/// <summary>
	/// Starts at 0 before the first stage entry completes. GameViewNextStageLabel adds 1 to show
	/// the upcoming stage.
	/// </summary>
	public int Stage 
	{  
		get { return _stage; } 

		set { _stage = value; } 
		
	}
	
	public int Target 
	{  
		get { return _target; } 

		set { _target = value; } 
		
	}
	
	public int Score 
	{  
		get { return _score; } 
	
		set { _score = value; } 
		
	}





	/// <summary>
	/// Zero or negative values are ignored entirely. Otherwise a "+v" number floats up, and the
	/// first threshold passed (300, 200, 120, 80) adds a praise word; for example, 150 shows
	/// "Great!".
	/// </summary>
	public void AddScoreByCombo(int v) {

		if (v <= 0) {
			return;
		}

		FloatingTextManager.GetInstance().DisplayTextAt(transform, 280, 280, "+" + v.ToString());
		if (v > 300) {
			FloatingTextManager.GetInstance().DisplayTextAt(transform, 220.0f , 200f, "Wowooooo!", 1.5f, 0.2f);
		} else if (v > 200) {

			
			FloatingTextManager.GetInstance().DisplayTextAt(transform, 220.0f , 200f, "Excelent!", 1.5f, 0.2f);
		} else if (v > 120) {
			


			FloatingTextManager.GetInstance().DisplayTextAt(transform, 220.0f , 200f, "Great!", 1.5f, 0.2f);
		} else if (v > 80) {
			


			FloatingTextManager.GetInstance().DisplayTextAt(transform, 220.0f , 200f, "Good!", 1.5f, 0.2f);
		}
		
		AddScore(v);
	}

	/// <summary>
	/// Every call that leaves the score at or above the target calls StageCompletePanel.Show(true),
	/// so later additions call it again.
	/// </summary>
	public void AddScore(int v) {

		_score+=v;
		if(_score >= _target) {

			StageCompletePanel.GetInstance().Show(true);
			
		}
	}


		



}
