/*
 * Shows a stage map of 128 stages grouped as 16 cities of 8 stages, with half of them on each of
 * two maps. Start collects the stage sprites and city flags from the two groups of city objects.
 * GoStage then reveals the stages up to a given one, raises the flags of finished cities, places
 * the player marker, and calls GoCity. GoCity picks a map with ShowMapWithIndex and scrolls both
 * maps with MapGoPosX, while currentMapIndex holds the shared choice of map. Start must run before
 * any of these calls, and GetInstance returns null until it has.
 */
using UnityEngine;

public class MapPanel : MonoBehaviour 
{
	public const int MAX_STAGE = 128;
	public const int MAP_WIDTH = 1200;
	public const int MAP_CLIP_OFFSET_Y = 120;
	public const int MAP_POS_MIN_Y = -617;
	public const int MAP_POS_MAX_Y = 378;

	/// <summary>
	/// Set in Start; the map view and the prev-map button reach the panel through GetInstance.
	/// </summary>
	private static MapPanel _instance;

	public int CityNumPerStage {
		get {
			return 8;
		}
	}

	private UISprite[] stageSprites;
	private UISprite[] cityFlags;
	public UISprite playerSprite;

	private int cityNum = 8;

	private int currentMapIndex = 1;

	public GameObject mapObj1;
	public GameObject[] stageObjs1;
	public GameObject mapObj2;
	public GameObject[] stageObjs2;

	public int MapNum = 2;
	private UIPanel panel1;
	private UIPanel panel2;

	public GameObject nextButtonObj;
	public GameObject prevButtonObj;

