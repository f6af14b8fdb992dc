/*
 * Handles presses on a background tile: the cell is derived from the tile's local position, and in
 * Chui mode a first press on a wall or ice cell moves the ChuiScript marker there and records it.
 * A second press on the same cell charges the cost and asks GameEngine to break the wall.
 */
using UnityEngine;

public class GameCubeBackground : MonoBehaviour {

	private int _xCo;
	private int _yCo;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	// 外すの処理
	void OnPress(bool press) {
		// The row comes from y and the column from x; for example, y 160 with tileHeight 80 gives
		// _xCo 2, and the int cast truncates toward zero.
		_xCo = (int)(transform.localPosition.y / GameEngine.GetInstance().tileHeight);
		_yCo = (int)(transform.localPosition.x / GameEngine.GetInstance().tileWidth);
		
		// Holes (plain walls, which DestroyWallByChui cannot break) ignore presses; other tiles,
		// breakable walls and ice pass on.
		if ( StageManager.GetInstance().BackgroundBlockWall( _xCo,_yCo )
		 	&&! StageManager.GetInstance().BackgroundBlockWall1( _xCo,_yCo )
			&&! StageManager.GetInstance().BackgroundBlockWall2( _xCo,_yCo )
			&&! StageManager.GetInstance().BackgroundBlockIce1( _xCo,_yCo )
			&&! StageManager.GetInstance().BackgroundBlockIce2( _xCo,_yCo )
			&&! StageManager.GetInstance().BackgroundBlockIce3( _xCo,_yCo )
			&&! StageManager.GetInstance().BackgroundBlockIce4( _xCo,_yCo )
			&&! StageManager.GetInstance().BackgroundBlockIce5( _xCo,_yCo ) ) {
			return ;
		}
		
		if (GameEngine.GetInstance().ChuiMode) {
			// 陶器に処理
			if(press) {
				if(GameEngine.GetInstance().ChuiX == _xCo && GameEngine.GetInstance().ChuiY == _yCo) {
					DestroyByChui();
					GameEngine.GetInstance().ChuiMode = false;
				}
				else {
				// Offset by half a tile on each axis from the tile's local position.
				ChuiScript.GetInstance().transform.localPosition = new Vector3(transform.localPosition.x + GameEngine.GetInstance().tileWidth / 2, transform.localPosition.y + GameEngine.GetInstance().tileHeight / 2, -2);
					GameEngine.GetInstance().ChuiX = _xCo;
					GameEngine.GetInstance().ChuiY = _yCo;
				}
			}
			return;
		}

		return ;
	}
	
	// 陶器に外すの処理
	private void DestroyByChui() {
		UserManager.GetInstance().UseCorns(UserManager.GetInstance().CHUI_COST_CORNS);
		Umeng.GA.Use("pChui", 1, 300);

		MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_DESTROY, 100, 1);
		
		GameEngine.GetInstance().DestroyWallByChui(_xCo, _yCo);
	}
}
