/*
 * Switches between full-screen UI panels behind a fade through a black mask. ShowView fades the
 * mask to opaque and records the target in _pendingView. When that tween completes, iTween calls
 * OnCameraFadeInComplete, which runs ShowViewEx to fade the mask clear, move every panel off
 * screen and bring the chosen one to the origin. Start uses the same path for the main view,
 * beginning from an opaque mask. GetInstance returns null until Start runs.
 */
using UnityEngine;

public class UIManager : MonoBehaviour 
{
	/// <summary>
	/// View ids passed to ShowView; any other value hides every panel and shows none.
	/// </summary>
	public const int					VIEW_MAIN	= 1;
	public const int					VIEW_GAME	= 2;
	public const int					VIEW_CHART	= 3;
	public const int					VIEW_ABOUT	= 4;
	public const int					VIEW_STORE	= 5;
	public const int					VIEW_MAP	= 6;
	public const int					VIEW_CHAPTER = 7;


	public float tweenTime;

	 // MainView
	public UIPanel					_mainView;
	// About View
	public UIPanel					_aboutView;
	// Store View
	public UIPanel					_storeView;
	// Game View
	public UIPanel					_gameView;
	// Map View:
	public UIPanel					_mapView;
	// Chapter VIew:
	public UIPanel					_chapterView;

	/// <summary>
	/// Object whose material colour is tweened between opaque black and transparent to cover view
	/// changes.
	/// </summary>
	public GameObject				_cameraMask;

	/// <summary>
	/// The view to show once the current fade-out finishes. CurrentView returns it, so during a
	/// fade it already names the target.
	/// </summary>
	private int 						_pendingView;

	private static UIManager 			_instance;
	

	private int _currentWindowState;

	private GameObject					_uiRoot;
	private Camera 						_camera;
	private UICamera					_uiCamera;
	
	public float 						_cameraFadeTweenTime = 1.0f;

	private bool						launchInteristitial = true;

	// Use this for initialization
	void Start () 
	{
		// Requires an object named UI2DRoot with a child Camera that holds both a Camera and a
		// UICamera.
		_uiRoot = GameObject.Find("UI2DRoot");
		_camera = _uiRoot.transform.FindChild("Camera").GetComponent(typeof(Camera)) as Camera;
		_uiCamera = _uiRoot.transform.FindChild("Camera").GetComponent(typeof(UICamera)) as UICamera;
		_instance = this;

		_camera.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

		// show main view
		_pendingView = VIEW_MAIN;
	
		Debug.Log("UImanager  iTween color TO");
		// The mask starts fully black so the first screen fades in, and the completion callback
		// then shows the main view.
		_cameraMask.gameObject.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
		iTween.ColorTo(_cameraMask.gameObject, iTween.Hash("color", new Color(0.0f, 0.0f, 0.0f, 0.0f), 
		                                                   "time", _cameraFadeTweenTime,
		                                                   "onComplete", "OnCameraFadeInComplete",
		                                                   "onCompleteTarget", gameObject));
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public UICamera GetUICamera() 
	{
		return _uiCamera;
	}

	public static UIManager GetInstance()
	{
		return _instance;
	}

	public Camera GetCamera() 
	{
		return _camera;
	}

	public void OnGameTweenComplete() {
		Debug.Log ("OnGameTweenComplete  start");
	}

	//--- VIEW MANAGE ---//
	private void HideAllViews() {
		// Each panel is deactivated and moved to its own off-screen spot; views that are not
		// assigned are skipped.
		if (_mainView != null) {
			_mainView.transform.localPosition = new Vector3(0.0f,  -1136, 0.0f);
			_mainView.gameObject.active = false;
		}
		
		if (_aboutView != null) {
			_aboutView.gameObject.active = false;
			_aboutView.transform.localPosition = new Vector3(1136, 0.0f, 0.0f);
		}
		
		if (_storeView != null) {
			_storeView.gameObject.active = false;
			_storeView.transform.localPosition = new Vector3(-1136, 0.0f, 0.0f);
		}
		
		if (_gameView != null) {
			_gameView.gameObject.active = false;
			_gameView.transform.localPosition = new Vector3(0, 1136, 0.0f);
		}
		
		if (_mapView != null) {
			_mapView.gameObject.active = false;
			_mapView.transform.localPosition = new Vector3(-1136, -3000, 0.0f);
		}
		
		if (_chapterView != null) {
			_chapterView.gameObject.active = false;
			_chapterView.transform.localPosition = new Vector3(-2272, 0.0f, 0.0f);
			
		}
	}
	
	// should callback after fadein the mask camera
	public void ShowViewEx(int viewIndex){
		// hide all views, show special view

		// set fade in
		iTween.ColorTo(_cameraMask.gameObject, iTween.Hash("color", new Color(0.0f, 0.0f, 0.0f, 0.0f), "time", _cameraFadeTweenTime));

		// hide all views
		HideAllViews();
		
		// Each case except chart and default activates one panel and moves it to the origin. The
		// game view starts play from the user's stage, and the map view scrolls to it.
		switch(viewIndex) 
		{
			case VIEW_MAIN:
				_mainView.gameObject.active = true;
				_mainView.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

				BackgroundPanel.GetInstance().ShowMainBg();
				// This flag is only ever cleared, here on the first visit to the main view.
				if (launchInteristitial) {
					launchInteristitial = false;
				}

				break;
			case VIEW_GAME:
				_gameView.gameObject.active = true;
				_gameView.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				MusicManager.GetInstance().PlayBGM(MusicManager.BGM_CLIP_BG, 100);
				BackgroundPanel.GetInstance().ShowGameBg();
				GameView.GetInstance().GameStartFromStage(UserManager.GetInstance().Stage);
				break;
			// Chart has no panel, so choosing it leaves every view hidden.
			case VIEW_CHART:
				break;
			case VIEW_ABOUT:
				_aboutView.gameObject.active = true;
				_aboutView.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);				
				AutoScrollLabel.GetInstance().ScrollFromStart();
				break;
			case VIEW_STORE:
				_storeView.gameObject.active = true;
				_storeView.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

				break;
			case VIEW_MAP:
				_mapView.gameObject.active = true;
				_mapView.transform.localPosition = new Vector3(0.0f, -60, 0.0f);
				MapPanel.GetInstance().GoStage(UserManager.GetInstance().Stage);
				BackgroundPanel.GetInstance().ShowMapBg();
				break;
			case VIEW_CHAPTER:
				_chapterView.gameObject.active = true;
				_chapterView.transform.localPosition = new Vector3(0.0f, -60, 0.0f);
				BackgroundPanel.GetInstance().ShowMapBg();
				
				break;
			default:
				break;
		}
	}

	public void OnCameraFadeInComplete() 
	{
		// Serves both the first fade-in from Start and every fade-out started by ShowView.
		ShowViewEx(_pendingView);
	}

	public void OnCameraFadeOutComplete() {

	}

	public int CurrentView() 
	{
		return _pendingView;
	}

	// can assign a callback as a delegate, but now, just hide all other view directly
	public void ShowView(int viewIndex) {
		// Start FadeOut
		iTween.ColorTo(_cameraMask.gameObject, iTween.Hash("color", new Color(0.0f, 0.0f, 0.0f, 1.0f), 
		                                                   "time", _cameraFadeTweenTime,
		                                                   "onComplete", "OnCameraFadeInComplete",
		                                                   "onCompleteTarget", gameObject));

		// Read only when the fade-out tween completes.
		_pendingView = viewIndex;

	}

	//--- VIEW MANAGE ---//
}
