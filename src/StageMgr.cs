/*
 * Builds and maintains an endless zig-zag staircase for one run, and places coins, bonus letters,
 * PvP tickets, best-score markers and mega-volt lightning stairs on its blocks. Awake calls
 * initStage, which resets the shared counters in GameData, measures the block prefab, seeds the
 * first runs into stage1 and calls CreateStage. NextBlock later prunes old objects with
 * removeBlock, appends more runs and calls CreateStage again, so the layout cursor (nextWidthSize,
 * nextHeightCount) and the block counter _stairsCount carry across calls. Every block comes from
 * _createBlock, which calls _createCoin; outside real-time mode that rolls one random value shared
 * by _createCoin, _createBonusItem and _createPvpTicket. Pickups are tagged with the 1-based
 * creation count of their block, which getCoin matches against GameData.StaircaseCount + 1 as the
 * player climbs, and listStageBlock and listStage[0].listBlockInfo keep one entry per block so an
 * index equals a stair number.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class StageMgr : MonoBehaviour {
    /// <summary>
    /// Number of blocks created so far this run. _createBlock increments it before calling
    /// _createCoin, so the block with 0-based index k is tagged k + 1 in CoinInfo, BonusInfo and
    /// PvpTicketInfo.
    /// </summary>
    private int _stairsCount; // 계단 카운트

    //efffect management
    public GameObject      prefabBlock;          /// 계단블럭 프리팹
    public GameObject      prefabCoin;           /// 코인 프리팹
    public GameObject    prefabBonusItem;        /// 보너스 아이템 프리팹
    public GameObject    prefabBigCoin;          /// 보너스 코인 프리팹 (큰 코인)
    public GameObject    prefabBigCoin2;         /// 보너스 코인 프리팹 (큰 코인) 
    public GameObject    prefabTimeFinish;       /// 타임어택 표시 프리팹
    public GameObject    prefabDust;             /// 먼지 프리팹
    public GameObject    prefabKick;             /// 어택 베스트 어택 프리팹
    public GameObject    prefabBest;             /// 베스트 프리팹
    public GameObject    prefabCharIcon;         /// 캐릭터 아이콘 프리팹 1
    public GameObject    prefabCharIcon1;        /// 캐릭터 아이콘 프리팹 2
    public GameObject    prefabWave;             /// 파도 프리팹
    public GameObject    prefabVolt;             /// 메가볼트 프리팹
    public GameObject    prefabVoltWarning;      /// 메가볼트 워닝 프리팹
    public GameObject    prefabVoltMark;         /// 메가볼트 마크 프리팹
    public GameObject    prefabVoltCharacter;    /// 메가볼트 캐릭터 프리팹
    public GameObject    prefabPvpTicket;        /// pvp 티켓 프리팹

    /// <summary>
    /// Stays null unless _createBestObject found a positive best score outside the bonus map and
    /// real-time mode. In normal mode _createBlock shows it under the block whose index equals the
    /// best score, and kickBestObject kicks it away.
    /// </summary>
    private GameObject  _bestObject;             /// 베스트 오브젝트
    /// <summary>
    /// Marker dropped onto the current stair by dropBestObject. _createDropObject rebuilds it with
    /// the selected character's or skin's sprite and never creates it on the bonus map.
    /// </summary>
    private GameObject  _dropObject;             /// 떨어지는 베스트 오브젝트
    private GameObject  _dropEnemyObject;        /// 떨어지는 상대방 베스트 오브젝트
    private GameObject  _kickEffectObject;       /// 킥 이펙트 오브젝트 
    private GameObject  _dustEffectObject;       /// 피니시 먼지 오브젝트  
    /// <summary>
    /// Created only in mega-volt mode. initStage destroys the previous one first, and
    /// playVoltAnimation reparents it to the stair where the player is struck.
    /// </summary>
    private GameObject  _voltCharacter;          /// 메가볼트 캐릭터 오브젝트
	/// <summary>
	/// True while at least one bonus letter has not yet been spawned or collected. It gates the
	/// call to _createBonusItem in _createCoin, so once every letter is taken no more bonus items
	/// appear.
	/// </summary>
	private bool		_isActiveBonusItem;		 /// 보너스 아이템 보너스 스테이지 조건 충족	
    /// <summary>
    /// Stair interval at which the bonus spawn chance itemPer rises by one. It starts at 40 in
    /// initStage and doubles on each letter picked up: 40, then 80, then 160.
    /// </summary>
    private int         _increaseBonusCount;     /// 보너스 아이템 증가 카운트
    private bool        _isBestCharIcon;         /// 보너스 아이템 베스트 난장이 노출 여부
    /// <summary>
    /// Roll in 0..999 made once per block by _createCoin. _createBonusItem and _createPvpTicket
    /// read the same value, so one roll decides all three outcomes on a block.
    /// </summary>
    private int         _randomRange;            /// 랜덤값 캐시

    /// <summary>
    /// Coin placed on a stair. stairsCount is the 1-based creation count of its block, and count is
    /// the coin value before the user's multiplier: 1, 5 or 10 as set by _createCoin.
    /// </summary>
    public struct CoinInfo
    {
        public int stairsCount;
        public int count;
        public GameObject coin;

        public CoinInfo(int _stairsCount, int _count, GameObject _coin)
        {
            stairsCount = _stairsCount;
            count = _count;
            coin = _coin;
        }
    }

    /// <summary>
    /// Bonus letter item, tied to a stair by the same 1-based count as CoinInfo.
    /// </summary>
    public struct BonusInfo
    {
        public int stairsCount;
        public GameObject bonusItem;

        public BonusInfo(int _stairsCount, GameObject _bonusItem)
        {
            stairsCount = _stairsCount;
            bonusItem = _bonusItem;
        }
    }

    /// <summary>
    /// Entry of the pool built by _initBlockObjectList. isUse starts false for every entry.
    /// </summary>
    public class BlockObjectInfo
    {
        public bool isUse;
        public GameObject block;

        public BlockObjectInfo(GameObject _block)
        {
            isUse = false;
            block = _block;
        }
    }

    public class CompleteAnimation : tk2dSpriteAnimationClip
    {

    }

    /// <summary>
    /// At most one ticket is on the stage at a time. ticket is null when none is placed, and
    /// _createPvpTicket requires that before it spawns another.
    /// </summary>
    public struct PvpTicketInfo
    {
        public GameObject ticket;
        public int stairsCount;
    }

    /// <summary>
    /// getCoin scans this list linearly. removeBlock prunes an entry once it falls more than 10
    /// stairs behind the player.
    /// </summary>
    private List<CoinInfo> _coinList = new List<CoinInfo>();                // 코인 리스트
    private List<BonusInfo> _bonusItemList = new List<BonusInfo>();         // 보너스 아이템 리스트
    /// <summary>
    /// For each letter, true once it was collected in an earlier run (copied from UserData in
    /// initStage) or spawned in this run. Only letters still false can be picked by
    /// _getRandomBonusType.
    /// </summary>
    private Dictionary<GameData.BONUS_TYPE, bool> _isCreateBonusItemList = new Dictionary<GameData.BONUS_TYPE, bool>(); // 각각 보너스 아이템 나왔는지 여부
    private PvpTicketInfo _pvpTicketInfo = new PvpTicketInfo();             // pvp 티켓 정보


    // staircase Management
    public List<StageBlock> listStage = new List<StageBlock>();             // 스테이지
    /// <summary>
    /// One BlockInfo per created block in creation order, so index i is stair i as counted by
    /// GameData.StaircaseCount. Entries are never removed; removeBlock only destroys their objects.
    /// </summary>
    public List<BlockInfo> listStageBlock = new List<BlockInfo>();          // 생성된 블럭
    /// <summary>
    /// Appended only in mega-volt mode by _addStageBlockList, in step with listStageBlock. A true
    /// entry marks a stair the lightning strikes.
    /// </summary>
    public List<bool> isOnVoltList = new List<bool>();                      // 생성된 블럭의 볼트 온 체크 

	public StageBlock stage1 = new StageBlock();
	public StageBlock stage2 = new StageBlock();
	public StageBlock stage3 = new StageBlock();

    /// <summary>
    /// Filled with 80 parked block clones by _initBlockObjectList.
    /// </summary>
    private List<BlockObjectInfo> _blockObjectList = new List<BlockObjectInfo>(); // 블럭 오브젝트 풀

    private int StageNumber;        // 스테이지 넘버 구분

    /// <summary>
    /// Offset added to every block position. initStage sets startX to 0 and startY to 100 before
    /// any block is built.
    /// </summary>
    private float startX;           // 시작 X 위치
    private float startY;           // 시작 Y 위치
    /// <summary>
    /// Measured from the block prefab's sprite bounds in initStage. Each index step moves a block
    /// one fWidth sideways and one fHeight up.
    /// </summary>
    public float fWidth;            // 블럭 가로 크기
    public float fHeight;           // 블럭 세로 크기
    /// <summary>
    /// Row cursor: the number of blocks already laid out, and the row of the next run's first
    /// block. CreateStage adds each run's length, and removeBlock keeps the newest 50 rows.
    /// </summary>
    public int nextHeightCount;     // 다음 블럭 높이 카운트
    /// <summary>
    /// Column cursor: the x offset of the next run's first block. After each run it shifts by
    /// fWidth * (count - 2), as traced in CreateStage.
    /// </summary>
    private float nextWidthSize;    // 다음 블럭 가로 위치
	
    /*
    ** 블럭정보
    */
    public string    blockName = "Staircase_main";

    //stage1
    int[] blockType1_1 = new int[2] { 1, 1 };
    int[] blockType1_2 = new int[2] { 1, 2 };
    int[] blockType1_3 = new int[2] { 1, 3 };
    int[] blockType1_4 = new int[2] { 1, 4 };
    int[] blockType1_5 = new int[2] { 1, 5 };
    int[] blockType1_6 = new int[2] { 1, 6 };
    int[] blockType1_7 = new int[2] { 1, 7 };
    int[] blockType1_8 = new int[2] { 1, 8 };
    int[] blockType1_9 = new int[2] { 1, 9 };

    int[] blockType2_1 = new int[2] { 2, 1 };
    int[] blockType2_2 = new int[2] { 2, 2 };
    int[] blockType2_3 = new int[2] { 2, 3 };
    int[] blockType2_4 = new int[2] { 2, 4 };
    int[] blockType2_5 = new int[2] { 2, 5 };
    int[] blockType2_6 = new int[2] { 2, 6 };
    int[] blockType2_7 = new int[2] { 2, 7 };
    int[] blockType2_8 = new int[2] { 2, 8 };
    int[] blockType2_9 = new int[2] { 2, 9 };

    int[] blockType3_1 = new int[2] { 3, 1 };
    int[] blockType3_2 = new int[2] { 3, 2 };
    int[] blockType3_3 = new int[2] { 3, 3 };
    int[] blockType3_4 = new int[2] { 3, 4 };
    int[] blockType3_5 = new int[2] { 3, 5 };
    int[] blockType3_6 = new int[2] { 3, 6 };
    int[] blockType3_7 = new int[2] { 3, 7 };
    int[] blockType3_8 = new int[2] { 3, 8 };
    int[] blockType3_9 = new int[2] { 3, 9 };

    int[] blockType4_1 = new int[2] { 4, 1 };
    int[] blockType4_2 = new int[2] { 4, 2 };
    int[] blockType4_3 = new int[2] { 4, 3 };
    int[] blockType4_4 = new int[2] { 4, 4 };
    int[] blockType4_5 = new int[2] { 4, 5 };
    int[] blockType4_6 = new int[2] { 4, 6 };
    int[] blockType4_7 = new int[2] { 4, 7 };
    int[] blockType4_8 = new int[2] { 4, 8 };
    int[] blockType4_9 = new int[2] { 4, 9 };

    int[] blockType5_1 = new int[2] { 5, 1 };
    int[] blockType5_2 = new int[2] { 5, 2 };
    int[] blockType5_3 = new int[2] { 5, 3 };
    int[] blockType5_4 = new int[2] { 5, 4 };
    int[] blockType5_5 = new int[2] { 5, 5 };
    int[] blockType5_6 = new int[2] { 5, 6 };
    int[] blockType5_7 = new int[2] { 5, 7 };
    int[] blockType5_8 = new int[2] { 5, 8 };
    int[] blockType5_9 = new int[2] { 5, 9 };

    int[] blockType6_1 = new int[2] { 6, 1 };
    int[] blockType6_2 = new int[2] { 6, 2 };
    int[] blockType6_3 = new int[2] { 6, 3 };
    int[] blockType6_4 = new int[2] { 6, 4 };
    int[] blockType6_5 = new int[2] { 6, 5 };
    int[] blockType6_6 = new int[2] { 6, 6 };
    int[] blockType6_7 = new int[2] { 6, 7 };
    int[] blockType6_8 = new int[2] { 6, 8 };
    int[] blockType6_9 = new int[2] { 6, 9 };

    int[] blockType7_1 = new int[2] { 7, 1 };
    int[] blockType7_2 = new int[2] { 7, 2 };
    int[] blockType7_3 = new int[2] { 7, 3 };
    int[] blockType7_4 = new int[2] { 7, 4 };
    int[] blockType7_5 = new int[2] { 7, 5 };
    int[] blockType7_6 = new int[2] { 7, 6 };
    int[] blockType7_7 = new int[2] { 7, 7 };
    int[] blockType7_8 = new int[2] { 7, 8 };
    int[] blockType7_9 = new int[2] { 7, 9 };

    int[] blockType8_1 = new int[2] { 8, 1 };
    int[] blockType8_2 = new int[2] { 8, 2 };
    int[] blockType8_3 = new int[2] { 8, 3 };
    int[] blockType8_4 = new int[2] { 8, 4 };
    int[] blockType8_5 = new int[2] { 8, 5 };
    int[] blockType8_6 = new int[2] { 8, 6 };
    int[] blockType8_7 = new int[2] { 8, 7 };
    int[] blockType8_8 = new int[2] { 8, 8 };
    int[] blockType8_9 = new int[2] { 8, 9 };

    int[] blockType9_1 = new int[2] { 9, 1 };
    int[] blockType9_2 = new int[2] { 9, 2 };
    int[] blockType9_3 = new int[2] { 9, 3 };
    int[] blockType9_4 = new int[2] { 9, 4 };
    int[] blockType9_5 = new int[2] { 9, 5 };
    int[] blockType9_6 = new int[2] { 9, 6 };
    int[] blockType9_7 = new int[2] { 9, 7 };
    int[] blockType9_8 = new int[2] { 9, 8 };
    int[] blockType9_9 = new int[2] { 9, 9 };

    int[] blockTypeTest1000 = new int[2] { 2000, 1 };


    /// <summary>
    /// Unity runs Awake when the component loads. The prefab fields and the GameData and UserData
    /// singletons must be ready by then, because initStage reads all of them.
    /// </summary>
    public void Awake()
    {
        initStage();
    }


    /**
     * 스테이지 초기화 함수
     * @param void
     * @return void
     */
    public void initStage()
    {
        // Runs before CreateStage so the sprite chosen for this map and mode is applied to the
        // first blocks.
        _updateBlockName();

		// Resets the player's stair index. getCoin, dropBestObject, kickBestObject and the volt
		// methods use it to index the block lists.
		Singleton<GameData>.Instance.StaircaseCount = 0;

        // Block spacing comes from the prefab's sprite bounds, so it follows the art size rather
        // than a fixed constant.
        fWidth = prefabBlock.GetComponent<tk2dSprite>().GetBounds().size.x;
        fHeight = prefabBlock.GetComponent<tk2dSprite>().GetBounds().size.y;

        _bestObject = null;

        // Only the pickup and bonus lists are cleared here. listStage, listStageBlock and
        // isOnVoltList are only appended to.
        _coinList.Clear();
        _bonusItemList.Clear();
        _isCreateBonusItemList.Clear();

	    // _stairsCount and the start offsets must be set before CreateStage, because every block
	    // position and pickup tag is derived from them.
	    _stairsCount = 0;
		startX = 0;
		startY = 100;

        _isBestCharIcon = false;

        if(Singleton<UserData>.Instance.bestCharID != GameData.CHAR_ID.CHAR_NON)
        {
            _isBestCharIcon = true;
        }

        // All four effect objects are created inactive. _createBlock shows the best marker,
        // kickBestObject the kick effect, dropBestObject the drop marker and
        // DropBestObjectAnimation the dust.
        _createBestObject();
        _createKickEffectObject();
        _createDropObject();
        _createDustEffectObject();

        // Cleared first so the opening layout holds only the runs added by the next call.
        stage1.listBlock.Clear();

        // The opening layout is drawn only from pairs whose first value is 3 to 5 and whose second
        // value is 3 to 9. NextBlock later passes lists that also include 1, 2 and higher values.
        stage1.AddRandomBlcokType(2, 
            blockType3_3, blockType3_4, blockType3_5, blockType3_6, blockType3_7, blockType3_8, blockType3_9,
            blockType4_3, blockType4_4, blockType4_5, blockType4_6, blockType4_7, blockType4_8, blockType4_9,
            blockType5_3, blockType5_4, blockType5_5, blockType5_6, blockType5_7, blockType5_8, blockType5_9);
        // AddStage appends without clearing, so a second call to initStage adds stage1 and stage2
        // again after the earlier entries. Index 0 still refers to the first stage1 added.
        AddStage(stage1, stage2);

        if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT) 
        {
            if(_voltCharacter != null) 
            {
                GameObject.Destroy(_voltCharacter);
                _voltCharacter = null;
            }

            // With bounds 2 and 4, _setVoltStairs leaves 2 to 4 clear blocks between lightning
            // stairs. The bounds are set and the counter rolled before CreateStage so that
            // _addStageBlockList starts from a valid count.
            Singleton<GameData>.Instance.voltRandomMinStairs = 2;
            Singleton<GameData>.Instance.voltRandomMaxStairs = 4;

            _voltCharacter = Instantiate(prefabVoltCharacter, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

            _setVoltStairs();
        }

        // Reset here because getCoin doubles it on every letter picked up during a run.
        _increaseBonusCount = 40;

		// Seeds a key for every BONUS_TYPE. _getIsActiveBonusStage and _getRandomBonusType index
		// the dictionary by every type, and the Dictionary indexer throws for a missing key, so
		// this loop must run before them.
		foreach(GameData.BONUS_TYPE type in Enum.GetValues(typeof(GameData.BONUS_TYPE)))
		{
			_isCreateBonusItemList[type] = Singleton<UserData>.Instance.bonusDictionary[type];
		}

		_isActiveBonusItem = _getIsActiveBonusStage();

        // The pool is built before CreateStage runs.
        _initBlockObjectList();

        CreateStage();
    }

    /**
     * 블럭오브젝트 풀 초기화 함수
     * @param void
     * @return void
     */
    void _initBlockObjectList() 
    {
        // Creates 80 block clones under this transform and parks each one at local x 1000.
        for (int i = 0; i < 80; i++) 
        {
            GameObject clone = Instantiate(prefabBlock) as GameObject;
            clone.transform.parent = transform;
            clone.transform.localPosition = new Vector3(1000, 0, 0);
            _blockObjectList.Add(new BlockObjectInfo(clone));
        }
    }

    /**
     * 베스트 오브젝트 생성
     * @param void
     * @return void
     */
    void _createBestObject()
    {
        // The marker is made only when a positive best score exists and the run is neither on the
        // bonus map nor in real-time mode. Otherwise _bestObject keeps the null set in initStage.
        if(Singleton<UserData>.Instance.BestScore > 0 && Singleton<GameData>.Instance.SelectMap != GameData.MAP_ID.MAP_BONUS && Singleton<GameData>.Instance.SelectMode != GameData.MODE_ID.REALTIME)
        {
            if (_bestObject != null)
            {
                Destroy(_bestObject);
                _bestObject = null;
            }

            // Placed at y -0.3 and left inactive. In normal mode, _createBlock moves it under the
            // best-score block when that block is built.
            GameObject bestObject = Instantiate(prefabBest, new Vector3(0, -0.3f, 0), Quaternion.identity) as GameObject;
            bestObject.GetComponent<tk2dSprite>().SetSprite("ui_best_Basic");
            bestObject.transform.parent = transform;
            _bestObject = bestObject;
            _bestObject.SetActive(false);
        }
        else
        {
            return;
        }
    }

    /**
     * 베스트 오브젝트 재생성
     * @param void
     * @return void
     */
    public void updateDropObject()
    {
        // Rebuilds the drop marker so it uses the currently selected character and skin.
        _createDropObject();
    }

    /**
     * 킥걷어올리기 이펙트 오브젝트 생성
     * @param void
     * @return void
     */
    void _createKickEffectObject()
    {
        // Any previous effect is destroyed first, so repeated calls leave only one kick effect
        // under this transform.
        if (_kickEffectObject != null)
        {
            Destroy(_kickEffectObject);
            _kickEffectObject = null;
        }

        GameObject kickEffectObject = Instantiate(prefabKick, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        kickEffectObject.transform.parent = transform;
        _kickEffectObject = kickEffectObject;
        _kickEffectObject.SetActive(false);
    }

    /**
     * 상대방 베스트 오브젝트 생성
     * @param void
     * @return void
     */
    void _createDropEnemyObject() 
    {
        if (_dropEnemyObject != null)
        {
            Destroy(_dropEnemyObject);
            _dropEnemyObject = null;
        }

        // The marker is created inactive with the opponent's best sprite, so dropEnemyObject only
        // has to position and show it.
        GameObject dropEnemyObject = Instantiate(prefabBest, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        string bestCharIconName = string.Empty;

        // When the opponent's character is owned, the icon name is taken from that character.
        if(Singleton<UserData>.Instance.existCharacter(GPGSManager.getInstance().enemyInfo.charID))
        {
            bestCharIconName = Singleton<GameData>.Instance.CharacterPath[GPGSManager.getInstance().enemyInfo.charID].aniName.bestName;
        }
        else
        {
            bestCharIconName = "cookie_best"; // 상대캐릭터를 보유하지 않은 경우에는 그냥 기본쿠키 이미지로
        }

        dropEnemyObject.GetComponent<tk2dSprite>().SetSprite(bestCharIconName);
        dropEnemyObject.transform.parent = transform;
        _dropEnemyObject = dropEnemyObject;
        _dropEnemyObject.SetActive(false);
    }


    /**
     * 자신의 베스트 오브젝트 생성
     * @param void
     * @return void
     */
    void _createDropObject()
    {
        // No drop marker exists on the bonus map. dropBestObject also skips the bonus map, so it
        // never reads _dropObject there.
        if (Singleton<GameData>.Instance.SelectMap == GameData.MAP_ID.MAP_BONUS) 
        {
            return;
        }

        GameObject dropObject = Instantiate(prefabBest, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        if(_dropObject != null) 
        {
            Destroy(_dropObject);
            _dropObject = null;
        }

        string _bestName;
        // Skin index 0 means the character's own animation set. Any other index reads bestName
        // from skinList at that index.
        int skinIndex = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].selectedSkinIndex;

        if(skinIndex == 0) 
        {
            _bestName = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].aniName.bestName;
        }
        else 
        {
            _bestName = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].skinList[skinIndex].aniName.bestName;
        }

        dropObject.GetComponent<tk2dSprite>().SetSprite(_bestName);
        dropObject.transform.parent = transform;
        _dropObject = dropObject;
        _dropObject.SetActive(false);
    }

    /**
     * 노멀 스테이지 결승선 이펙트 오브젝트 생성
     * @param void
     * @return void
     */
    void _createDustEffectObject()
    {
        if (_dustEffectObject != null)
        {
            Destroy(_dustEffectObject);
            _dustEffectObject = null;
        }

        GameObject dustEffectObject = Instantiate(prefabDust, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        dustEffectObject.transform.parent = transform;
        _dustEffectObject = dustEffectObject;
        _dustEffectObject.SetActive(false);
    }



    /**
     * 스테이지 설정
     * @param StageBlock[] : 스테이지
     * @return void
     */
    public void AddStage(params StageBlock[] stage)
    {
        // Appends stages in argument order. Nothing is cleared, so earlier entries keep their
        // indexes.
        for (int i = 0; i < stage.Length; ++i)
            listStage.Add(stage[i]);
    }


    /**
     * 맵 이름에 따른 블럭 이미지 이름 변경
     * @param void
     * @return void 
     */
    void _updateBlockName()
    {
        // Maps not listed here leave blockName as it was, starting from the Staircase_main
        // default.
        switch (Singleton<GameData>.Instance.SelectMap)
        {
            case GameData.MAP_ID.MAP_CITY:
                {
                    blockName = "Staircase_main";
                    break;
                }
            case GameData.MAP_ID.MAP_JUNGLE:
                {
                    // Each lockable map uses the _off variant of its sprite while getIsUnlockMap
                    // returns false for it.
                    if (Singleton<GameData>.Instance.getIsUnlockMap(Singleton<GameData>.Instance.SelectMap))
                    {
                        blockName = "Staircase_jungle";
                    }
                    else
                    {
                        blockName = "Staircase_jungle_off";
                    }
                    break;
                }
            case GameData.MAP_ID.MAP_SPACECITY:
                {
                    if (Singleton<GameData>.Instance.getIsUnlockMap(Singleton<GameData>.Instance.SelectMap))
                    {
                        blockName = "Staircase_future";
                    }
                    else
                    {
                        blockName = "Staircase_future_off";
                    }
                    break;
                }
            case GameData.MAP_ID.MAP_TOWER:
                {
                    if (Singleton<GameData>.Instance.getIsUnlockMap(Singleton<GameData>.Instance.SelectMap))
                    {
                        blockName = "Staircase_tower";
                    }
                    else
                    {
                        blockName = "Staircase_tower_off";
                    }
                    break;
                }
            case GameData.MAP_ID.MAP_TREE:
                {
                    if (Singleton<GameData>.Instance.getIsUnlockMap(Singleton<GameData>.Instance.SelectMap))
                    {
                        blockName = "Staircase_beanstalk";
                    }
                    else
                    {
                        blockName = "Staircase_beanstalk_off";
                    }
                    break;
                }
            case GameData.MAP_ID.MAP_CANDY:
                {
                    if (Singleton<GameData>.Instance.getIsUnlockMap(Singleton<GameData>.Instance.SelectMap))
                    {
                        blockName = "Staircase_candy";
                    }
                    else
                    {
                        blockName = "Staircase_candy_off";
                    }
                    break;
                }
            case GameData.MAP_ID.MAP_CEMETERY:
                {
                    if (Singleton<GameData>.Instance.getIsUnlockMap(Singleton<GameData>.Instance.SelectMap))
                    {
                        blockName = "Staircase_cemetery";
                    }
                    else
                    {
                        blockName = "Staircase_cemetery_off";
                    }
                    break;
                }
            case GameData.MAP_ID.MAP_BONUS:
                {
                    blockName = "Staircase_bonus";
                    break;
                }

        }

        // Mega-volt mode overrides the map choice, so this check must stay after the switch.
        if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT) 
        {
            blockName = "Staircase_megavolt";
        }
    }

    /**
     * 스테이지 생성
     * @param void
     * @return void
     */
    public void CreateStage()
    {
        // One BlockInfo is reused for every block. Each branch sets turn and objBlock before
        // storing it, and the normal branch also sets isLeft.
        BlockInfo blockInfo;
        blockInfo = new BlockInfo();

        // The bonus map is a single straight run of 20 left-going blocks with no turn flag. It
        // bypasses _addStageBlockList, so it gets no volt children or isOnVoltList entries.
        if (Singleton<GameData>.Instance.SelectMap == GameData.MAP_ID.MAP_BONUS)
        {
            for (int i = 0; i < 20; i++)
            {
                GameObject block = _createBlock(i, true);
                blockInfo.turn = false;
                blockInfo.objBlock = block;
                listStage[StageNumber].listBlockInfo.Add(block);
                listStageBlock.Add(blockInfo);
                listStageBlock[listStageBlock.Count - 1].objBlock.GetComponent<tk2dSprite>().SetSprite(blockName);
            }

            // Moves the cursor past the run: the row rises by 20 and x shifts 20 widths to the
            // left.
            nextWidthSize -= fWidth * 20;
            nextHeightCount += 20;
        }
        else
        {
            // Re-evaluated on every call, so the sprite follows the lock state and mode at the
            // time these blocks are built.
            _updateBlockName();
            // listBlock holds run lengths. Even-indexed runs climb to the left and odd-indexed
            // runs climb to the right, so the staircase zig-zags.
            for (int i = 0; i < listStage[StageNumber].listBlock.Count; i++)
            {
                int count = listStage[StageNumber].listBlock[i];
                if (i % 2 == 0)
                {
                    for (int j = 0; j < count; j++)
                    {
                        GameObject block = _createBlock(j, true);

                        // Null comes back only in time-attack mode after 201 blocks. Returning
                        // here also skips the turn flag and the cursor update for this run.
                        if (block == null)
                        {
                            return;
                        }

                        blockInfo.turn = false;
                        blockInfo.isLeft = true;
                        blockInfo.objBlock = block;

                        _addStageBlockList(blockInfo, block);
                    }
                    // The last block of each run is flagged as the turn. It is read out, changed
                    // and stored back, which keeps the flag even if BlockInfo is a value type.
                    BlockInfo changeBlockInfo;
                    changeBlockInfo = listStageBlock[listStageBlock.Count - 1];
                    changeBlockInfo.turn = true;
                    listStageBlock[listStageBlock.Count - 1] = changeBlockInfo;
                    listStageBlock[listStageBlock.Count - 1].objBlock.GetComponent<tk2dSprite>().SetSprite(blockName);
                    // Worked example from the start cursor (x 0, row 0): a left run of 3 puts
                    // blocks at x 0, -w and -2w in rows 0 to 2. The cursor then becomes x -w and
                    // row 3, so a following right run of 4 starts at -w, one width right of the
                    // turn block at -2w, and fills rows 3 to 6.
                    nextWidthSize -= fWidth * (count - 2);
                }
                else
                {
                    for (int j = 0; j < count; j++)
                    {
                        GameObject block = _createBlock(j, false);

                        if (block == null)
                        {
                            return;
                        }

                        blockInfo.turn = false;
                        blockInfo.isLeft = false;
                        blockInfo.objBlock = block;

                        _addStageBlockList(blockInfo, block);
                    }

                    BlockInfo changeBlockInfo;
                    changeBlockInfo = listStageBlock[listStageBlock.Count - 1];
                    changeBlockInfo.turn = true;
                    listStageBlock[listStageBlock.Count - 1] = changeBlockInfo;
                    listStageBlock[listStageBlock.Count - 1].objBlock.GetComponent<tk2dSprite>().SetSprite(blockName);

                    // Mirror of the left case. The right run of 4 above ends with its turn block
                    // at 2w and leaves the cursor at w, so the next left run starts one width left
                    // of that turn block.
                    nextWidthSize += fWidth * (count - 2);
                }
                // The row cursor advances by the run length, so the next run's first block sits
                // one row above this run's last block.
                nextHeightCount += listStage[StageNumber].listBlock[i];
            }
        }
    }

    /*
     * 메가볼트 스테이지 설정
     * @param void
     * @return void
     */
    void _setVoltStairs()
    {
        // Random.Range with int arguments excludes the upper bound, hence the + 1. With bounds 2
        // and 4 the result is 2, 3 or 4.
        Singleton<GameData>.Instance.voltNextStairs = UnityEngine.Random.Range(Singleton<GameData>.Instance.voltRandomMinStairs, Singleton<GameData>.Instance.voltRandomMaxStairs + 1);
    }

    /*
     * 만들어진 블록 정보 저장
     * @param blockInfo : 블록 정보
     * @param block : 만들어진 블록
     * @return void
     */
    void _addStageBlockList(BlockInfo blockInfo, GameObject block)
    {
        if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT)
        {
            bool isVoltStairs = false;

            // voltNextStairs counts down per block. When it reaches 0 that block is marked as a
            // lightning stair and a new interval is rolled; the blocks between are left clear.
            if (Singleton<GameData>.Instance.voltNextStairs <= 0)
            {
                isVoltStairs = true;
                _setVoltStairs();
            }
            else
            {
                // Example: after a roll of 3, the next three blocks take the counter to 2, 1 and
                // 0. The fourth block finds 0, becomes a lightning stair and rolls again, which
                // leaves three clear blocks between lightning stairs.
                Singleton<GameData>.Instance.voltNextStairs--;
            }

            // _createBlock has already incremented _stairsCount, so a value of 1 here means the
            // very first block, which never gets lightning. The counter was still decremented or
            // re-rolled above.
            if (_stairsCount == 1)
            {
                isVoltStairs = false;
            }

            // Every mega-volt block gets three inactive children: the strike animation, the
            // warning and the mark. Later methods only toggle them, and because they are parented
            // to the block they are destroyed along with it.
            GameObject voltClone = Instantiate(prefabVolt, block.transform.localPosition + new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            voltClone.transform.parent = block.transform;
            voltClone.SetActive(false);

            GameObject voltWarningClone = Instantiate(prefabVoltWarning, block.transform.localPosition + new Vector3(-0,0, 0), Quaternion.identity) as GameObject;
            voltWarningClone.transform.parent = block.transform;
            voltWarningClone.SetActive(false);

            GameObject voltMarkClone = Instantiate(prefabVoltMark, block.transform.localPosition + new Vector3(-0, 0, 0), Quaternion.identity) as GameObject;
            voltMarkClone.transform.parent = block.transform;
            voltMarkClone.SetActive(false);

            blockInfo.voltAni = voltClone;
            blockInfo.voltWarning = voltWarningClone;
            blockInfo.voltMark = voltMarkClone;

            // Only the mark is shown at build time. The warning waits for activeVoltWarning and
            // the animation for playVoltAnimation.
            if (isVoltStairs)
            {
                blockInfo.voltMark.SetActive(true);
            }

            isOnVoltList.Add(isVoltStairs);
        }

        // The block is appended to both lists together, which keeps listBlockInfo and
        // listStageBlock at the same index for the same stair.
        listStage[StageNumber].listBlockInfo.Add(block);
        listStageBlock.Add(blockInfo);
        listStageBlock[listStageBlock.Count - 1].objBlock.GetComponent<tk2dSprite>().SetSprite(blockName);
    }

    /*
     * 밟고난 후 메가볼트 스테이지 재설정
     * @param void
     * @return void
     */
    void _resetVoltStairs()
    {
        // Flags the stair the player stands on as a lightning stair and shows its mark. It indexes
        // isOnVoltList directly, so it needs mega-volt mode, where that list has an entry for each
        // block built through _addStageBlockList.
        isOnVoltList[Singleton<GameData>.Instance.StaircaseCount] = true;
        listStageBlock[Singleton<GameData>.Instance.StaircaseCount].voltMark.SetActive(true);
    }

    /*
     * 메가볼트 스테이지 경고 활성화
     * @param void
     * @return void
     */
    public void activeVoltWarning()
    {
        for (int i = 0; i < listStageBlock.Count; i++)
        {
            // The null check comes first. voltWarning is set only in mega-volt mode, where
            // isOnVoltList is filled, and && stops before indexing the list in any other mode.
            if (listStageBlock[i].voltWarning != null && isOnVoltList[i])
            {
                listStageBlock[i].voltWarning.SetActive(true);
            }
        }
    }

    /*
     * 메가볼트 스테이지 경고 비활성화
     * @param void
     * @return void
     */
    public void reActiveVoltWarning()
    {
        // Hides every warning, including those on stairs that are no longer flagged.
        for (int i = 0; i < listStageBlock.Count; i++)
        {
            if (listStageBlock[i].voltWarning != null)
            {
                listStageBlock[i].voltWarning.SetActive(false);
            }
        }
    }

    /*
     * 메가볼트 스테이지 연출 재생
     * @param void
     * @return void
     */
    public void playVoltAnimation()
    {
        // The strike sound plays once per call, before any stair is checked.
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Player.GetComponent<PlayerMove>().PlayVoltSound();

        for (int i = 0; i < listStageBlock.Count; i++)
        {
            // If the player's own stair is flagged, the volt character takes the player's place:
            // the player object is hidden and the character is dropped from 0.35 below the block.
            if (i == Singleton<GameData>.Instance.StaircaseCount && isOnVoltList[i])
            {
                GameObject block = listStageBlock[i].objBlock;

                _voltCharacter.transform.parent = block.transform;

                // Blocks in right-going runs mirror the character horizontally. The scale is set
                // only in this case.
                if (!listStageBlock[i].isLeft)
                {
                    _voltCharacter.transform.localScale = new Vector3(-1, 1, 1);
                }

                _voltCharacter.transform.position = block.transform.position + new Vector3(0f, -0.35f, 0);

                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Player.SetActive(false);
                _voltCharacter.GetComponent<VoltCharacterMove>().DropCharacter();
            }

            // Every flagged stair that has a strike animation plays it, not only the player's
            // stair.
            if(listStageBlock[i].voltAni != null && isOnVoltList[i])
            {
                listStageBlock[i].voltAni.SetActive(true);
                listStageBlock[i].voltAni.GetComponent<tk2dSpriteAnimator>().Play("effect_megavolt_stairs");
            }
        }

        // Runs after the loop, so the player's stair counts as flagged from now on even if it was
        // clear, and later warnings include it.
        _resetVoltStairs();
    }

    /**
     * 타임 어택 모드 피니시 표시 생성
     * @param GameObject block : 기준 생성 위치의 블럭
     * @return void
     */
    void _createTimeFinish(GameObject block)
    {
        // The finish marker is placed 0.35 below the block at z -1, and GameData keeps it as
        // timeFinishObject.
        GameObject clone = Instantiate(prefabTimeFinish, block.transform.localPosition + new Vector3(0, -0.35f, -1f), Quaternion.identity) as GameObject;
        clone.transform.parent = transform;
        Singleton<GameData>.Instance.timeFinishObject = clone;
    }

    /**
     * 베스트 오브젝트와 플레이어 충돌시 킥어올라가는 에니메이션
     * @param bool isBest : 충돌한게 베스트 오브젝트 인지
     * @param bool isLeft : 누른 방향이 왼쪽인지 오른쪽인지
     * @return void
     */
    public void kickBestObject(bool isBest, bool isLeft)
    {
        // Only the best-score marker can be kicked. With isBest false, or with no marker made in
        // initStage, nothing happens.
        GameObject kickObject = null;

        if (isBest)
        {
            kickObject = _bestObject;
        }

        if (kickObject != null)
        {
            // Uses the block at the player's stair index, which relies on listBlockInfo staying
            // aligned with StaircaseCount.
            GameObject block = listStage[StageNumber].listBlockInfo[Singleton<GameData>.Instance.StaircaseCount];

            _kickEffectObject.SetActive(true);
            _kickEffectObject.transform.localPosition = block.transform.localPosition + new Vector3(0f, -1, 0);

            int dir = 1;

            // A left press flips the effect and lowers it one more unit, so it ends two units
            // below the block instead of one.
            if (isLeft)
            {
                dir = -1;
                _kickEffectObject.transform.localPosition = _kickEffectObject.transform.localPosition + new Vector3(0f, -1, 0);
            }

            _kickEffectObject.transform.localScale = new Vector3(dir, 1f, 1f);
            _kickEffectObject.GetComponent<KickManager>().playAnimation();

            // The marker flies for one second. The coroutine then hides it but leaves _bestObject
            // set.
            StartCoroutine(KickBestObjectAnimation(1f, isLeft, kickObject));
        }
    }


    /**
     * 베스트 오브젝트 킥어올라가는 애니메이션 
     * @param float maxTime : 연출 시간
     * @param bool isLeft : 누른 방향이 왼쪽인지 아닌지
     * @param GameObject kickObject : 킥어올라갈 대상
     * @return void
     */
    IEnumerator KickBestObjectAnimation(float maxTime, bool isLeft, GameObject kickObject)
    {
        float nowTime = 0;

        while (true)
        {
            // The loop ends on the first step at or past maxTime and hides the marker.
            if (nowTime >= maxTime)
            {
                kickObject.SetActive(false);
                break;
            }

            int posX = 1;

            // posX is +1 after a left press and -1 after a right one, so the marker moves and
            // spins in that direction.
            if (!isLeft)
            {
                posX = -1;
            }

            // Translate works in the object's own axes by default, and those axes rotate with the
            // spin below, so the path curves instead of running straight.
            kickObject.transform.Translate(new Vector3(Time.deltaTime * 20 * posX, Time.deltaTime * 10, 0));
            kickObject.transform.Rotate(new Vector3(0, 0, Time.deltaTime * 360 * posX));
            // Scale grows as 1 + 3.5 * t and reaches about 4.5 at the one-second mark.
            kickObject.transform.localScale = new Vector3(1 + (nowTime * 3.5f), 1 + (nowTime * 3.5f), 1);
            nowTime += Time.deltaTime;
            // Waits for the next physics step between moves.
            yield return new WaitForFixedUpdate();
        }
    }

    /**
     * 상대방 베스트 오브젝트 드랍시에 상대방이 만든 블럭이 있는지 확인후 드랍
     * @param void
     * @return void
     */
    public void dropEnemyObject()
    {
        int enemyStaircaseCount = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().PlayerEnemy.GetComponent<PlayerEnemyMove>().stairsCount;

        // The drop happens only when the opponent's stair count indexes an existing entry of
        // listBlockInfo. Once that holds, the marker is positioned from the block at the local
        // StaircaseCount.
        if(enemyStaircaseCount < listStage[StageNumber].listBlockInfo.Count && listStage[StageNumber].listBlockInfo[enemyStaircaseCount].gameObject != null)
        {
            GameObject block = listStage[StageNumber].listBlockInfo[Singleton<GameData>.Instance.StaircaseCount];

            _dropEnemyObject.SetActive(true);
            _dropEnemyObject.transform.localPosition = block.transform.localPosition + new Vector3(0, -0.3f, 0);
            // The target y is 0.3 below the block. The marker starts one unit higher, and
            // DropBestObjectAnimation brings it down to that height.
            float originalPosY = _dropEnemyObject.transform.localPosition.y;
            _dropEnemyObject.transform.localPosition = _dropEnemyObject.transform.localPosition + new Vector3(0, 1, 0);

            StartCoroutine(DropBestObjectAnimation(originalPosY, _dropEnemyObject, block));
        }
        
        
    }
    
    /**
     * 베스트 오브젝트 드랍 함수
     * @param void
     * @return void
     */
    public void dropBestObject()
    {
        // Skips stair 0 and the bonus map, where _createDropObject never builds the marker.
        if (Singleton<GameData>.Instance.StaircaseCount > 0 && Singleton<GameData>.Instance.SelectMap != GameData.MAP_ID.MAP_BONUS)
        {
            GameObject block = listStage[StageNumber].listBlockInfo[Singleton<GameData>.Instance.StaircaseCount];

            _dropObject.SetActive(true);
            _dropObject.transform.localPosition = block.transform.localPosition + new Vector3(0, -0.3f, 0);

            // Outside real-time mode, when the current stair beats the stored best score, the
            // marker switches to the best sprite. Otherwise it keeps the character sprite set in
            // _createDropObject.
            if(Singleton<GameData>.Instance.StaircaseCount > Singleton<UserData>.Instance.BestScore && Singleton<GameData>.Instance.SelectMode != GameData.MODE_ID.REALTIME)
            {
                _dropObject.GetComponent<tk2dSprite>().SetSprite("ui_best_Basic");
            }

            float originalPosY = _dropObject.transform.localPosition.y;
            _dropObject.transform.localPosition = _dropObject.transform.localPosition + new Vector3(0, 1, 0);

            StartCoroutine(DropBestObjectAnimation(originalPosY, _dropObject, block));
        }
    }

    /**
     * 베스트 오브젝트 드랍 애니메이션
     * @param float maxPosY : 마지막 위치값
     * @param GameObject bestObject : 베스트 오브젝트
     * @return void
     */
    IEnumerator DropBestObjectAnimation(float maxPosY, GameObject bestObject, GameObject block)
    {
        float nowTime = 0;

        while (true)
        {
            // At 10 units per second, the one-unit drop set by the callers takes about 0.1 s.
            // Snapping to maxPosY undoes any overshoot of the last step before the dust plays at
            // the block.
            if (bestObject.transform.localPosition.y <= maxPosY)
            {
                bestObject.transform.localPosition = new Vector3(bestObject.transform.localPosition.x, maxPosY, bestObject.transform.localPosition.z);
                _dustEffectObject.SetActive(true);
                _dustEffectObject.transform.localPosition = block.transform.localPosition + new Vector3(0, -0.3f, 0);
                _dustEffectObject.GetComponent<DustManager>().playAnimation();
                break;
            }

            bestObject.transform.Translate(new Vector3(0, -Time.deltaTime * 10, 0));
            nowTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
    }

	/// <summary>
	/// Returns true as soon as any letter is still false, and false only when every BONUS_TYPE is
	/// true. For example, with B and O set but N, U and S unset, it returns true.
	/// </summary>
	private bool _getIsActiveBonusStage()
	{
		bool isOpenAll = true;

		foreach(GameData.BONUS_TYPE type in Enum.GetValues(typeof(GameData.BONUS_TYPE)))
		{
			if(!_isCreateBonusItemList[type])
			{
				isOpenAll = false;
				break;
			}
		}

		if(!isOpenAll)
		{
			return true;				
		}

		return false;
	}

    /**
     * 블럭 생성
     * @param int index : 생성 블럭 기준 거리
     * @param bool isLeft : 생성방향이 왼쪽인지 여부
     * @return GameObject : 생성된 블럭 GameObject
     */
    GameObject _createBlock(int index, bool isLeft)
    {        
        // Time attack stops after 201 blocks. Counts 0 to 200 are built, and the next call returns
        // null, which makes CreateStage return early.
        if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK && _stairsCount > 200)
        {
            return null;
        }

        int posX = 1;

        // Left runs step x by -fWidth per index and right runs by +fWidth. y always rises by one
        // fHeight per index plus the row cursor.
        if (isLeft)
        {
            posX = -1;
        }

        // Instantiate takes a world position, so localPosition is set again after parenting to put
        // the block at these coordinates relative to this transform.
        GameObject clone = Instantiate(prefabBlock, new Vector3(index*posX*fWidth + nextWidthSize + startX, (index + nextHeightCount)*fHeight + startY, 0), Quaternion.identity) as GameObject;
        clone.transform.parent = transform;
        clone.transform.localPosition = new Vector3(index * posX * fWidth + nextWidthSize + startX, (index + nextHeightCount) * fHeight + startY, 0);

        if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK)
        {
            // _stairsCount is still 200 here, before the increment below, so the finish marker
            // goes on the 201st and last block.
            if (_stairsCount == 200)
            {
                _createTimeFinish(clone);
            }
        }
        else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.NORMAL)
        {
            // Compared before the increment, so the marker goes on the block whose 0-based index
            // equals the best score. A best score of 37 puts it on the 38th block.
            if (Singleton<GameData>.Instance.SelectMap != GameData.MAP_ID.MAP_BONUS && Singleton<UserData>.Instance.BestScore != 0 && Singleton<UserData>.Instance.BestScore == _stairsCount)
            {
                _bestObject.SetActive(true);
                _bestObject.transform.localPosition = clone.transform.localPosition + new Vector3(0, -0.3f, 0);
                _bestObject.GetComponent<tk2dSprite>().SetSprite("ui_best_Basic");
            }
        }

        // The increment must come before _createCoin so pickups carry the 1-based count that
        // getCoin matches as StaircaseCount + 1.
        _stairsCount++;
        _createCoin(clone);

        return clone;
    }

    /**
     * 보너스 아이템 생성
     * @param GameObject block : 기준 블럭
     * @return bool : 성공여부
     */
    bool _createBonusItem(GameObject block)
    {
		// Returns false during the first nine blocks and in real-time mode, without touching the
		// cooldown or the chance counters.
		if (_stairsCount < 10 || Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME)
        {
            return false;
        }

        // itemCount is a cooldown counted in calls. While it is positive, each call spends one and
        // returns at once, without rolling or raising itemPer. A spawn sets it to 185, so the next
        // 185 calls place no bonus item.
        if(Singleton<GameData>.Instance.bonusInfo.itemCount > 0)
        {
            Singleton<GameData>.Instance.bonusInfo.itemCount--;
            return false;
        }

        bool isSuccess = false;
        // Compared with the shared 0..999 roll, itemPer counts chances in 1000. itemPer 1 spawns
        // only on a roll of 0, and itemPer 3 spawns on 0, 1 or 2.
        int per = _randomRange;

        if (per < Singleton<GameData>.Instance.bonusInfo.itemPer)
        {

            // Only letters not yet spawned or collected can be picked. _createCoin calls this
            // method only while _isActiveBonusItem is true, so at least one such letter exists.
            GameData.BONUS_TYPE type = _getRandomBonusType();
            GameObject bonusItem = Instantiate(prefabBonusItem, block.transform.localPosition + new Vector3(0, -0.8f, 0), Quaternion.identity) as GameObject;
            bonusItem.GetComponent<BonusManager>().bonusType = type;
            bonusItem.GetComponent<BonusManager>().playAnimation();
			bonusItem.transform.parent = transform;
            _bonusItemList.Add(new BonusInfo(_stairsCount, bonusItem));
			// The letter is marked as spawned at once, so it is not offered again this run even if
			// the player misses it. Collection is recorded separately in getCoin.
			_isCreateBonusItemList[type] = true;

			_isActiveBonusItem = _getIsActiveBonusStage();

            // After a spawn the chance drops back to 1 in 1000.
            Singleton<GameData>.Instance.bonusInfo.itemPer = 1;
            Singleton<GameData>.Instance.bonusInfo.itemCount = 185;

            isSuccess = true;
        }
		
		// Runs on every call that passes the cooldown, including a successful one. With
		// _increaseBonusCount at 40, stairs 40, 80 and 120 each raise itemPer by one.
		if(_stairsCount % _increaseBonusCount == 0)
        {
            Singleton<GameData>.Instance.bonusInfo.itemPer++;
        }

        return isSuccess;
    }

    GameData.BONUS_TYPE _getRandomBonusType()
    {
        List<GameData.BONUS_TYPE> can_type = new List<GameData.BONUS_TYPE>();

        foreach(GameData.BONUS_TYPE type in Enum.GetValues(typeof(GameData.BONUS_TYPE)))
        {
            if(_isCreateBonusItemList[type] == false)
            {
                can_type.Add(type);
            }
        }

        // Random.Range(0, n) with ints returns 0 to n - 1, picking uniformly among the letters
        // still false. With an empty list the index would be out of range, so callers must check
        // _isActiveBonusItem first, as _createCoin does.
        return can_type[UnityEngine.Random.Range(0, can_type.Count)];
    }

    /// <summary>
    /// PVP티켓생성
    /// </summary>
    /// <param name="block">기준블럭</param>
    /// <returns></returns>
    bool _createPvpTicket(GameObject block)
    {
        // No tickets are placed in real-time mode or while GPGSManager reports no login.
        if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME || GPGSManager.getInstance().isLoginGPGS == false)
        {
            return false;
        }
        else
        {
            // No ticket before stair 20, while another ticket is on the stage, or while the user
            // already holds the maximum.
            if(_stairsCount < 20 || _pvpTicketInfo.ticket != null || Singleton<UserData>.Instance.pvpTicketCount >= GPGSManager.MAX_PVP_TICKET)
            {
                return false;
            }
            else 
            {
                int needPerValue = 983;
            
                // Spawns when the shared roll is above 983, which is 984 to 999, or 16 in 1000.
                // Those rolls are above every coin threshold in _createCoin, so a ticket never
                // takes the place of a coin.
                if(needPerValue < _randomRange)
                {
                    GameObject pvpTicketClone = Instantiate(prefabPvpTicket, block.transform.localPosition + new Vector3(0, -0.5f, -1), Quaternion.identity) as GameObject;
                    pvpTicketClone.GetComponent<tk2dSpriteAnimator>().Play("pvp_turn");
                    pvpTicketClone.transform.parent = transform;
                    _pvpTicketInfo.ticket = pvpTicketClone;
                    // Stores the stair tag that getCoin matches.
                    _pvpTicketInfo.stairsCount = _stairsCount;
                    return true;
                }
            }
        }

        return false;
    }


    /**
     * 코인 생성
     * @param GameObject block : 기준 블럭
     * @return void
     */
    void _createCoin(GameObject block)
    {
        // 실시간
        if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME)
        {
            // Real-time mode gets no coins, bonus items or tickets, and _randomRange is not
            // rolled.
            return;
        }

        int needPerValue = 150;
        // Integer Random.Range returns 0 to 999 here. The value is cached for _createBonusItem and
        // _createPvpTicket.
        _randomRange = UnityEngine.Random.Range(0, 1000);

        if (Singleton<GameData>.Instance.SelectMap == GameData.MAP_ID.MAP_BONUS)
        {
            // The first block never gets a pickup.
            if (_stairsCount <= 1)
            {
                return;
            }

            needPerValue = 90;
            int needPerValueCoin10 = 3;
            int needPerValueCoin5 = 7;

            // Past stair 100 only single coins remain, at a 50 percent chance.
            if(_stairsCount > 100) 
            {
                needPerValueCoin5 = 0;
                needPerValueCoin10 = 0;
            }

            if(_stairsCount > 100) 
            {
                needPerValue = 50;
            }

            // The bonus map works in percent, with per from 0 to 99. Up to stair 100: per 0 to 2
            // gives a 10-coin (3%), 3 to 6 a 5-coin (4%), 7 to 89 a single coin (83%), and 90 to
            // 99 nothing.
            int per = _randomRange / 10;

            if (per < needPerValue)
            {
                if (per < needPerValueCoin10)
                {
                    // 코인 10개
                    GameObject clone = Instantiate(prefabBigCoin2, block.transform.localPosition + new Vector3(0, -0.7f, -1), Quaternion.identity) as GameObject;
                    clone.transform.localScale = new Vector3(1.2f, 1.2f, 1);
                    clone.GetComponent<tk2dSpriteAnimator>().Play("coin_turn3");
                    clone.transform.parent = transform;
                    _coinList.Add(new CoinInfo(_stairsCount, 10, clone));
                }
                else if (per < needPerValueCoin5)
                {
                    // 코인 5개
                    GameObject clone = Instantiate(prefabBigCoin, block.transform.localPosition + new Vector3(0, -0.7f, -1), Quaternion.identity) as GameObject;
                    clone.transform.localScale = new Vector3(1.2f, 1.2f, 1);
                    clone.GetComponent<tk2dSpriteAnimator>().Play("coin_turn2");
                    clone.transform.parent = transform;
                    _coinList.Add(new CoinInfo(_stairsCount, 5, clone));
                }
                else
                {
                    // 코인 1개
                    GameObject clone = Instantiate(prefabCoin, block.transform.localPosition + new Vector3(0, -0.2f, -1), Quaternion.identity) as GameObject;
                    clone.GetComponent<tk2dSpriteAnimator>().Play("coin_turn");
                    clone.transform.parent = transform;
                    _coinList.Add(new CoinInfo(_stairsCount, 1, clone));
                }
            }
        }
        else
        {
			// The first 24 blocks of normal maps get no pickups.
			if(_stairsCount < 25)
			{
				return;
			}

			if(_stairsCount >= 200)
			{
				needPerValue = 100;
			}

            // The 5-coin threshold is 12 below stair 200, 10 from 200 to 499, and the initial 15
            // from 500 on. The single-coin threshold is 150 below stair 200 and 100 from 200 on.
            int needPerValueCoin5 = 15;

			if(_stairsCount < 200)
			{
                needPerValueCoin5 = 12;
            }
			else if(_stairsCount < 500)
			{
				needPerValueCoin5 = 10;
			}

            int per = _randomRange;
			// Priority on one block is a bonus item, then a ticket, then a 5-coin, then a single
			// coin. At stair 300 with no bonus spawn, a roll of 7 gives a 5-coin, 60 a single coin
			// and 120 nothing. _createBonusItem runs only while _isActiveBonusItem is true, so its
			// cooldown and chance counters advance only then.
			if(_isActiveBonusItem && _createBonusItem(block))
			{}
            else if(_createPvpTicket(block))
            {}
            else if (per < needPerValueCoin5)
            {
                // 코인 5개
                GameObject clone = Instantiate(prefabBigCoin, block.transform.localPosition + new Vector3(0, -0.7f, -1), Quaternion.identity) as GameObject;
                clone.transform.localScale = new Vector3(1.2f, 1.2f, 1);

                clone.GetComponent<tk2dSpriteAnimator>().Play("coin_turn2");

                clone.transform.parent = transform;
                _coinList.Add(new CoinInfo(_stairsCount, 5, clone));
            }
            else if (per < needPerValue)
            {
                // 코인 1개
                GameObject clone = Instantiate(prefabCoin, block.transform.localPosition + new Vector3(0, -0.2f, -1), Quaternion.identity) as GameObject;
                clone.GetComponent<tk2dSpriteAnimator>().Play("coin_turn");
                clone.transform.parent = transform;
                _coinList.Add(new CoinInfo(_stairsCount, 1, clone));
            }
        }
    }

    /**
     * 리셋 
     * @param void
     * @return void
     */
    public void Reset()
    {
		// Destroys this object and every child parented to its transform, including blocks,
		// pickups and effect objects. Unity also calls a MonoBehaviour method named Reset in the
		// editor when the component is first added or reset.
		Debug.Log("reset");
        Destroy(gameObject);
    }

    /**
     * 스테이지 설정
     * @param int stage : 스테이지 index
     * @param string blockName : 스테이지에 설정할 블럭 이름
     * @return void
     */
    public void SetStage(int stage, string blockName)
    {
        // Applies the given sprite to every block recorded for that stage, in order.
        for (int i = 0; i < listStage[stage].listBlockInfo.Count; i++)
        {
            listStage[stage].listBlockInfo[i].GetComponent<tk2dSprite>().SetSprite(blockName);
        }
    }
    void Start()
    {
    }

    /**
     * 블럭에서 얻을 수 있는 것들 처리
     * @param void
     * @return void
     */
    public void getCoin()
    {
        // 코인
        for (int i = 0; i < _coinList.Count; i++)
        {
            // Matches items tagged StaircaseCount + 1, which is the block at index StaircaseCount.
            // The loop stops at the first match because _createCoin places at most one coin on a
            // block.
            if (_coinList[i].stairsCount == Singleton<GameData>.Instance.StaircaseCount + 1)
            {
                _coinList[i].coin.GetComponent<CoinManager>().getAnimation();

                int getCoinCount = _coinList[i].count;

                // Multipliers of 1 or less leave the value unchanged. A 5-coin with multiplier 2
                // credits 10 to both the user total and the run's bonus tally.
                if(Singleton<UserData>.Instance.multipleCoin > 1) 
                {
                    getCoinCount *= Singleton<UserData>.Instance.multipleCoin;
                }
                
                Singleton<UserData>.Instance.coinCount += getCoinCount;

                Singleton<GameData>.Instance.bonusInfo.coinCount += getCoinCount;

                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().GameUICoinBg.GetComponent<UICoin>().updateUI();
                break;
            }
        }

        for (int i = 0; i < _bonusItemList.Count; i++)
        {
            // Bonus items use the same stair tag. The matching letter text and the bonus
            // background are shown before the item's get animation plays.
            if (_bonusItemList[i].stairsCount == Singleton<GameData>.Instance.StaircaseCount + 1)
            {
                GameData.BONUS_TYPE curType = _bonusItemList[i].bonusItem.GetComponent<BonusManager>().bonusType;

                switch (curType) 
                {
                    case GameData.BONUS_TYPE.B:
                    {   
                        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTextB.SetActive(true);
                        break;
                    }

                    case GameData.BONUS_TYPE.O:
                    {
                        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTextO.SetActive(true);
                        break;
                    }

                    case GameData.BONUS_TYPE.N:
                    {
                        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTextN.SetActive(true);
                        break;
                    }

                    case GameData.BONUS_TYPE.U:
                    {
                        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTextU.SetActive(true);
                        break;
                    }

                    case GameData.BONUS_TYPE.S:
                    {
                        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTextS.SetActive(true);
                        break;
                    }
                }

                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusBg.SetActive(true);
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusBg.GetComponent<BonusBgManager>().showBonusBg();

                _bonusItemList[i].bonusItem.GetComponent<BonusManager>().getAnimation();
                // Collection is saved to the user's bonus dictionary, which initStage copies at
                // the start of the next run. A letter that was spawned but missed stays false
                // there and can be offered again in a later run.
                Singleton<UserData>.Instance.bonusDictionary[curType] = true;
                // Doubling spreads out later itemPer increases: 40 becomes 80 after the first
                // letter and 160 after the second.
                _increaseBonusCount = _increaseBonusCount*2;

                break;
            }
        }

        // The ticket entry stays set until its get animation finishes.
        // completePvpTicketGetAnimation then destroys it and clears the reference.
        if(_pvpTicketInfo.ticket != null && _pvpTicketInfo.stairsCount == Singleton<GameData>.Instance.StaircaseCount + 1)
        {
            Singleton<UserData>.Instance.pvpTicketCount++;
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updatePvpTicketUI();
            _pvpTicketInfo.ticket.GetComponent<PvpTicketManager>().getAnimation();
            // Assigned with =, which replaces any handler already set on that animator.
            _pvpTicketInfo.ticket.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = completePvpTicketGetAnimation;
        }
    }

    void completePvpTicketGetAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        // Clearing ticket lets _createPvpTicket place a new one.
        if(_pvpTicketInfo.ticket != null)
        {
            Destroy(_pvpTicketInfo.ticket);
            _pvpTicketInfo.ticket = null;
        }
    }

    public void removeBlock()
    {
        // Destroys the objects of every block except the newest 50. With nextHeightCount at 130,
        // indexes 0 to 79 are destroyed. The list entries are kept, so indexes still match stair
        // numbers.
        for(int i = 0; i < nextHeightCount - 50; i++)
        {
			Destroy(listStage[StageNumber].listBlockInfo[i]);	

            if(listStageBlock[i].voltAni != null) 
            {
                Destroy(listStageBlock[i].voltAni);
            }

            if(listStageBlock[i].voltMark != null) 
            {
                Destroy(listStageBlock[i].voltMark);
            }

            if(listStageBlock[i].voltWarning != null) 
            {
                Destroy(listStageBlock[i].voltWarning);
            }
        }

        // Cleared so the next CreateStage lays out only the runs that NextBlock adds, not the ones
        // already built.
        stage1.listBlock.Clear();

        // Walks backwards so removing an entry does not skip the next one. Pickups tagged below
        // StaircaseCount - 10 are destroyed and dropped from the list.
        for(int i = (_coinList.Count - 1); i >= 0; i--)
        {
            CoinInfo info = _coinList[i];
            if(info.stairsCount < Singleton<GameData>.Instance.StaircaseCount - 10)
            {
                Destroy(info.coin);
                _coinList.Remove(info);
            }
        }

        for(int i = (_bonusItemList.Count - 1); i >= 0; i--)
        {
            BonusInfo info = _bonusItemList[i];
            if(info.stairsCount < Singleton<GameData>.Instance.StaircaseCount - 10)
            {
                Destroy(info.bonusItem);
                _bonusItemList.Remove(info);
            }
        }
    }

    /// <summary>
    /// 다음 블럭 생성
    /// </summary>
    public void NextBlock()
    {
        // Order matters: removeBlock clears stage1.listBlock before the new runs are added, so
        // CreateStage builds only those runs.
        removeBlock();

        // The loop body runs once.
        for (int i = 0; i < 1; ++i)
        {
            // Hard mode leaves out the pairs whose first value is 7 to 9 or whose second value is
            // 8 or 9. In both lists several pairs appear more than once as separate arguments.
            if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD)
            {
                ////블록 생성

                stage1.AddRandomBlcokType(4,
                    blockType1_1, blockType1_2, blockType1_2, blockType1_2, blockType1_3, blockType1_3, blockType1_3, blockType1_3, blockType1_3,
                    blockType1_4, blockType1_4, blockType1_4, blockType1_4, blockType1_4, blockType1_5, blockType1_5, blockType1_5, blockType1_5,
                    blockType1_5, blockType1_6, blockType1_6, blockType1_6, blockType1_7, blockType2_1, blockType2_1, blockType2_1, blockType2_2,
                    blockType2_2, blockType2_2, blockType2_3, blockType2_3, blockType2_3, blockType2_3, blockType2_3, blockType2_4, blockType2_4,
                    blockType2_4, blockType2_4, blockType2_4, blockType2_5, blockType2_5, blockType2_5, blockType2_5, blockType2_5, blockType2_6,
                    blockType2_6, blockType2_6, blockType2_7, blockType3_1, blockType3_1, blockType3_1, blockType3_2, blockType3_2, blockType3_2,
                    blockType3_3, blockType3_3, blockType3_3, blockType3_3, blockType3_3, blockType3_4, blockType3_4, blockType3_4, blockType3_4,
                    blockType3_4, blockType3_5, blockType3_5, blockType3_5, blockType3_5, blockType3_5, blockType3_6, blockType3_6, blockType3_6,
                    blockType3_7, blockType4_1, blockType4_1, blockType4_1, blockType4_2, blockType4_2, blockType4_2, blockType4_3, blockType4_3,
                    blockType4_3, blockType4_3, blockType4_3, blockType4_4, blockType4_4, blockType4_4, blockType4_4, blockType4_4, blockType4_5,
                    blockType4_5, blockType4_5, blockType4_5, blockType4_5, blockType4_6, blockType4_6, blockType4_6, blockType4_7, blockType5_1,
                    blockType5_1, blockType5_1, blockType5_2, blockType5_2, blockType5_2, blockType5_3, blockType5_3, blockType5_3, blockType5_3,
                    blockType5_3, blockType5_4, blockType5_4, blockType5_4, blockType5_4, blockType5_4, blockType5_5, blockType5_5, blockType5_5,
                    blockType5_5, blockType5_5, blockType5_6, blockType5_6, blockType5_6, blockType5_7, blockType6_1, blockType6_1, blockType6_1,
                    blockType6_2, blockType6_2, blockType6_2, blockType6_3, blockType6_3, blockType6_3, blockType6_4, blockType6_4, blockType6_4,
                    blockType6_5, blockType6_5, blockType6_5, blockType6_6, blockType6_7);
            }
            else
            {
                ////블록 생성

                stage1.AddRandomBlcokType(4,
                    blockType1_1, blockType1_2, blockType1_2, blockType1_2, blockType1_3, blockType1_3, blockType1_3, blockType1_3, blockType1_3,
                    blockType1_4, blockType1_4, blockType1_4, blockType1_4, blockType1_4, blockType1_5, blockType1_5, blockType1_5, blockType1_5,
                    blockType1_5, blockType1_6, blockType1_6, blockType1_6, blockType1_7, blockType1_8, blockType1_9, blockType2_1, blockType2_1,
                    blockType2_1, blockType2_2, blockType2_2, blockType2_2, blockType2_3, blockType2_3, blockType2_3, blockType2_3, blockType2_3,
                    blockType2_4, blockType2_4, blockType2_4, blockType2_4, blockType2_4, blockType2_5, blockType2_5, blockType2_5, blockType2_5,
                    blockType2_5, blockType2_6, blockType2_6, blockType2_6, blockType2_7, blockType2_8, blockType2_9, blockType3_1, blockType3_1,
                    blockType3_1, blockType3_2, blockType3_2, blockType3_2, blockType3_3, blockType3_3, blockType3_3, blockType3_3, blockType3_3,
                    blockType3_4, blockType3_4, blockType3_4, blockType3_4, blockType3_4, blockType3_5, blockType3_5, blockType3_5, blockType3_5,
                    blockType3_5, blockType3_6, blockType3_6, blockType3_6, blockType3_7, blockType3_8, blockType3_9, blockType4_1, blockType4_1,
                    blockType4_1, blockType4_2, blockType4_2, blockType4_2, blockType4_3, blockType4_3, blockType4_3, blockType4_3, blockType4_3,
                    blockType4_4, blockType4_4, blockType4_4, blockType4_4, blockType4_4, blockType4_5, blockType4_5, blockType4_5, blockType4_5,
                    blockType4_5, blockType4_6, blockType4_6, blockType4_6, blockType4_7, blockType4_8, blockType4_9, blockType5_1, blockType5_1,
                    blockType5_1, blockType5_2, blockType5_2, blockType5_2, blockType5_3, blockType5_3, blockType5_3, blockType5_3, blockType5_3,
                    blockType5_4, blockType5_4, blockType5_4, blockType5_4, blockType5_4, blockType5_5, blockType5_5, blockType5_5, blockType5_5,
                    blockType5_5, blockType5_6, blockType5_6, blockType5_6, blockType5_7, blockType5_8, blockType5_9, blockType6_1, blockType6_1,
                    blockType6_1, blockType6_2, blockType6_2, blockType6_2, blockType6_3, blockType6_3, blockType6_3, blockType6_4, blockType6_4,
                    blockType6_4, blockType6_5, blockType6_5, blockType6_5, blockType6_6, blockType6_7, blockType6_8, blockType6_9, blockType7_1,
                    blockType7_2, blockType7_3, blockType7_4, blockType7_5, blockType7_6, blockType7_7, blockType7_8, blockType7_9, blockType8_1,
                    blockType8_2, blockType8_3, blockType8_4, blockType8_5, blockType8_6, blockType8_7, blockType8_8, blockType8_9, blockType9_1,
                    blockType9_2, blockType9_3, blockType9_4, blockType9_5, blockType9_6, blockType9_7, blockType9_8, blockType9_9);
            }
        }

        // Lays out the runs just added, continuing from the cursor left by the previous call.
        CreateStage();
    }
}
