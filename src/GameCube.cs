/*
 * Drives one board cube as a per-frame state machine: callers set its coordinates and type, then
 * ask it to move, fall or be destroyed, and Update animates the result and reports back to
 * GameEngine. Destruction has two phases: DestroyMe snapshots the cell and starts a frame
 * countdown, and when it ends InvokeDestroyEffect either strips one chain layer, so the cube
 * survives, or plays the colour burst, after which NotifyDestroyed removes the object. A fall
 * first lowers _xCo, waits a few frames, then StartFall begins a move whose step grows on every
 * MoveSpeed read. Presses become either a Chui-mode target selection or a swipe direction sent to
 * GameEngine.
 */
using UnityEngine;

public class GameCube : MonoBehaviour {
	
	/// <summary>
	/// Multiplier applied to _speedFactor on every MoveSpeed read, so a move accelerates
	/// geometrically: 1.2, 1.44, 1.728 and so on times the base speed.
	/// </summary>
	private const float SPEED_FACTOR_STEP = 1.2f;
	/// <summary>
	/// Frames a pending destroy waits, plus _delayFrames, before the hit is applied; Update
	/// compares with ==, so the counter must start at 0.
	/// </summary>
	private const int PENDING_DESTROY_FRAME_COUNT = 15;
	private const int PENDING_DESTROY_FRAME_COUNT_FALL = 15;
	/// <summary>
	/// Frames between FallOneLevel or FallNLevel and the StartFall call made by Update.
	/// </summary>
	private const int PENDING_FALL_FRAME_COUNT = 3;
	
	//特效
	public GameObject DestroyEffectRed;
	/// <summary>
	/// With DestroyEffectRed above, these burst prefabs are chosen by _type: 1 red, 2 purple, 3
	/// green, 4 yellow, 5 blue, and both 6 and 7 use DestroyEffectOri.
	/// </summary>
	public GameObject DestroyEffectBlue;
	public GameObject DestroyEffectYellow;
	public GameObject DestroyEffectGreen;
	public GameObject DestroyEffectOri;
	public GameObject DestroyEffectPurple;
	/// <summary>
	/// Spawned when DestroyMe starts the countdown, while the cube shakes in place.
	/// </summary>
	public GameObject DestroyingEffectPrefab;
	/// <summary>
	/// Spawned when the cell holds a T chain, which is downgraded instead of the cube being
	/// destroyed.
	/// </summary>
	public GameObject DestroyRockPrefab;
	
	/// <summary>
	/// Board coordinates passed to GameEngine; Update does nothing while either one is negative.
	/// </summary>
	private int _xCo;
	private int _yCo;
	private int _prevCOX;	// 前一座標（X）
	private int _prevCOY;	// 前一座標（Y）
	private int _lastCOX;	// 到消えるとき座標（X）
	private int _lastCOY;	// 到消えるとき座標（Y）
	private int _currentPosX;
	private int _currentPosY;
	private bool _moving;
	private float _moveSpeed;
	/// <summary>
	/// Set on the first arrival, so the landing sound plays only once per cube.
	/// </summary>
	private bool _falled;
	private int _type;
	/// <summary>
	/// True from DestroyMe until the countdown ends; while set, Update only counts and shakes,
	/// ignoring falls and movement.
	/// </summary>
	private bool _pendingDestroy = false;

	private int _pendingDestroyFrameCount;
	private bool _destroying = false;
	/// <summary>
	/// Acceleration multiplier, reset by StartMove, StartFall and SetOrignalPosition and grown by
	/// every MoveSpeed read.
	/// </summary>
	private float _speedFactor = 1.0f;
	
	private bool _pendingFall = false;
	private bool _falling = false;
	private int _pendingFallFrameCount;
	
	/// <summary>
	/// Set by FallClear: the cube heads for y = -400 at a tenth of the speed and, on arrival, is
	/// not reported to CubeAtPosition.
	/// </summary>
	private bool _fallingClear = false;
	
	/// <summary>
	/// Extra frames added to the destroy countdown; while a destroy is pending, DestroyMe can only
	/// raise it.
	/// </summary>
	private int _delayFrames = 0;
	
	/// <summary>
	/// Local position captured by DestroyMe; the shake jitters around it, and it is restored when a
	/// chain absorbs the hit.
	/// </summary>
	private Vector3 lastPosition;
	
	// 振動種類
	private int _sniff;
	private bool _sniffFlag;
	/// <summary>
	/// Current wobble offset: units of position for horizontal and vertical, an increment to the
	/// quaternion z component for rotation.
	/// </summary>
	private float _sniffHorAmt;
	private float _sniffHorAmtMax;
	/// <summary>
	/// Rest position the wobble offsets from; set in Start and again when a horizontal or vertical
	/// wobble begins.
	/// </summary>
	private Vector3 _sniffOriPosition ;
	private Quaternion _sniffOriRotate;
	private Vector3 _sniffOriScale;
	private float _sniffRotateAmt;
	private float _sniffRotateAmttMax;
	