	// Use this for initialization
	void Start() 
	{
		_instance = this;

		panel1 = mapObj1.GetComponent(typeof(UIPanel)) as UIPanel;
		panel2 = mapObj2.GetComponent(typeof(UIPanel)) as UIPanel;

		// The flat index is the stage number minus one: map 1 fills 0–63 and map 2 fills 64–127,
		// eight per city object. Each city object needs children named d1 to d8 and a flag child,
		// or GetComponent is called on null.
		stageSprites = new UISprite[MAX_STAGE];
		cityFlags = new UISprite[MAX_STAGE / CityNumPerStage];

		for (int i = 0; i < 8; i++) {
			for (int j = 0; j < 8; j++) {
				stageSprites[i*8+j] = stageObjs1[i].transform.FindChild("d"+(j+1).ToString()).GetComponent(typeof(UISprite)) as UISprite;
				stageSprites[i*8+j].color = new Color(1, 1, 1, 1);
				stageSprites[i*8+j].depth = 40;
			}
			
			cityFlags[i] = stageObjs1[i].transform.FindChild("Sprite (mapFlag)").GetComponent(typeof(UISprite)) as UISprite;
		}
		for (int i = 0; i < 8; i++) {
			for (int j = 0; j < 8; j++) {
				
				// Example: child d5 of stageObjs2[3] lands at 64 + 3*8 + 4 = 92, which is stage
				// 93.
				stageSprites[64+i*8+j] = stageObjs2[i].transform.FindChild("d"+(j+1).ToString()).GetComponent(typeof(UISprite)) as UISprite;
				stageSprites[64+i*8+j].color = new Color(1, 1, 1, 1);
				stageSprites[64+i*8+j].depth = 40;
				
			}
			cityFlags[8+i] = stageObjs2[i].transform.FindChild("Sprite (mapFlag)").GetComponent(typeof(UISprite)) as UISprite;
		}

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public static MapPanel GetInstance() 
	{
		return _instance;
	}

	/// <summary>
	/// Out-of-range input is clamped to 1..128 rather than rejected, so 0 acts like 1 and 200 like
	/// 128.
	/// </summary>
	public void GoStage(int targetStage)
	{
		// check bound, set to bound
		if (targetStage < 1) {
			targetStage = 1;
		}
		if (targetStage > MAX_STAGE) {
			targetStage = MAX_STAGE;
		}

		// Example: stage 17 gives 16 / 8 + 1 = city 3.
		GoCity((targetStage - 1) / CityNumPerStage + 1);

		Debug.Log ("GoStage  enter  targetStage="+targetStage);
		for(int i = 1;i <= targetStage;i++)
		{
			stageSprites[i-1].gameObject.active = true;
		}
		
		for(int i = targetStage+1;i <= MAX_STAGE;i++ )
		{
			stageSprites[i-1].gameObject.active = false;
		}
		
		// A city's flag shows once its last stage is reached. For stage 17, 17 / 8 = 2, so flags 1
		// and 2 show and city 3's does not.
		for(int i = 1 ;i <= MAX_STAGE / CityNumPerStage;i++)
		{
			if(targetStage / CityNumPerStage >= i)
			{
				cityFlags[i-1].gameObject.active = true;
			}
			else{
				cityFlags[i-1].gameObject.active = false;
			}
		}

		// The marker is reparented to the city object that holds the stage, so the stage sprite's
		// local position applies to it directly, raised by 20. Example: stage 70 gives 69 / 8 - 8
		// = 0, the first city of map 2.
		if (targetStage > 8 * CityNumPerStage) {
			playerSprite.transform.parent = stageObjs2[(targetStage - 1) / CityNumPerStage - 8].transform;
			playerSprite.transform.localPosition = 
				new Vector3 (stageSprites[targetStage-1].transform.localPosition.x,
				             stageSprites[targetStage-1].transform.localPosition.y+20,
				             stageSprites[targetStage-1].transform.localPosition.z);

		} else {
			playerSprite.transform.parent = stageObjs1[(targetStage - 1) / CityNumPerStage].transform;
			playerSprite.transform.localPosition = 
				new Vector3 (stageSprites[targetStage-1].transform.localPosition.x,
				             stageSprites[targetStage-1].transform.localPosition.y+20,
				             stageSprites[targetStage-1].transform.localPosition.z);

		}

	}

	/// <summary>
	/// Clamps to 1..16, activates all sixteen city objects, chooses map 1 for cities 1–8 and map 2
	/// otherwise, then scrolls both maps.
	/// </summary>
	public void GoCity(int targetCity) {
		Debug.Log ("GoCity  enter  targetCity="+targetCity);

		if (targetCity < 1) {
			targetCity = 1;
		} else if (targetCity > 16) {
			targetCity = 16;
		}

		Debug.Log ("MapPanel GoCity  targetCity=" + targetCity);

		// launch all map stages
		for (int i = 0; i < 8; i++) {
			stageObjs1[i].active = true;
			stageObjs2[i].active = true;
		}

		if (targetCity <= 8) {
			ShowMapWithIndex(1);
		}
		else {
			ShowMapWithIndex(2);
		}

		if (targetCity <= 8) {
			for (int i = 0; i < targetCity; i++) {
				stageObjs1[i].active = true;
			}

			// Map 1 centres on the target city, while map 2 rests at its first city.
			MapGoPosX(1, stageObjs1[targetCity-1].transform.localPosition.y);
			MapGoPosX(2, stageObjs2[0].transform.localPosition.y);
		}
		else {
			// all stages  on map1
			for (int i = 0; i < 8; i++) {
				stageObjs1[i].active = true;
			}
			
			for (int i = 8; i < targetCity; i++) {
				stageObjs2[i-8].active = true;
			}

			// Map 1 rests at its last city, and map 2 scrolls to the target; for example, city 11
			// uses stageObjs2[2].
			MapGoPosX(1, stageObjs1[7].transform.localPosition.y);
			MapGoPosX(2, stageObjs2[targetCity-8-1].transform.localPosition.y);
		}


	}

	/// <summary>
	/// Turns a city's local y into a scroll offset. It subtracts 120, clamps the result to
	/// -617..378, moves the panel to minus the offset, and moves the clip centre up to the offset
	/// plus 120. Example: y 500 gives 380, which clamps to 378, so the panel goes to -378 and the
	/// clip centre to 498.
	/// </summary>
	public void MapGoPosX(int mapIndex, float targetY) {
		targetY = targetY - MAP_CLIP_OFFSET_Y;

		if (targetY < MAP_POS_MIN_Y) {
			targetY = MAP_POS_MIN_Y;
		}
		if (targetY > MAP_POS_MAX_Y) {
			targetY = MAP_POS_MAX_Y;
		}

		Debug.Log ("MapGoPosX  enter  targetY="+targetY);
		if (mapIndex == 1) {
			if (currentMapIndex == 1) {
				panel1.transform.localPosition = new Vector3 (panel1.transform.localPosition.x, -targetY, panel1.transform.localPosition.z);
				panel1.clipRange = new Vector4 (panel1.clipRange.x, targetY + MAP_CLIP_OFFSET_Y, panel1.clipRange.z,panel1.clipRange.w);
			}
			else{

				panel1.transform.localPosition = new Vector3 (panel1.transform.localPosition.x, -targetY, panel1.transform.localPosition.z);
				panel1.clipRange = new Vector4 (panel1.clipRange.x, targetY + MAP_CLIP_OFFSET_Y, panel1.clipRange.z,panel1.clipRange.w);

			}
		}
		else if (mapIndex == 2) {
			if (currentMapIndex == 1) {
				panel2.transform.localPosition = new Vector3 (panel2.transform.localPosition.x, -targetY, panel2.transform.localPosition.z);
				panel2.clipRange = new Vector4 (panel2.clipRange.x, targetY + MAP_CLIP_OFFSET_Y, panel2.clipRange.z,panel2.clipRange.w);
			}
			else{

				panel2.transform.localPosition = new Vector3 (panel2.transform.localPosition.x, -targetY, panel2.transform.localPosition.z);
				panel2.clipRange = new Vector4 (panel2.clipRange.x, targetY + MAP_CLIP_OFFSET_Y, panel2.clipRange.z,panel2.clipRange.w);

			}
		}
	}

	/// <summary>
	/// Places the two maps 1200 units apart with the chosen one in view, and shows only the button
	/// that leads to the other map. Indices outside 1..MapNum are ignored.
	/// </summary>
	public void ShowMapWithIndex(int mIndex) {
		if (mIndex <= 0 || mIndex > MapNum) {
			return;
		}

		currentMapIndex = mIndex;
		switch (currentMapIndex) {
		case 1:
			mapObj1.transform.localPosition = new Vector3(-panel1.clipRange.x, mapObj1.transform.localPosition.y, mapObj1.transform.localPosition.z);
			mapObj2.transform.localPosition = new Vector3(-panel2.clipRange.x + MAP_WIDTH, mapObj2.transform.localPosition.y, mapObj2.transform.localPosition.z);
			nextButtonObj.active = true;
			prevButtonObj.active = false;
			break;
		case 2:
			mapObj1.transform.localPosition = new Vector3(-panel1.clipRange.x - MAP_WIDTH, mapObj1.transform.localPosition.y, mapObj1.transform.localPosition.z);
			mapObj2.transform.localPosition = new Vector3(-panel2.clipRange.x, mapObj2.transform.localPosition.y, mapObj2.transform.localPosition.z);
			nextButtonObj.active = false;
			prevButtonObj.active = true;
			break;
		default:
			break;
		}
	}

	public void NotifyNextMapButtonClicked() {
		ShowMapWithIndex(2);
	}

	/// <summary>
	/// Reached from MapPrevButton's click; it switches maps but does not scroll them.
	/// </summary>
	public void NotifyPrevMapButtonClicked() {
		ShowMapWithIndex(1);
	}

}
