/*
 * Shows one waiting dialog at a time, with a message, a pending event code and a timeout in
 * seconds. Update removes the dialog and clears the event once the timeout has passed since the
 * dialog was shown. Callers check the pending event with the two Is methods. HideWaitingWindow
 * removes only the dialog and leaves the event code set.
 */
using UnityEngine;

public class WaitingWindow : MonoBehaviour {
    public const int WAITING_REQUEST_PRODUCT    = 1;
    public const int WAITING_BUY_PRODUCT        = 2;
    
    public GameObject waitingWindowPrefab;
    private static WaitingWindow _instance;
    
    private GameObject _window;
    private int _waitEvent;
    private int _timeout;
    private System.DateTime _startTime;
    
    // Use this for initialization
    void Start () {
        _instance = this;
        // -1 matches neither event constant, so both checks return false until a dialog is shown.
        _waitEvent = -1;
    }
    
    // Update is called once per frame
    void Update () {
        // The _window test keeps this idle before any dialog is shown. With a timeout of 10, the
        // dialog is removed on the first frame more than 10 seconds after it was shown.
        if(System.DateTime.Now.Subtract(_startTime).TotalSeconds > _timeout && _window) {
            Destroy(_window);
            _window = null;
            _waitEvent = -1;    
        }
    }
    
    public static WaitingWindow GetInstance() {
        return _instance;
    }
    
    public void DisplayWaitingWindow(string message, int waitEvent, int timeout) {
        // Replaces any existing dialog. The new one is instantiated without a parent.
        if(_window) {
            Destroy(_window);
        }
        
        _window = Instantiate(waitingWindowPrefab) as GameObject;
        UILabel content;
        content         = (UILabel)(_window.transform.FindChild("WaitingLabel").GetComponent("UILabel"));
		content.text    = message;
        
        _waitEvent = waitEvent;
        _timeout = timeout;
        _startTime = System.DateTime.Now;
    }
    
    public void HideWaitingWindow() {
        if(_window) {
            Destroy(_window);
            _window = null;
        }
    }
    
    public bool IsWaitingRequestProductInfo() {
        return _waitEvent == WAITING_REQUEST_PRODUCT;
    }
    
    public bool IsWaitingBuy() {
        return _waitEvent == WAITING_BUY_PRODUCT;
    }
}
