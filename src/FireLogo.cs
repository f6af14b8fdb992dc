/*
 * Plays a startup logo. After a delay it spawns one dot every 5 frames; each dot flies from a
 * random spot along y -7 to its slot in StartUPLogo's position table. After holding 100 more
 * frames it tells every dot to ramp down. Level 1 loads once no dot clone can be found by name, or
 * sooner if a touch ends before the ramp-down.
 */
using UnityEngine;

public class FireLogo : MonoBehaviour {	
	public GameObject logoDotPrefab;	
	
	private const int DELAY_FRAME_COUNT 	= 30;
	private const int LAST_FRAME_COUNT		= 100;
	private const int DOT_TIME_GAPE_BY_FRAME = 5;
	
	private const float START_Y_POSITION = -7.0f;
	private const float START_X_POSITION = -3.0f;
	
	private GameObject[] logoDots;
	/// <summary>
	/// Starting at -30 makes the first 31 Update calls only count up to 1.
	/// </summary>
	private int frame_index = -DELAY_FRAME_COUNT;
	private bool rampDown = false;
	
	// Use this for initialization
	void Start () {
		logoDots		= new GameObject[StartUPLogo.LOGO_DOTS_NUM];
	}
	
	// Update is called once per frame
	void Update () {
		if(frame_index <= 0) {
			++frame_index;
			return;
		}
		
		// Dot add per 5 fram count
		if(frame_index <= DOT_TIME_GAPE_BY_FRAME * StartUPLogo.LOGO_DOTS_NUM 
			&& (frame_index % DOT_TIME_GAPE_BY_FRAME) == 0) {
			GameObject dot	= (GameObject)Instantiate( logoDotPrefab);
			// Frame 5 fills slot 0, frame 10 fills slot 1, and so on up to frame 5 ×
			// LOGO_DOTS_NUM.
			logoDots[frame_index / DOT_TIME_GAPE_BY_FRAME - 1]	= dot;
			DotMoveTo dotMove 	= dot.GetComponent(typeof(DotMoveTo)) as DotMoveTo;
			dotMove.SetTarget(StartUPLogo.logoDotsPosition[frame_index / DOT_TIME_GAPE_BY_FRAME - 1, 0], 
								StartUPLogo.logoDotsPosition[frame_index / DOT_TIME_GAPE_BY_FRAME - 1, 1], 
								0);
			dot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			// The start x is random between the bound and its negation, -3 and 3.
			dot.transform.localPosition =  new Vector3(Random.Range(-START_X_POSITION, START_X_POSITION), START_Y_POSITION, 0);
		}
		
		if(frame_index > DOT_TIME_GAPE_BY_FRAME * StartUPLogo.LOGO_DOTS_NUM + LAST_FRAME_COUNT && !rampDown) {
			for(int i = 0; i < StartUPLogo.LOGO_DOTS_NUM; ++i) {
				DotMoveTo dotMove 	= logoDots[i].GetComponent(typeof(DotMoveTo)) as DotMoveTo;
				dotMove.RampDown();
			}
			rampDown = true;
		}
		
		if(rampDown) {
			// Looks up the name Unity gives instantiated clones of the prefab; the level loads
			// only when no object with that name remains.
			GameObject obj = GameObject.Find("LogoDot(Clone)");
			if(obj == null) {
				Debug.Log ("Load Level 1");
				Application.LoadLevel(1);
			}
			return;
		}
		
		// Not reached after the ramp-down, so the counter freezes there and touches are no longer
		// checked.
		++frame_index;
		
		if (Input.touchCount > 0) {
		    Touch theTouch = Input.GetTouch(0);
		    if(theTouch.phase == TouchPhase.Ended) {
				Application.LoadLevel(1);
			}
		}
	}
}
