/*
 * Scrolls a vertical background made of four tk2d sprite tiles that are reused again and again.
 * initScrollingMap picks a list of sprite names, a loop-back index and a prefab for the chosen
 * map, then stacks four copies of that prefab. Each call of MapScrollingUpdate moves objTarget
 * down and tweens this object after it. Once the lowest tile falls more than one tile height below
 * zero, it is moved to the top and given the next name. The name index runs through the list once,
 * then repeats its tail from rollingMap, and Reset returns tiles, positions and indexes to the
 * start of the same list.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
public class ScrollingMap : MonoBehaviour {
	
	private GameObject _bgObj;
	public GameObject BG_Prefab;
	public GameObject BG_Prefab2;
	public GameObject BG_Prefab3;
	public GameObject BG_Prefab4;
	public GameObject BG_Prefab5;
	public GameObject BG_Prefab6;
	public GameObject BG_Prefab7;
	public GameObject BG_Prefab8;
	private GameObject _myObject; 
	/// <summary>
	/// The four live tiles, which start in order from bottom to top. The recycle code treats this
	/// list as a ring of listBG.Count entries.
	/// </summary>
	public List<GameObject> listBG = new List<GameObject>();
	/// <summary>
	/// Index in bgTypeList of the name the next placed tile receives. It is 4 once initScrollingMap
	/// has filled the first four tiles.
	/// </summary>
	private int nextMap = 0;
	/// <summary>
	/// Index nextMap falls back to after passing the end of bgTypeList, so the names from here to
	/// the end repeat without limit.
	/// </summary>
	private int rollingMap;
	/// <summary>
	/// Movement applied to objTarget on its own y axis in each MapScrollingUpdate call. Negative
	/// values move the map down.
	/// </summary>
	public float speed = -0.4f;
	private Vector2 SpriteSize;
	/// <summary>
	/// Index in listBG of the tile tested for recycling, which is the one expected to be lowest.
	/// </summary>
	private int  countIndex = 0;
	/// <summary>
	/// Index in listBG of the tile currently on top. A recycled tile is placed one height above it.
	/// </summary>
	private int  endBg = 3;
	public GameObject objTarget;
	private List<string> bgTypeList = new List<string>();
	void Awake()
	{
		// Cached so that every MapScrollingUpdate call can hand this object to iTween.
		_myObject = this.gameObject;
	}

	// Use this for initialization
	void Start () {
		// Start runs after Awake, so _myObject is already set when the tiles are built for the map
		// chosen in UserData.
		initScrollingMap (Singleton<UserData>.Instance.selectedMapID);	
	}

	public void initScrollingMap(GameData.MAP_ID mapID){
		// These are cleared before the switch so a second call, on a level change, does not append
		// to the old sequence or keep old tiles. countIndex and endBg are reset below.
		bgTypeList.Clear ();
		nextMap = 0;
		// The old references are cleared right after the Destroy calls, so the new tiles never mix
		// with them.
		for(int i = 0; i<listBG.Count; i++){
			Destroy(listBG[i]);
		}
		listBG.Clear ();
		switch(mapID){
			case GameData.MAP_ID.MAP_CITY:
				// These 37 names hold indexes 0 to 36. rollingMap 33 makes the last four, bg_d_1
				// to bg_d_4, repeat after the first pass.
				bgTypeList.AddRange (new string[] {
					"bg_a_1",
					"bg_a_2",
					"bg_a_3",
					"bg_a_4",
					"bg_a_5",
					"bg_a_6",
					"bg_a_7",
					"bg_a_8",
					"bg_b_1",
					"bg_b_2",
					"bg_b_3",
					"bg_b_4",
					"bg_c_1",
					"bg_c_2",
					"bg_c_3",
					"bg_d_1",
					"bg_d_2",
					"bg_d_3",
					"bg_d_4",
					"bg_e_1",
					"bg_e_2",

					"bg_d_1",
					"bg_d_2",
					"bg_d_3",
					"bg_d_4",
					"bg_f_1",
					"bg_f_2",

					"bg_d_1",
					"bg_d_2",
					"bg_d_3",
					"bg_d_4",
					"bg_g_1",
					"bg_g_2",
					"bg_d_1",
					"bg_d_2",
					"bg_d_3",
					"bg_d_4"
				});
				rollingMap = 33;
				_bgObj= BG_Prefab;
			break;
			case GameData.MAP_ID.MAP_JUNGLE:
				// The locked and unlocked lists differ only in their first few names, which carry
				// an _off suffix when getIsUnlockMap returns false. That is three names here and
				// for space city, tower and tree, and four for candy and cemetery.
				if(Singleton<GameData>.Instance.getIsUnlockMap(mapID)){
					bgTypeList.AddRange (new string[] {
						"bg2_a_1",
						"bg2_a_2",
						"bg2_a_3",
						"bg2_a_4",
						"bg2_a_5",
						"bg2_a_6",
						"bg2_a_7",
						"bg2_a_8",
						"bg2_a_9",
						"bg2_a_10",
						"bg2_a_11",
						"bg2_a_12",
						"bg2_a_13",
						"bg2_a_14",
						"bg2_a_15",
						"bg2_a_16",
						"bg2_a_17",
						"bg2_a_18",
						"bg2_a_19",
						"bg2_a_20",
						"bg2_a_21",
						"bg2_b_1",
						"bg2_b_2",
						"bg2_c_1",
						"bg2_c_2",
						"bg2_b_1",
						"bg2_b_2",
						"bg2_b_1",
						"bg2_b_2",
						"bg2_d_1",
						"bg2_d_2",
						"bg2_d_3",
						"bg2_b_1",
						"bg2_b_2",
						"bg2_e_1",
						"bg2_e_2",
						"bg2_e_3",
						"bg2_b_1",
						"bg2_b_2",
						"bg2_f_1",
						"bg2_f_2",
						"bg2_b_1",
						"bg2_b_2",
						"bg2_d_1",
						"bg2_d_2",
						"bg2_d_3"
					});

				}else{
					bgTypeList.AddRange (new string[] {
						"bg2_a_1_off",
						"bg2_a_2_off",
						"bg2_a_3_off",
						"bg2_a_4",
						"bg2_a_5",
						"bg2_a_6",
						"bg2_a_7",
						"bg2_a_8",
						"bg2_a_9",
						"bg2_a_10",
						"bg2_a_11",
						"bg2_a_12",
						"bg2_a_13",
						"bg2_a_14",
						"bg2_a_15",
						"bg2_a_16",
						"bg2_a_17",
						"bg2_a_18",
						"bg2_a_19",
						"bg2_a_20",
						"bg2_a_21",
						"bg2_b_1",
						"bg2_b_2",
						"bg2_c_1",
						"bg2_c_2",
						"bg2_b_1",
						"bg2_b_2",
						"bg2_b_1",
						"bg2_b_2",
						"bg2_d_1",
						"bg2_d_2",
						"bg2_d_3",
						"bg2_b_1",
						"bg2_b_2",
						"bg2_e_1",
						"bg2_e_2",
						"bg2_e_3",
						"bg2_b_1",
						"bg2_b_2",
						"bg2_f_1",
						"bg2_f_2",
						"bg2_b_1",
						"bg2_b_2",
						"bg2_d_1",
						"bg2_d_2",
						"bg2_d_3"
					});
				}

				// Either jungle list has 46 names. Index 41 is the last bg2_b_1, so bg2_b_1,
				// bg2_b_2 and bg2_d_1 to bg2_d_3 repeat.
				rollingMap = 41;
				_bgObj= BG_Prefab2;
			break;
			case GameData.MAP_ID.MAP_SPACECITY:
				if(Singleton<GameData>.Instance.getIsUnlockMap(mapID)){
					bgTypeList.AddRange (new string[] {
						"bg3_a_1",
						"bg3_a_2",
						"bg3_a_3",
						"bg3_a_4",
						"bg3_a_5",
						"bg3_a_6",
						"bg3_a_7",
						"bg3_a_8",
						"bg3_a_9",
						"bg3_a_10",
						"bg3_a_11",
						"bg3_a_12",
						"bg3_a_13",
						"bg3_a_14",
						"bg3_a_15",
						"bg3_a_16",
						"bg3_a_17",
						"bg3_a_18",
						"bg3_a_19",
						"bg3_a_20",
						"bg3_a_21",
						"bg3_a_22",
						"bg3_a_23",
						"bg2_b_1",
						"bg2_b_2",
						"bg2_b_1",
						"bg3_b_1",
						"bg3_b_2",
						"bg2_b_1",
						"bg2_b_2",
						"bg3_c_1",
						"bg3_c_2",
						"bg2_b_1",
						"bg2_b_2",
						"bg3_d_1",
						"bg3_d_2",
						"bg2_b_1",
						"bg2_b_2",
						"bg3_e_1",
						"bg3_e_2",
						"bg2_b_1",
						"bg2_b_2",
						"bg3_f_1",
						"bg3_f_2"
					});

				}else{
					bgTypeList.AddRange (new string[] {
						"bg3_a_1_off",
						"bg3_a_2_off",
						"bg3_a_3_off",
						"bg3_a_4",
						"bg3_a_5",
						"bg3_a_6",
						"bg3_a_7",
						"bg3_a_8",
						"bg3_a_9",
						"bg3_a_10",
						"bg3_a_11",
						"bg3_a_12",
						"bg3_a_13",
						"bg3_a_14",
						"bg3_a_15",
						"bg3_a_16",
						"bg3_a_17",
						"bg3_a_18",
						"bg3_a_19",
						"bg3_a_20",
						"bg3_a_21",
						"bg3_a_22",
						"bg3_a_23",
						"bg2_b_1",
						"bg2_b_2",
						"bg2_b_1",
						"bg3_b_1",
						"bg3_b_2",
						"bg2_b_1",
						"bg2_b_2",
						"bg3_c_1",
						"bg3_c_2",
						"bg2_b_1",
						"bg2_b_2",
						"bg3_d_1",
						"bg3_d_2",
						"bg2_b_1",
						"bg2_b_2",
						"bg3_e_1",
						"bg3_e_2",
						"bg2_b_1",
						"bg2_b_2",
						"bg3_f_1",
						"bg3_f_2"
					});
				}

				rollingMap = 37;
				_bgObj = BG_Prefab3;
			break;
			case GameData.MAP_ID.MAP_TOWER:
				if(Singleton<GameData>.Instance.getIsUnlockMap(mapID)){
					bgTypeList.AddRange (new string[] {
						"bg4_a_1",
						"bg4_a_2",
						"bg4_a_3",
						"bg4_b_1",
						"bg4_b_2",
						"bg4_d_1",
						"bg4_d_2",
						"bg4_c_1",
						"bg4_c_2",
						"bg4_e_1",
						"bg4_e_2",
						"bg4_b_1",
						"bg4_b_2",
						"bg4_f_1",
						"bg4_f_2",
						"bg4_c_1",
						"bg4_c_2",
						"bg4_g_1",
						"bg4_g_2",
						"bg4_b_1",
						"bg4_b_2",
						"bg4_h_1",
						"bg4_h_2",
						"bg4_c_1",
						"bg4_c_2",
						"bg4_i_1",
						"bg4_i_2",
						"bg4_b_1",
						"bg4_b_2",
						"bg4_j_1",
						"bg4_j_2",
						"bg4_c_1",
						"bg4_c_2"
					});
				}else{
					bgTypeList.AddRange (new string[] {
						"bg4_a_1_off",
						"bg4_a_2_off",
						"bg4_a_3_off",
						"bg4_b_1",
						"bg4_b_2",
						"bg4_d_1",
						"bg4_d_2",
						"bg4_c_1",
						"bg4_c_2",
						"bg4_e_1",
						"bg4_e_2",
						"bg4_b_1",
						"bg4_b_2",
						"bg4_f_1",
						"bg4_f_2",
						"bg4_c_1",
						"bg4_c_2",
						"bg4_g_1",
						"bg4_g_2",
						"bg4_b_1",
						"bg4_b_2",
						"bg4_h_1",
						"bg4_h_2",
						"bg4_c_1",
						"bg4_c_2",
						"bg4_i_1",
						"bg4_i_2",
						"bg4_b_1",
						"bg4_b_2",
						"bg4_j_1",
						"bg4_j_2",
						"bg4_c_1",
						"bg4_c_2"
					});
				}

				rollingMap = 23;
				_bgObj= BG_Prefab4;
			break;
			case GameData.MAP_ID.MAP_TREE:
				if(Singleton<GameData>.Instance.getIsUnlockMap(mapID)){
					bgTypeList.AddRange (new string[] {
						"bg5_a_1",
						"bg5_a_2",
						"bg5_a_3",
						"bg5_a_4",
						"bg5_a_5",
						"bg5_a_6",
						"bg5_a_7",
						"bg5_a_8",
						"bg5_a_9",
						"bg5_a_10",
						"bg5_a_11",
						"bg5_a_12",
						"bg5_a_13",
						"bg5_a_14",
						"bg5_a_15",
						"bg5_a_16",
						"bg5_a_17",
						"bg5_a_18",
						"bg5_a_19",
						"bg5_a_20",
						"bg5_a_21",
						"bg5_a_22",
						"bg5_a_23",
						"bg5_a_24",
						"bg5_a_25",
						"bg5_a_26",
						"bg5_a_27",
						"bg5_a_28",
						"bg5_a_29",
						"bg5_a_30",
						"bg5_b_1",
						"bg5_b_2",
						"bg5_b_3"
					});
				}else{
					bgTypeList.AddRange (new string[] {
						"bg5_a_1_off",
						"bg5_a_2_off",
						"bg5_a_3_off",
						"bg5_a_4",
						"bg5_a_5",
						"bg5_a_6",
						"bg5_a_7",
						"bg5_a_8",
						"bg5_a_9",
						"bg5_a_10",
						"bg5_a_11",
						"bg5_a_12",
						"bg5_a_13",
						"bg5_a_14",
						"bg5_a_15",
						"bg5_a_16",
						"bg5_a_17",
						"bg5_a_18",
						"bg5_a_19",
						"bg5_a_20",
						"bg5_a_21",
						"bg5_a_22",
						"bg5_a_23",
						"bg5_a_24",
						"bg5_a_25",
						"bg5_a_26",
						"bg5_a_27",
						"bg5_a_28",
						"bg5_a_29",
						"bg5_a_30",
						"bg5_b_1",
						"bg5_b_2",
						"bg5_b_3"
					});
				}
				
				rollingMap = 27;
				_bgObj= BG_Prefab5;
			break;
			case GameData.MAP_ID.MAP_CANDY:
				if(Singleton<GameData>.Instance.getIsUnlockMap(mapID)){
					bgTypeList.AddRange (new string[] {
						"bg7_a_1",
						"bg7_a_2",
						"bg7_a_3",
						"bg7_a_4",
						"bg7_a_5",
						"bg7_a_6",
						"bg7_a_7",
						"bg7_a_8",
						"bg7_a_9",
						"bg7_a_10",
						"bg7_a_11",
						"bg7_a_12",
						"bg7_a_13",
						"bg7_a_14",
						"bg7_a_15",
						"bg7_a_16",
						"bg7_a_17",
						"bg7_b_1",
						"bg7_b_2",
						"bg7_b_3",
						"bg7_b_4",
						"bg7_b_5",
						"bg7_b_6",
						"bg7_b_7",
						"bg7_b_8"
					});
				}else{
					bgTypeList.AddRange (new string[] {
						"bg7_a_1_off",
						"bg7_a_2_off",
						"bg7_a_3_off",
						"bg7_a_4_off",
						"bg7_a_5",
						"bg7_a_6",
						"bg7_a_7",
						"bg7_a_8",
						"bg7_a_9",
						"bg7_a_10",
						"bg7_a_11",
						"bg7_a_12",
						"bg7_a_13",
						"bg7_a_14",
						"bg7_a_15",
						"bg7_a_16",
						"bg7_a_17",
						"bg7_b_1",
						"bg7_b_2",
						"bg7_b_3",
						"bg7_b_4",
						"bg7_b_5",
						"bg7_b_6",
						"bg7_b_7",
						"bg7_b_8"
					});
				}
				
				rollingMap = 18;
				_bgObj= BG_Prefab6;
			break;
			case GameData.MAP_ID.MAP_CEMETERY:
				if(Singleton<GameData>.Instance.getIsUnlockMap(mapID)){
					bgTypeList.AddRange (new string[] {
						"bg8_a_1",
						"bg8_a_2",
						"bg8_a_3",
						"bg8_a_4",
						"bg8_a_5",
						"bg8_a_6",
						"bg8_a_7",
						"bg8_a_8",
						"bg8_a_9",
						"bg8_a_10",
						"bg8_a_11",
						"bg8_a_12",
						"bg8_a_13",
						"bg8_b_1",
						"bg8_b_2",
						"bg8_c_1",
						"bg8_c_2",
						"bg8_d_1",
						"bg8_d_2",
						"bg8_e_1",
						"bg8_e_2",
						"bg8_h_1",
						"bg8_h_2"
					});
				}else{
					bgTypeList.AddRange (new string[] {
						"bg8_a_1_off",
						"bg8_a_2_off",
						"bg8_a_3_off",
						"bg8_a_4_off",
						"bg8_a_5",
						"bg8_a_6",
						"bg8_a_7",
						"bg8_a_8",
						"bg8_a_9",
						"bg8_a_10",
						"bg8_a_11",
						"bg8_a_12",
						"bg8_a_13",
						"bg8_b_1",
						"bg8_b_2",
						"bg8_c_1",
						"bg8_c_2",
						"bg8_d_1",
						"bg8_d_2",
						"bg8_e_1",
						"bg8_e_2",
						"bg8_h_1",
						"bg8_h_2"
					});
				}
				
				rollingMap = 17;
				_bgObj= BG_Prefab7;
			break;
			case GameData.MAP_ID.MAP_BONUS:
				bgTypeList.AddRange (new string[] {
					"bg6_a_1",
					"bg6_a_2",
					"bg6_a_3",
					"bg6_a_4",
					"bg6_a_5",
					"bg6_a_6",
					"bg6_b_1",
					"bg6_b_2"
				});
				// Eight names, so only bg6_b_1 and bg6_b_2, at indexes 6 and 7, repeat.
				rollingMap = 6;
				_bgObj= BG_Prefab8;
				break;
			

		}
		// MapScrollingUpdate starts with tile 0 as the bottom tile and tile 3 as the top tile,
		// which matches the stack built below.
		countIndex = 0;
		endBg = 3;
		// The height is read once from the prefab's sprite bounds. All stacking offsets and the
		// recycle threshold use this one value.
		SpriteSize = _bgObj.transform.GetComponent<tk2dSprite>().GetBounds().size;
		 
		// Places tiles at local y = 0, h, 2h and 3h. With h = 10 they cover 0 to 40 above this
		// object. Every list above holds at least the four names this loop reads.
		for(int j=0; j<4; j++){
			GameObject clone = (GameObject)GameObject.Instantiate (_bgObj, new Vector3(0f,0f,1f), Quaternion.identity);
			clone.transform.parent = transform;
			clone.transform.localPosition = new Vector3 (0f, j * (SpriteSize.y), 1f);
			clone.GetComponent<tk2dSprite> ().SetSprite(bgTypeList[nextMap]);
			nextMap++;
			listBG.Add (clone);
		}
		
	}


	public void MapScrollingUpdate(Vector3 Target )
	{
		// Translate uses objTarget's local axes, so speed moves it along its own y.
		objTarget.transform.Translate (0f, speed, 0f);
		// Each call starts a new 0.4 second tween toward the target's latest position, so this
		// object trails the target.
		iTween.MoveTo (_myObject, objTarget.transform.position, 0.4f);
	
		// World y is compared with minus one tile height, so a tile is recycled only after it sits
		// more than a full height below world zero. At most one tile moves per call.
		if(listBG[countIndex].transform.position.y  < -SpriteSize.y ){
			// From a fresh start, countIndex is 0 and endBg is 3, so tile 0 goes to tile 3's
			// position plus one height. Then endBg becomes 0 and countIndex 1, so tile 1 later
			// lands above tile 0. endBg must be read here, before it is reassigned.
			listBG[countIndex].transform.position = listBG[endBg].transform.position + new Vector3(0f, SpriteSize.y, 0);			
			listBG[countIndex].GetComponent<tk2dSprite>().SetSprite(bgTypeList[nextMap]);
			endBg = countIndex;
			nextMap++;
			countIndex++;
			// Example for the city: after the name at index 36 is used, nextMap becomes 37, which
			// is not below the count of 37, so it falls back to 33.
			if(nextMap >= bgTypeList.Count){
				nextMap = rollingMap;
			}

			// Wraps the recycle pointer so the four tiles take turns in the same bottom-to-top
			// order.
			if(countIndex >= listBG.Count){
				countIndex = 0;
			} 
			
		}
	}

	/// <summary>
	/// Returns to the first screen of the current name list without reloading it. bgTypeList,
	/// rollingMap and the four existing tiles are kept, so initScrollingMap must have run first.
	/// </summary>
	public void Reset(){
		countIndex = 0;
		endBg = 3;
		nextMap = 0;
		// With speed at zero, MapScrollingUpdate no longer moves objTarget until speed is assigned
		// again.
		speed = 0f;
		gameObject.transform.localPosition = new Vector3(3.6f, 2.5f, 10);
		// Both objects get the same local position, so the tween below has nowhere left to drift.
		objTarget.transform.localPosition = new Vector3(3.6f, 2.5f, 10);
		// A near-instant tween pulls this object to the target's position.
		iTween.MoveTo (_myObject, objTarget.transform.position, 0.01f);
		for(int j=0; j<4; j++){
			// Restores the same 0 to 3h stack that initScrollingMap built.
			listBG[j].transform.localPosition = new Vector3 (0f, j * (SpriteSize.y), 1f);

			// Reassigns names 0 to 3, leaving nextMap at 4, the same as after initScrollingMap.
			listBG[j].GetComponent<tk2dSprite> ().SetSprite(bgTypeList[nextMap]);
			nextMap++;
		}


	}

}
