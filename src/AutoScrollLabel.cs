/*
 * Scrolls the parent panel upward at a fixed speed until it reaches a set height. The panel's clip
 * range moves by the same amount in the opposite direction, so the visible window stays put while
 * the content moves. Start records the original position and clip offset, and ScrollFromStart puts
 * both back and begins the scroll.
 */
using UnityEngine;

public class AutoScrollLabel : MonoBehaviour {
	private static AutoScrollLabel _instance;
	
	private float scrollSpeed 		= 20.0f;
	private float scrollYLevel		= 308.0f;
	
	private bool scrolling = false;
	private Vector3 _panelOrigPosition;
	private UIPanel _panel;
	private float _origClipY;
	private float _yGap;
	
	// Use this for initialization
	void Start () {
		_instance = this;
		
		_panelOrigPosition	= transform.parent.localPosition;
		_panel								= (UIPanel)transform.parent.GetComponent(typeof(UIPanel));
		_origClipY						= _panel.clipRange.y;
		_yGap									= _panelOrigPosition.y - _origClipY;
	}
	
	// Update is called once per frame
	void Update () {
		if(scrolling) {
			// Once the parent passes scrollYLevel it is clamped there and scrolling stops; only
			// ScrollFromStart starts it again.
			if(transform.parent.localPosition.y > scrollYLevel) {
				transform.parent.localPosition = new Vector3(transform.parent.localPosition.x, 
					scrollYLevel,
				 transform.parent.localPosition.z);	
				scrolling = false;
			} else {
				transform.parent.localPosition = new Vector3(transform.parent.localPosition.x, 
					transform.parent.localPosition.y + scrollSpeed * Time.deltaTime,
					 transform.parent.localPosition.z);
				// Clip Y moves against the panel: if the panel has risen 100 units from its
				// origin, clip Y is the original minus 100, so the clipped area stays fixed on
				// screen.
				_panel.clipRange = new Vector4(_panel.clipRange.x, _origClipY - (transform.parent.localPosition.y - _panelOrigPosition.y), 
																															_panel.clipRange.z, _panel.clipRange.w);
			}
		}
	}
	
	public static AutoScrollLabel GetInstance() {
		return _instance;
	}
	
	public void ScrollFromStart() {
		// Resetting position and clip together keeps them in step before the first scroll frame.
		transform.parent.localPosition = _panelOrigPosition;
		
		_panel.clipRange = new Vector4(_panel.clipRange.x, _origClipY, 
																				_panel.clipRange.z, _panel.clipRange.w);
		
		scrolling = true;
	}
}