	/// <summary>
	/// Set on press-down, so a release reports a swipe only for a touch that began on this cube.
	/// </summary>
	private bool _press;
	private Vector3 _touchStartPosition;
	
	private UILabel _label;
	
	// チェーン
	// 背景
	private UISprite _foregroundSprite;
	private UISprite _cubeBackgroundSprite;
	/// <summary>
	/// Only EnableChain3 sets it; Update then spins the chain overlay at 20 degrees per second.
	/// </summary>
	private bool _rotation;
	// checktype
	// 0 チェーンが無い
	// 1 チェーン１
	// 2 チェーン２
	// 3 チェーン３
	private int _chainType;
	
	// cubeを陶器振動タイプ
	// 0 無し
	// 1 左右
	// 2 上下
	// 3 大きさ
	// 4 左右、大きさ
	// 5 上下、大きさ
	// 6 回転
	private const int SNIFF_TYPE_NONE = 0;
	private const int SNIFF_TYPE_HOR = 1;
	private const int SNIFF_TYPE_VER = 2;
	private const int SNIFF_TYPE_SCALE = 3;
	private const int SNIFF_TYPE_HOR_SCALE = 4;
	private const int SNIFF_TYPE_VER_SCALE = 5;
	private const int SNIFF_TYPE_ROTATE = 6;
	private const int SNIFF_RATE_MAX = 10000;
	
	/// <summary>
	/// Random.Range(-5, 5) on ints yields -5 to 4, so the shake offset spans -3.0 to 2.4 units on
	/// each axis.
	/// </summary>
	private float destroyingShakeFactor = 0.6f;
	
	/// <summary>
	/// Values returned by CheckDirection and passed to GameEngine.NotifyCubeDragged.
	/// </summary>
	public const int TOUCH_DIRECTION_NONE 	= 0;
	public const int TOUCH_DIRECTION_UP 	= 1;
	public const int TOUCH_DIRECTION_DOWN 	= 2;
	public const int TOUCH_DIRECTION_LEFT 	= 3;
	public const int TOUCH_DIRECTION_RIGHT 	= 4;
	
	private const int CHAIN_TYPE_NONE 	= 0;
	private const int CHAIN_TYPE_1 	= 1;
	private const int CHAIN_TYPE_2 	= 2;
	private const int CHAIN_TYPE_3 	= 3;
	
	/// <summary>
	/// Seconds for each half of the ReinitTypes flip, to 180 degrees and back, so a full reshuffle
	/// takes 0.6 seconds.
	/// </summary>
	public const float REINIT_TWEEN_TIME = 0.3f;
	
	// Use this for initialization
	void Start () 
	{
		// Base speed in local units per second; FallOneLevel and FallNLevel replace it with the
		// fall speed.
		_moveSpeed = GameEngine.GetInstance().GetCubeMoveSpeed();
		_pendingDestroy = false;
		_pendingFall = false;
		_falling = false;
		_destroying = false;
		_fallingClear = false;
		
		_press = false;
		
		// -1 marks that no cell has been reached yet; StartFall passes these values to
		// NotifyFalling, so a cube that falls before ever arriving reports (-1, -1).
		_prevCOX = -1;
		_prevCOY = -1;
		
		_sniffOriPosition = transform.localPosition;
		// Cached for the ReinitTypes flip tween; a child named Background must exist.
		_cubeBackgroundSprite = (UISprite)transform.FindChild("Background").GetComponent(typeof(UISprite));
	}
	
