/*
 * Fits the UI camera and the scene object named GameEngine to the current screen when the scene
 * starts. Start finds the UIRoot on this object and its child Camera, then SetAutoScreenParams
 * derives every value from the screen size.
 */
using UnityEngine;

public class MyUIRoot : MonoBehaviour {

	private static MyUIRoot _instance;

	private UIRoot			_uiRoot;
	private Camera 			_uiCamera;
	private UIPanel			_fixViewPanel;

	public static MyUIRoot GetInstance() {
		return _instance;
	}

	// Use this for initialization
	void Start () {
		_instance = this;

		_uiRoot = this.GetComponent(typeof(UIRoot)) as UIRoot;
		_uiCamera = _uiRoot.transform.FindChild("Camera").GetComponent(typeof(Camera)) as Camera;
	
	
		SetAutoScreenParams();
	}

	// auto set the ui Camera's location... 
	void SetAutoScreenParams() {

		_uiRoot.manualHeight = Screen.height;
		
		// The camera takes the larger of the ratios of a 640x960 reference to the screen. For
		// example, 640x1136 gives 1.0 and 0.845, so the size is 1.0.
		float wScale = 640 / (float)Screen.width;
		float hScale = 960 / (float)Screen.height;

		if (wScale > hScale) {
			_uiCamera.orthographicSize = wScale;
		}
		else {
			_uiCamera.orthographicSize = hScale;
		}

		GameObject content = GameObject.Find("GameEngine").gameObject;

		// Scale and offset are both divided by the screen height, so GameEngine shrinks as the
		// screen grows taller.
		content.transform.localScale = new Vector3(2.0f/_uiRoot.manualHeight, 2.0f/_uiRoot.manualHeight, 2.0f/_uiRoot.manualHeight);
		content.transform.localPosition = new Vector3(-640.0f/_uiRoot.manualHeight, -750.0f/_uiRoot.manualHeight, content.transform.localPosition.z);
	}

	public float UICameraSize() {
		return _uiCamera.orthographicSize;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
