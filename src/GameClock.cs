/*
 * Shows elapsed play time as a filling clock mask and remaining time as "m : ss". In the last 30
 * seconds it plays a warning sound on every even second. Outside code calls UpdateTime or
 * UpdateTimeEx with elapsed milliseconds. Both methods need Start to have found the "FilledSprite
 * (ClockMask)" and "Time-Label" children first.
 */
using UnityEngine;

public class GameClock : MonoBehaviour {




	private static GameClock _instance;
	// Use this for initialization
	void Start () {
		_instance = this;
		_fillSprite = (transform.FindChild("FilledSprite (ClockMask)").GetComponent(typeof(UIFilledSprite)) as UIFilledSprite);
		_fillSprite.fillAmount = 0.0f;
		_timeLabel = (transform.FindChild("Time-Label").GetComponent(typeof(UILabel)) as UILabel);
		_timeLabel.text = "0";
		_lastSecond = 60;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public static GameClock GetInstance() {

		return _instance;
	}


	private UIFilledSprite _fillSprite;
	private UILabel _timeLabel;
	private int _lastSecond;

	public void UpdateTime(double mSecs, int totalTime) {

		// Fill is elapsed over total; for example, 45000 ms of a 60 s round gives 0.75.
		_fillSprite.fillAmount = (float)(mSecs / (totalTime*1000));

		_timeLabel.text =  (totalTime - Mathf.Floor((float)(mSecs / 1000))).ToString();

		// Remaining whole seconds, with elapsed time rounded down. For example, 45500 ms of 60 s
		// gives 60 - 45 = 15, shown as "0 : 15", and 125 remaining shows as "2 : 05".
		int delta = (int)(totalTime - Mathf.Floor((float)(mSecs / 1000)));
		
		_timeLabel.text = (delta/60).ToString() +" : " + (delta % 60).ToString("00");	

		if (delta <= 30) {
			// _lastSecond lets the sound fire once per second despite many calls within that
			// second. It starts at 60, so 30 counts as new. The sound plays at 30, 28, and so on
			// down to 2, but not at 0.
			if (delta != _lastSecond) {

				_lastSecond = delta;

			if (delta%2 == 0 && delta != 0) {
					MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_WARNING,100, 2);
			}
			}



		}


		
	}

	/// <summary>
	/// Gives the same display as UpdateTime without the warning sound, and marks the fill sprite
	/// changed so the new amount is redrawn.
	/// </summary>
	public void UpdateTimeEx(double mSecs, int totalTime) {
		_fillSprite.fillAmount = (float)(mSecs / (totalTime*1000));

		_timeLabel.text = (totalTime - Mathf.Floor((float)(mSecs / 1000))).ToString();

		int delta = (int)(totalTime - Mathf.Floor((float)(mSecs / 1000)));
		
		_timeLabel.text = (delta/60).ToString() +" : " + (delta % 60).ToString("00");	

		_fillSprite.MarkAsChanged ();
		


	}
}