	// Update is called once per frame
	void Update () 
	{
		// A paused game freezes every counter and move, so countdowns resume where they stopped.
		if (GameEngine.GetInstance().IsGamePause()) {
			return;
		}
		// 座標は初期化していない場合、
		// Updateを中止
		if (_xCo < 0 || _yCo < 0) {
			return;
		}
		// cube当たって場合
		if (_pendingDestroy) {
			bool chainRemoved = false;
			// The hit is applied exactly once, when the count equals 15 + _delayFrames; for
			// example, DestroyMe(5) applies it on the 20th unpaused frame.
			++_pendingDestroyFrameCount;
			if (_pendingDestroyFrameCount == (PENDING_DESTROY_FRAME_COUNT + _delayFrames)) {
				chainRemoved = InvokeDestroyEffect(false);
				MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_SAND, 100, 3);
			} 
			
			// A chain layer absorbed the hit: the cube stays, stops shaking, snaps back to
			// lastPosition and can be destroyed again later.
			if (chainRemoved) {
				_pendingDestroy = false;
				_pendingDestroyFrameCount = 0;
				transform.localPosition = lastPosition;
				
				return;
			}
			
			
			// Same frame as the effect: the engine is told and Destroy is called, but the shake
			// below still runs this frame because Destroy takes effect at the end of the frame.
			if (_pendingDestroyFrameCount == (PENDING_DESTROY_FRAME_COUNT + _delayFrames)) {
				NotifyDestroyed();
			} 
			transform.localPosition = new Vector3(lastPosition.x + Random.Range(-5, 5) * destroyingShakeFactor, lastPosition.y + Random.Range(-5, 5) * destroyingShakeFactor, lastPosition.z);
		}
		else {	
			// cube落ちる場合
			if (_pendingFall) {
				// StartFall runs on the third frame after a fall request resets the counter.
				++_pendingFallFrameCount;
				if (_pendingFallFrameCount == PENDING_FALL_FRAME_COUNT) {
					StartFall();
					
					_pendingFall = false;
				}
			}
			
			if (_rotation) {
				_foregroundSprite.transform.Rotate(new Vector3(0, 0, 1), 20 * Time.deltaTime);
				_foregroundSprite.MarkAsChanged();
			}
			
			// 移動は中の場合、
			if (_moving) {
				// The target is recomputed every frame from the current coordinates, so changing
				// _xCo or _yCo mid-move redirects the cube.
				Vector3 pos = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
				if (_fallingClear) {
					// A clear-fall aims below the board; arriving there only clears the flag.
					pos = new Vector3(pos.x, -400, pos.z);
				}
				// cubeの座標は対象座標は同じ場合、
				// 移動するを中止
				if (transform.localPosition.x == pos.x && transform.localPosition.y == pos.y) {
					_moving = false;
					_falling = false;
					
					if (!_fallingClear) {
						// Registers the landing with the engine; skipped for a clear-fall, so that
						// cell is not reported.
						GameEngine.GetInstance().CubeAtPosition(_xCo, _yCo, _type, gameObject);
					}
					else {
						_fallingClear = false;
					}
					
					// Remembers the reached cell; StartFall reports it to NotifyFalling on the
					// next fall.
					_prevCOX = _xCo;
					_prevCOY = _yCo;
					
					// ドロップ音
					if (!_falled) {
						_falled = true;
						MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_FALL_GROUND, 100, 3);
					}
				}
				// cubeの座標は対象座標は違う場合、
				// 移動する
				else {
					// Each axis moves toward the target on its own by up to one step, so a
					// diagonal target is approached on both axes at once, and z is forced to 0.
					if (transform.localPosition.x != pos.x) {
						if (transform.localPosition.x > pos.x) {
							// Both the comparison and the step read MoveSpeed, so in the far
							// branch the factor grows twice per axis per frame; for example, at
							// 600 units/s and 0.02 s, factor 1.2 gives 14.4, and the next read
							// gives 17.28.
							if (transform.localPosition.x - pos.x < MoveSpeed) {
								transform.localPosition = new Vector3(pos.x, transform.localPosition.y, 0);
							} else {
								transform.localPosition = new Vector3(Mathf.Max(pos.x, transform.localPosition.x - MoveSpeed), transform.localPosition.y, 0);
							}
						} else {
							if (pos.x - transform.localPosition.x < MoveSpeed) {
								transform.localPosition = new Vector3(pos.x, transform.localPosition.y, 0);
							} else {
								transform.localPosition = new Vector3(Mathf.Min(pos.x, transform.localPosition.x + MoveSpeed), transform.localPosition.y, 0);
							}
						}
					}
					if (transform.localPosition.y != pos.y) {
						if (transform.localPosition.y > pos.y) {
							if (transform.localPosition.y - pos.y < MoveSpeed) {
								transform.localPosition = new Vector3(transform.localPosition.x, pos.y, 0);
							} else {
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Max(pos.y, transform.localPosition.y - MoveSpeed), 0);
							}
						} else {
							if (pos.y - transform.localPosition.y < MoveSpeed) {
								transform.localPosition = new Vector3(transform.localPosition.x, pos.y, 0);
							} else {
								transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Min(pos.y, transform.localPosition.y + MoveSpeed), 0);
							}
						}
					}
				}
			}
		} //_pendingDestroy
	}
	
	/// <summary>
	/// One step of the idle wobble: nothing happens while a fall, destroy or move is pending;
	/// otherwise it advances the active wobble or rolls to start one.
	/// </summary>
	private void CheckSniff() {
		//　もう決めるするは場合、振動中断
		if (_pendingFall || _pendingDestroy || _moving) {
			return ;
		}

		//振動開始
		if (_sniff > 0) {
			//振動中は場合
			switch (_sniff) {
			//左右へ
			case SNIFF_TYPE_HOR:
				// The offset climbs by 1 per call until it passes 4, then falls until it passes
				// -4, a triangle wave between 5 and -5; at 0, a roll in 0..3 may end it.
				if (_sniffFlag) {
					++ _sniffHorAmt;
					if (_sniffHorAmt > _sniffHorAmtMax) {
						_sniffFlag = !_sniffFlag;
					}
				} else {
					-- _sniffHorAmt;
					if (_sniffHorAmt < -_sniffHorAmtMax) {
						_sniffFlag = !_sniffFlag;
					}
				}
				transform.localPosition = new Vector3(_sniffOriPosition.x + _sniffHorAmt, _sniffOriPosition.y, _sniffOriPosition.z);
				
				if (_sniffHorAmt == 0 && Random.Range(0, 4) == 1) {
					StopSniff();
				}
				break;
			//上下
			case SNIFF_TYPE_VER:
				if (_sniffFlag) {
					++ _sniffHorAmt;
					if (_sniffHorAmt > _sniffHorAmtMax) {
						_sniffFlag = !_sniffFlag;
					}
				} else {
					-- _sniffHorAmt;
					if (_sniffHorAmt < -_sniffHorAmtMax) {
						_sniffFlag = !_sniffFlag;
					}
				}
				transform.localPosition = new Vector3(_sniffOriPosition.x, _sniffOriPosition.y + _sniffHorAmt, _sniffOriPosition.z);
				
				if (_sniffHorAmt == 0 && Random.Range(0, 4) == 1) {
					StopSniff();
				}
				break;
			//大きさ
			case SNIFF_TYPE_SCALE:
				break;
			//左右同時に大きさ
			case SNIFF_TYPE_HOR_SCALE:
				break;
			//上下同時に大きさ
			case SNIFF_TYPE_VER_SCALE:
				break;
			//回転
			case SNIFF_TYPE_ROTATE:
				if (_sniffFlag) {
					// The rotation wobble steps by 0.05 and adds the offset directly to the z
					// component of the rest quaternion.
					_sniffHorAmt += 0.05f;
					if (_sniffHorAmt > _sniffHorAmtMax) {
						_sniffFlag = !_sniffFlag;
					}
				} else {
					_sniffHorAmt -= 0.05f;
					if (_sniffHorAmt < -_sniffHorAmtMax) {
						_sniffFlag = !_sniffFlag;
					}
				}
				transform.localRotation = new Quaternion(_sniffOriRotate.x, _sniffOriRotate.y, _sniffOriRotate.z + _sniffHorAmt, _sniffOriRotate.w);

				// Steps of 0.05 do not land exactly on 0, so the stop check uses a window of plus
				// or minus 0.05 instead of equality.
				if (_sniffHorAmt < 0.05 && _sniffHorAmt > -0.05 && Random.Range(0, 4) == 1) {
					StopSniff();
				}
				break;
			}
		}
		// 振動していない場合、
		// TypeRateによって運動するstateを決まる
		else {
			// A wobble starts only when a roll in 0..9999 equals _type, a 1-in-10000 chance per
			// call; Random.Range(0, 7) then picks 0..6, and 0 leaves the cube idle.
			if (Random.Range(0, SNIFF_RATE_MAX) == _type) {
				_sniff = Random.Range(0, 7);	

				switch (_sniff) {
				//左右へ
				case SNIFF_TYPE_HOR:
					_sniff = SNIFF_TYPE_HOR;
					_sniffHorAmt = 0;
					_sniffFlag =true;
					_sniffHorAmtMax = 4.0f;
					_sniffOriPosition = transform.localPosition;
					break;
				//上下
				case SNIFF_TYPE_VER:
					_sniff = SNIFF_TYPE_VER;
					_sniffHorAmt = 0;
					_sniffFlag =true;
					_sniffHorAmtMax = 4.0f;
					_sniffOriPosition = transform.localPosition;
					break;
				//大きさ
				case SNIFF_TYPE_SCALE:
					break;
				//左右同時に大きさ
				case SNIFF_TYPE_HOR_SCALE:
					break;
				//上下同時に大きさ
				case SNIFF_TYPE_VER_SCALE:
					break;
				//回転
				case SNIFF_TYPE_ROTATE:
					_sniff = SNIFF_TYPE_ROTATE;
					_sniffHorAmt = 0;
					_sniffFlag =true;
					_sniffHorAmtMax = 4.0f;
					_sniffOriRotate = transform.localRotation;
					break;
				}
			}
		}
	}
	
	public void StopSniff() {
	}
	
	void OnClick() {
	}
	
	/// <summary>
	/// Press callback: true on touch-down, false on release; ignored entirely while the cube is
	/// moving.
	/// </summary>
	void OnPress(bool press) {
		//cubeは動いているの場合、
		//押したの処理へ
		if (_moving) {
			return ;
		}
		
		// In Chui mode, a release on a new cube moves the ChuiScript marker there and records the
		// cell; a second release on the same cell destroys it and leaves the mode.
		if (GameEngine.GetInstance().ChuiMode) {
			// 陶器に処理
			if(!press) {
			if(GameEngine.GetInstance().ChuiX == _xCo && GameEngine.GetInstance().ChuiY == _yCo) {
					DestroyByChui();
					GameEngine.GetInstance().ChuiMode = false;
				}
				else {
					ChuiScript.GetInstance().transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -2);
					GameEngine.GetInstance().ChuiX = _xCo;
					GameEngine.GetInstance().ChuiY = _yCo;
				}
			}
		}
		else {
			// 特効入力押すの認定
			if(GameEngine.GetInstance().NotifyClickCube(_xCo, _yCo, gameObject)){
				return ;
			}
			// タッチ中認定を開始する場合
			if (press) {
				// push中にMark認定
				_press = true;
				// Reads touch 0, so at least one active touch is needed here; the screen position
				// is kept for CheckDirection on release.
				_touchStartPosition = Input.GetTouch(0).position;
			}
			// タッチ中の認定を終了する場合
			else {
				if (_press) {
					// 引くいべんとを出す
					Vector3 finger = Input.GetTouch(0).position;
					int direction = CheckDirection(_touchStartPosition, finger);

					// A cube already counting down does not report swipes, but the press flag is
					// still cleared below.
					if (!_pendingDestroy) {
						GameEngine.GetInstance().NotifyCubeDragged(_xCo, _yCo, direction, gameObject);
					}
				}
				_press = false;
			}
		}
	}
	
	//動く方向を取得
	private int CheckDirection(Vector3 start, Vector3 end) {
		Vector3 direction = end - start;
		// 純粋に押す場合
		if (direction.sqrMagnitude < 5) {
			return TOUCH_DIRECTION_NONE;
		}
		//横方向の場合
		if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y)) {
			//右に
			if (direction.x > 0) {
				return TOUCH_DIRECTION_RIGHT;
			} 
			//左に
			else {
				return TOUCH_DIRECTION_LEFT;
			}
		}
		//縦方向の場合
		else {
			//上に
			if (direction.y > 0) {
				return TOUCH_DIRECTION_UP;
			}
			//下に
			else {
				return TOUCH_DIRECTION_DOWN;
			}
		}
	}
	
	/// <summary>
	/// Charges the Chui cost, then peels one chain layer if the cell is chained; otherwise it
	/// destroys the cube at once, without the pending countdown.
	/// </summary>
	private void DestroyByChui() {
		UserManager.GetInstance().UseCorns(UserManager.GetInstance().CHUI_COST_CORNS);
		
		Umeng.GA.Use("pChui", 1, 300);
		
		// Checked in order: chain is cleared (cell blank, engine told), D chain drops to chain 1,
		// T chain drops to chain 2 with the rock effect; only an unchained cube is destroyed.
		if ( StageManager.GetInstance().BackgroundBlockChain( _xCo,_yCo ) ) {
			Debug.Log("DestroyByChui   chain1");
			DisableChain();
			// blockは壊れる的処理
			StageManager.GetInstance().SetBackgroundBlank(_xCo, _yCo);
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_CHAIN_OUT, 100, 2);
			
		} else if ( StageManager.GetInstance().BackgroundBlockDChain( _xCo,_yCo ) ) {
			Debug.Log("DestroyByChui   d chain");
			EnableChain1();
			// blockは壊れる的処理
			StageManager.GetInstance().SetBackgroundChain1(_xCo, _yCo);
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_CHAIN_OUT, 100, 2);
			
		} else if ( StageManager.GetInstance().BackgroundBlockTChain( _xCo,_yCo ) ) {
			Debug.Log("DestroyByChui   T chain");
			EnableChain2();
			// blockは壊れる的処理
			StageManager.GetInstance().SetBackgroundChain2(_xCo, _yCo);
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_ROCK, 100, 2);
			GameObject destroyEffect = Instantiate(DestroyRockPrefab) as GameObject;
			destroyEffect.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z-0.1f);
		} else {
			// 破滅たスパークとサウンド
			GameObject destroyEffect = null;
			switch (_type) {
			case 1:
				destroyEffect = Instantiate(DestroyEffectRed) as GameObject;
				break;
			case 2:
				destroyEffect = Instantiate(DestroyEffectPurple) as GameObject;
				break;
			case 3:
				destroyEffect = Instantiate(DestroyEffectGreen) as GameObject;
				break;
			case 4:
				destroyEffect = Instantiate(DestroyEffectYellow) as GameObject;
				break;
			case 5:
				destroyEffect = Instantiate(DestroyEffectBlue) as GameObject;
				break;
			case 6:
				destroyEffect = Instantiate(DestroyEffectOri) as GameObject;
				break;
			case 7:
				destroyEffect = Instantiate(DestroyEffectOri) as GameObject;
				break;
			}
			destroyEffect.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z-0.1f);
			
			// InvokeCubeAttack reads _type, so it must run before SetCubeType(0) clears it.
			InvokeCubeAttack();
			
			SetCubeType(0);
			
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_DESTROY, 100, 1);
			
			// Both coordinate pairs are the current cell, since this path takes no DestroyMe
			// snapshot.
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _xCo, _yCo, true);
			Destroy(gameObject);
		}
	}
	
	private void NotifyDestroyed() {
		// Reports the cell DestroyMe snapshotted, because _xCo may have changed through a fall
		// during the countdown.
		GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, true);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// With destroying true, only the pre-destroy effect and sound play, and it returns false.
	/// Otherwise it applies the hit: it returns true when a chain layer absorbed it, or false after
	/// spawning the burst, clearing the type and passing the burst to NotifyDestroying.
	/// </summary>
	private bool InvokeDestroyEffect(bool destroying = false) {
		GameObject destroyingEffect = null; 
		if (destroying) {
			destroyingEffect = Instantiate(DestroyingEffectPrefab) as GameObject;
			destroyingEffect.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z-0.1f);
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_DESTROYING, 10, 1);
			
			return false;
		}
		
		if ( StageManager.GetInstance().BackgroundBlockChain( _xCo,_yCo ) ) {
			Debug.Log("InvokeDestroyEffect   chain1");
			DisableChain();
			// blockは壊れる的処理
			StageManager.GetInstance().SetBackgroundBlank(_xCo, _yCo);
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_CHAIN_OUT, 100, 2);
			return true;
		} else if ( StageManager.GetInstance().BackgroundBlockDChain( _xCo,_yCo ) ) {
			Debug.Log("InvokeDestroyEffect   d chain");
			EnableChain1();
			// blockは壊れる的処理
			StageManager.GetInstance().SetBackgroundChain1(_xCo, _yCo);
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_CHAIN_OUT, 100, 2);
			return true;
		} else if ( StageManager.GetInstance().BackgroundBlockTChain( _xCo,_yCo ) ) {
			Debug.Log("DestroyByChui   T chain");
			EnableChain2();
			// blockは壊れる的処理
			StageManager.GetInstance().SetBackgroundChain2(_xCo, _yCo);
			MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_ROCK, 100, 2);
			GameObject rockEffect = Instantiate(DestroyRockPrefab) as GameObject;
			rockEffect.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z-0.1f);
			return true;
		}
		
		GameObject destroyEffect = null;
		switch (_type) {
			case 1:
				destroyEffect = Instantiate(DestroyEffectRed) as GameObject;
				break;
			case 2:
				destroyEffect = Instantiate(DestroyEffectPurple) as GameObject;
				break;
			case 3:
				destroyEffect = Instantiate(DestroyEffectGreen) as GameObject;
				break;
			case 4:
				destroyEffect = Instantiate(DestroyEffectYellow) as GameObject;
				break;
			case 5:
				destroyEffect = Instantiate(DestroyEffectBlue) as GameObject;
				break;
			case 6:
				destroyEffect = Instantiate(DestroyEffectOri) as GameObject;
				break;
			case 7:
				destroyEffect = Instantiate(DestroyEffectOri) as GameObject;
				break;
		}
		destroyEffect.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z-0.1f);
		
		InvokeCubeAttack();
		
		// Type 0 reaches the default case of SetCubeType, which removes the Background UISprite
		// component during the remaining countdown frames.
		SetCubeType(0);
		
		GameEngine.GetInstance().NotifyDestroying(_xCo, _yCo, destroyEffect);
		
		return false;
	}
	
	/// <summary>
	/// Only type 5 fires: the bullet is parented under the UI camera at unit scale, placed just in
	/// front of the cube, and given a score of 1.
	/// </summary>
	private void InvokeCubeAttack() {
		GameObject cubeBulet = null;

		if (_type == 5) {
			cubeBulet = Instantiate(GameEngine.GetInstance().cubeBuletFire) as GameObject;
		} else {
			return ;
		}
		cubeBulet.transform.parent = UIManager.GetInstance().GetUICamera().transform;
		cubeBulet.transform.localScale = new Vector3(1, 1, 1);
		cubeBulet.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
		
		ScoreBulet script = (ScoreBulet)cubeBulet.GetComponent(typeof(ScoreBulet));
		script.SetScore(1);
	}
	
	// 初期位置へ
	public void SetOrignalPosition(Vector3 v) {
		// 移動を開始する
		_moving = true;
		// Starts moving toward the cell given by the current coordinates at the base acceleration.
		_speedFactor = SPEED_FACTOR_STEP;
	}
	
	// cubeのゲーム座標を設定する
	public void SetGameCoordinate(int x, int y) {
		_xCo = x;
		_yCo = y;
	}

	//引く方向でcubeを移動
	public void StartMove(float fast = 1.0f) {
		StopSniff();
		_moving = true;
		// fast scales the starting factor; for example, fast 2 starts at 2.4 instead of 1.2.
		_speedFactor = SPEED_FACTOR_STEP * fast;
	}
	
	public void StartFall() {
		_moving = true;
		_falling = true;
		
		_speedFactor = SPEED_FACTOR_STEP;
		
		// Reports the last cell reached (_prevCOX/_prevCOY), not the new target.
		GameEngine.GetInstance().NotifyFalling(_prevCOX, _prevCOY, gameObject);
	}
	
	/// <summary>
	/// Step length for this frame: base speed times factor times deltaTime, a tenth of that while
	/// clear-falling. Every read also multiplies the factor by 1.2, so reading it changes state.
	/// </summary>
	public float MoveSpeed
	{
		get {
			float moveSpeed;
			if (_fallingClear) {
				moveSpeed = _moveSpeed * _speedFactor * Time.deltaTime /10;
			}
			else {
				moveSpeed = _moveSpeed * _speedFactor * Time.deltaTime;
			}
			_speedFactor *= SPEED_FACTOR_STEP;
			return moveSpeed;
		}
	}
	
	// nが落ちる
	public void FallNLevel(int n) {
		_moveSpeed = GameEngine.GetInstance().GetCubeFallSpeed();
		// Only the coordinate changes here; the cube starts moving after PENDING_FALL_FRAME_COUNT
		// frames, and a result below 0 makes Update skip this cube.
		_xCo -= n;
		_pendingFall = true;
		_pendingFallFrameCount = 0;
		
		StopSniff();
	}
	
	// 一層落ちる
	public void FallOneLevel() {
		_moveSpeed = GameEngine.GetInstance().GetCubeFallSpeed();
		_xCo-- ;
		_pendingFall = true;
		_pendingFallFrameCount = 0;
		
		StopSniff();
	}
	
	public int GetCubeType() {
		return _type;
	}
	
	/// <summary>
	/// Maps types 1 to 7 to sprites Cube1 to Cube7 on all button states and the Background sprite;
	/// any other value, including 0, destroys the Background UISprite component.
	/// </summary>
	public void SetCubeType(int type) {
		_type = type;
		// Needs a child named Background and a UIImageButton on this object.
		GameObject background = (transform.FindChild("Background")).gameObject;
		UIImageButton imageButtonComponent = (UIImageButton)this.gameObject.GetComponent(typeof(UIImageButton));
		
		UISprite backgroundSprite = background.GetComponent(typeof(UISprite)) as UISprite;
		switch (_type) {
		//red
		case 1:
			imageButtonComponent.normalSprite = "Cube1";
			imageButtonComponent.hoverSprite = "Cube1";
			imageButtonComponent.pressedSprite = "Cube1";
			backgroundSprite.spriteName = "Cube1";
			break;
		//紫
		case 2:
			imageButtonComponent.normalSprite = "Cube2";
			imageButtonComponent.hoverSprite ="Cube2";
			imageButtonComponent.pressedSprite = "Cube2";
			backgroundSprite.spriteName = "Cube2";
			break;
		//green
		case 3:
			imageButtonComponent.normalSprite = "Cube3";
			imageButtonComponent.hoverSprite = "Cube3";
			imageButtonComponent.pressedSprite = "Cube3";
			backgroundSprite.spriteName = "Cube3";
			break;
		//黄色
		case 4:
			imageButtonComponent.normalSprite = "Cube4";
			imageButtonComponent.hoverSprite = "Cube4";
			imageButtonComponent.pressedSprite = "Cube4";
			backgroundSprite.spriteName = "Cube4";
			break;
		//blue
		case 5:
			imageButtonComponent.normalSprite = "Cube5";
			imageButtonComponent.hoverSprite = "Cube5";
			imageButtonComponent.pressedSprite = "Cube5";
			backgroundSprite.spriteName = "Cube5";
			break;
		//オレンジ
		case 6:
			imageButtonComponent.normalSprite = "Cube6";
			imageButtonComponent.hoverSprite = "Cube6";
			imageButtonComponent.pressedSprite = "Cube6";
			backgroundSprite.spriteName = "Cube6";
			break;
		//灰色(black)
		case 7:
			imageButtonComponent.normalSprite = "Cube7";
			imageButtonComponent.hoverSprite = "Cube7";
			imageButtonComponent.pressedSprite = "Cube7";
			backgroundSprite.spriteName = "Cube7";
			break;
		default:
			Destroy(backgroundSprite);
			break;
		}
	}
	
	/// <summary>
	/// Each chain setter looks up the ForeGround child sprite again, shows or hides it, and records
	/// _chainType, which ReinitTypes checks.
	/// </summary>
	public void EnableChain1() {
		_foregroundSprite = (UISprite)transform.FindChild("ForeGround").GetComponent(typeof(UISprite));
		_foregroundSprite.active = true;
		_foregroundSprite.alpha = 1.0f;
		_foregroundSprite.spriteName = "Chain1";
		_rotation = false;
		_chainType = CHAIN_TYPE_1;
	}
	
	public void EnableChain2() {
		_foregroundSprite = (UISprite)transform.FindChild("ForeGround").GetComponent(typeof(UISprite));
		_foregroundSprite.active = true;
		_foregroundSprite.alpha = 1.0f;
		_foregroundSprite.spriteName = "Chain2";
		_rotation = false;
		_chainType = CHAIN_TYPE_2;
	}
	
	public void EnableChain3() {
		_foregroundSprite = (UISprite)transform.FindChild("ForeGround").GetComponent(typeof(UISprite));
		_foregroundSprite.active = true;
		_foregroundSprite.alpha = 1.0f;
		_foregroundSprite.spriteName = "Chain3";
		// Only chain 3 spins; Update rotates the overlay while _rotation is set.
		_rotation = true;
		_chainType = CHAIN_TYPE_3;
	}
	public void DisableChain() {
		_foregroundSprite = (UISprite)transform.FindChild("ForeGround").GetComponent(typeof(UISprite));
		_foregroundSprite.active = false;
		_foregroundSprite.alpha = 0.0f;
		
		_chainType = CHAIN_TYPE_NONE;
	}
	
	/// <summary>
	/// Chained cubes keep their type. Others flip the background to 180 degrees, take a random type
	/// at the midpoint, then flip back; iTween calls the callback by name on this object.
	/// </summary>
	public void ReinitTypes() {
			if (_chainType != CHAIN_TYPE_NONE) {
				return ;
			}
			iTween.RotateTo(_cubeBackgroundSprite.gameObject, iTween.Hash("rotation", new Vector3(0, 180, 0), "time", REINIT_TWEEN_TIME, 
															 "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "ReinitRotateTweenComplete1", "onCompleteTarget", gameObject));
	}
	
	private void ReinitRotateTweenComplete1() {
		// ランダムで色をやる
		int rand = Random.Range(1, GameEngine.GetInstance()._cubeTypeCount + 1);
		SetCubeType(rand);
		iTween.RotateTo(_cubeBackgroundSprite.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", REINIT_TWEEN_TIME, 
															 "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "ReinitRotateTweenComplete2", "onCompleteTarget", gameObject));
	}
	
	private void ReinitRotateTweenComplete2() {
		
	}
	
	//すぐ消す
	public void DestroyMeIm() {
		if (gameObject != null) {
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Starts the two-phase destroy. A repeat call while pending only raises the delay and does not
	/// restart the count; for example, DestroyMe(3) then DestroyMe(8) applies the hit at frame 23.
	/// </summary>
	public void DestroyMe(int delayFrames) {
		StopSniff();
		
		// Destroyが中ならreturn
		if (_pendingDestroy) {
			if (delayFrames > _delayFrames) {
				_delayFrames = delayFrames;
			}
			return ;
		}
		
		_delayFrames = delayFrames;
		
		_lastCOX = _xCo;
		_lastCOY = _yCo;
		
		_pendingDestroy = true;
		
		//ペンディング後cubeのviewposition
		lastPosition = transform.localPosition;
		
		_pendingDestroyFrameCount = 0;
		
		// Plays only the pre-destroy effect; Update applies the real hit when the countdown ends.
		InvokeDestroyEffect(true);
	}
	
	public void FallClear() {
		_fallingClear = true;
		// Starts the move without resetting _speedFactor, so the current acceleration carries
		// over.
		_moving = true;
	}
	
	public int GetCOX() {
		return _xCo;
	}
	
	public int GetCOY() {
		return _yCo;
	}
	
	public bool IsMoving() {
		return _moving;
	}
	
	public bool IsDestroying() {
		// True only during the countdown; afterwards the object is destroyed or the cube survives
		// a chain hit.
		return _pendingDestroy;
	}
	
	public bool IsFalling() {
		// True from a fall request until arrival, including the wait before StartFall.
		return _falling || _pendingFall;
	}
	
	public int GetPrevX() {
		return _prevCOX;
	}
	
	public int GetPrevY() {
		return _prevCOY;
	}
}
