/*
 * Holds the game's static tables and its shared runtime state in one Singleton component. Awake
 * builds the lookup tables for characters and their skins, pets, maps, missions, item prices and
 * shop items. It then copies saved choices and settings from UserData, resets day-based flags by
 * comparing stored day numbers with getNowDay, and writes changes back through SaveData. Other
 * classes share game state by reading and writing the many pass-through properties. The unlock
 * methods answer whether a character, pet or map is available by combining the tables built here
 * with progress held in UserData, so the character, pet, map and mission dictionaries must be
 * filled by Awake before any lookup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameData : Singleton<GameData> 
{
	public readonly bool isDebugMode = false;

	//등장 캐릭터
	public enum CHAR_ID
	{
		/// <summary>
		/// Values are implicit and consecutive from 0, so inserting a member shifts the value of
		/// every later member, CHAR_NON and CHAR_MAX included; anything that keeps these as plain
		/// integers would then point at different characters. The trailing numbers count entries up
		/// to the end of each row.
		/// </summary>
		CHAR_SALESMAN = 0, CHAR_CHEERLEADER, CHAR_SHERIFF, CHAR_BOXER, CHAR_TENNIS,					//5
		CHAR_VAMPIRE, CHAR_TAEKWONDO, CHAR_BUNNY, CHAR_PLUMBER, CHAR_RAPPER,							//10
		CHAR_SALESWOMAN, CHAR_NUTCRACKER, CHAR_DELIVERY, CHAR_ELF, CHAR_ZEUS,							//15
		CHAR_BEAR, CHAR_RUNNER, CHAR_SPACE, CHAR_SKELETON, CHAR_EXPLORER,				 				//20
		CHAR_BALLERINA, CHAR_KUNGFU, CHAR_SPECIAL, CHAR_MAGICIAN, CHAR_PRINCESS,						//25
		CHAR_HUNTER, CHAR_CYBORG, CHAR_WITCH, CHAR_WOLFGIRL, CHAR_FOOTBALL,								//30
		CHAR_MUAYTHAI, CHAR_RHYTHMIC,CHAR_KNIGHT,CHAR_ALIEN, CHAR_TROUBADO, 							//35
		CHAR_TOMBOY, CHAR_CUPID, CHAR_SORCERER, CHAR_SPACECOP, CHAR_WIZARD, 							//40
		CHAR_SWORDMAN, CHAR_SANTA, CHAR_SURFER, CHAR_VOLLEYBALL, CHAR_SECRETAGENT,						//45
		/// <summary>
		/// This row holds three entries, so the totals noted at the end of the following rows are
		/// off by two. For example, CHAR_MAX is 76, not 74.
		/// </summary>
		CHAR_FRANKENSTEIN, CHAR_MUMMY, CHAR_ZOMBIE, 
		CHAR_BILLIONAIRE, CHAR_BGIRL, CHAR_GLADIATOR, CHAR_MADSCIENTIST, 								//50
		CHAR_HULA, CHAR_PIZZA, CHAR_FIREFIGHTER, CHAR_CAPOEIRA, CHAR_CHEF,								//55
		CHAR_PAINTER, CHAR_ROCKER, CHAR_NURSE, CHAR_BODYBUILDER, CHAR_YOGA,								//60
		CHAR_RACINGDRIVER, CHAR_VIKING, CHAR_SKATING, CHAR_MOUNTAINEER, CHAR_LUMBERJACK, 				//65
		CHAR_STEWARDESS, CHAR_WRESTLERS, CHAR_ANIMAL, CHAR_CONDUCTING, CHAR_SNOWMAN,					//70
		CHAR_MINER, CHAR_ESKIMO, CHAR_KENDO, CHAR_NON, CHAR_MAX											//75
	};

	/// <summary>
	/// Small value type pairing a count with an icon name; the constructor sets both fields and
	/// nothing else.
	/// </summary>
	public struct EvolutionInfo{
		public string iconName;
		public int count;

		public EvolutionInfo(int _count, string _iconName){
			this.count = _count;
			this.iconName = _iconName;
		}
	};

	//맵 종류
	public enum MAP_ID
	{
		/// <summary>
		/// MAP_BONUS gets no MapAniInfo in Awake, so only the seven maps before it can be looked up
		/// in g_mapMapInfo; MAP_MAX equals 8 and marks the end of the list rather than a map.
		/// </summary>
		MAP_CITY = 0, MAP_JUNGLE, MAP_SPACECITY, MAP_TOWER, MAP_TREE,
		MAP_CANDY, MAP_CEMETERY, MAP_BONUS, MAP_MAX
	};

	//미스테리 박스 종류
	public enum MYSTERY_ITEM_TYPE
	{
		CHARACTER = 0, PET, SKIN, GOLD, GEM
	}

	//애니메이션이 추가될때마다 추가되는 변수
	//최대 80개를 예상
	public class CharacterSkinInfo{
		/// <summary>
		/// One look of a character: the resource names built from the skin name, plus how the skin
		/// is unlocked and what it costs. The character's own look is created by CharacterAniInfo
		/// with UNLOCK_TYPE.GEM and a price of 0; the extra skins added in Awake use GEM and a real
		/// price, such as 200 for the salesman's first extra skin.
		/// </summary>
		public CharacterAniName aniName;
		public UNLOCK_TYPE unlockType;
		public int unlockCount;

		/// <summary>
		/// isNewEffect is handed straight to CharacterAniName. Every skin added in Awake passes
		/// true, so those skins take effect names built from the skin name, while the base skin
		/// created by CharacterAniInfo passes nothing and uses the per-character names from
		/// FileNameMgr.
		/// </summary>
		public CharacterSkinInfo(CHAR_ID charID, string _skinName, UNLOCK_TYPE _unlockType, int _unlockCount, bool isNewEffect = false){
			this.aniName = new CharacterAniName(charID, _skinName, isNewEffect);
			this.unlockType = _unlockType;
			this.unlockCount = _unlockCount;
		}
	}

	/// <summary>
	/// Every resource name derives from one base name by fixed prefixes and suffixes. For the base
	/// name "boxer": aniIdle is "boxer_idle", charPopup is "character_boxer_idle_1", charPopupTitle
	/// is "character_boxer_title", sprDrop is "boxer_drop_hp", iconNameOff is "ui_icon_off_boxer"
	/// and bestName is "ui_best_boxer". Renaming a character or skin therefore means renaming all
	/// of these assets together.
	/// </summary>
	public class CharacterAniName{
		public string aniLock;
		public string aniIdle;
		public string aniDrop;
		public string aniLeft;
		public string aniRight;
		public string charName;
		public string charPopup; 
		public string charPopupTitle; 
		public string sprDrop;
		public string iconName;
		public string iconNameOff;
		public string bestName;
		public string turnEffectName;
		public string moveEffectName;
		public string speedEffectName;
		public string name;

		public CharacterAniName(CHAR_ID charID, string _name, bool isNewEffect = false){
			this.aniLock = _name + "_lock";
			this.aniIdle = _name + "_idle";
			this.aniDrop = _name + "_drop";
			this.aniLeft = _name + "_left";
			this.aniRight = _name + "_right";
			this.charName = _name;
			this.charPopup = "character_" + _name + "_idle_1";
			this.charPopupTitle = "character_" + _name + "_title";
			this.sprDrop = _name+"_drop_hp";
			this.iconName = "ui_icon_" + _name;
			this.iconNameOff = "ui_icon_off_" + _name;
			this.bestName = "ui_best_" + _name;

			// With isNewEffect a skin named "shark" gets "effect_shark_turn", "effect_shark_move"
			// and "effect_shark_speed". Without it, the three effect names come from FileNameMgr
			// keyed by charID alone, so any look of the same character that takes this branch
			// shares those names.
			if(isNewEffect){
				this.turnEffectName = "effect_" + _name + "_turn";
				this.moveEffectName = "effect_" + _name + "_move";
				this.speedEffectName = "effect_" + _name + "_speed";
			}else{
				//효과 이름 새로운거 적용이 안되어 있으면 예전꺼로 초기화
				this.turnEffectName = FileNameMgr.getInstance().getCharTurnEffect(charID);
				this.moveEffectName = FileNameMgr.getInstance().getCharMoveEffect(charID);
				this.speedEffectName = FileNameMgr.getInstance().getCharSppedEffect(charID);
			}

			// name and charName end up holding the same string, the base name passed in.
			this.name = _name;
		}
	};

	//캐릭터 타입
	public enum CHAR_SPECIAL_TYPE
	{
		/// <summary>
		/// In Awake, BUTTON is given to CHAR_NON and to every GOLD-unlocked character except
		/// CHAR_CONDUCTING, which gets TRANSFORM; DOUBLE_PET goes only to CHAR_ANIMAL; all other
		/// characters keep NON.
		/// </summary>
		NON = 0, BUTTON, DOUBLE_PET, TRANSFORM
	};

	//캐릭터 타입
	public enum CHAR_CONDITION
	{
		/// <summary>
		/// These values key UserData.conditionDictionary in getIsUnlockCharacterCondition;
		/// CONDITION_BEST is not read there.
		/// </summary>
		CONDITION_KUNGFU = 0, CONDITION_SPECIAL, CONDITION_MAGICAN, CONDITION_TOWER,
		CONDITION_JUNGLE, CONDITION_SPACECITY, CONDITION_TREE, CONDITION_BEST, CONDITION_CANDY,
		CONDITION_CEMETERY
	};

	public class CharacterAniInfo
	{
		/// <summary>
		/// Static definition of one character. Which of BestCount, TotalCont and ConditionCount
		/// matters depends on unlockType: BEST compares BestCount with the best score, TOTAL
		/// compares TotalCont with the total score, and most other types compare ConditionCount
		/// with a mode score, a condition counter or a PVP win count. For PET, the levels stored in
		/// the private pet condition dictionary decide instead.
		/// </summary>
		public string name;
		public CHAR_ID charID;

		//팝업 스프라이트 효과 처리 병합
		public CharacterAniName aniName;

		public int BestCount;
		public int TotalCont;
		public int ConditionCount;
		/// <summary>
		/// An ordering number from 1 to 76 given in Awake; it does not follow the CHAR_ID order,
		/// since CHAR_SKATING gets 9 though it is declared near the end of the enum.
		/// </summary>
		public int sequence;
		public UNLOCK_TYPE unlockType;
		public int price;
		public CHAR_SPECIAL_TYPE specialType;
		/// <summary>
		/// Starts true; Awake sets it false for the seven mode-unlocked characters while the
		/// UNLOCK_MODE icon flag is off.
		/// </summary>
		public bool isActive;

		/// <summary>
		/// Index into skinList, where 0 is the base look added by the constructor. Awake overwrites
		/// it from the saved per-character choice in UserData.
		/// </summary>
		public int selectedSkinIndex;
		public List<CharacterSkinInfo> skinList = new List<CharacterSkinInfo>();

		/// <summary>
		/// Maps a pet to the level that pet must exceed; only read when unlockType is PET.
		/// </summary>
		private Dictionary<PET_ID, int> _petConditionList = new Dictionary<PET_ID, int>();

		public CharacterAniInfo(int _sequence, CHAR_ID _charID, string _name, int _best, int _total, int _conditionCount, UNLOCK_TYPE _unlockType, int _price = 0, CHAR_SPECIAL_TYPE _specialType = CHAR_SPECIAL_TYPE.NON)
		{
			this.sequence = _sequence;
			this.charID = _charID;
			this.aniName = new CharacterAniName(_charID, _name);

			// The character's own look is always skinList[0], with GEM and price 0, so skins
			// appended later start at index 1.
			skinList.Add(new CharacterSkinInfo(_charID, _name, UNLOCK_TYPE.GEM, 0));

			this.name = _name;
			this.BestCount = _best;
			this.TotalCont = _total;
			this.ConditionCount = _conditionCount;
			this.unlockType = _unlockType;
			this.price = _price;
			this.specialType = _specialType;
			this.selectedSkinIndex = 0;
			this.isActive = true;
		}

		/// <summary>
		/// Uses Dictionary.Add, so registering the same pet twice for one character throws
		/// ArgumentException.
		/// </summary>
		public void addPetCondition(PET_ID petID, int evolutionCount){
			_petConditionList.Add(petID, evolutionCount);
		}

		/// <summary>
		/// Returns the internal dictionary itself, not a copy, so a caller that changes it changes
		/// this character's unlock rule.
		/// </summary>
		public Dictionary<PET_ID, int> getPetCondition(){
			return _petConditionList;
		}
	};

	//펫 종류
	public enum PET_ID
	{
		/// <summary>
		/// PET_EMPTY, PET_NON and PET_MAX get no PetAniInfo in Awake, so indexing g_mapPetInfo with
		/// them throws KeyNotFoundException. PET_EMPTY is the initial value of the selected pet.
		/// </summary>
		PET_EMPTY = 0, PET_DOG, PET_CAT, PET_PIG, PET_PENGUIN, PET_FLOWER, PET_GORILLA,			//6
		PET_SNAIL, PET_PARROT, PET_TUNA, PET_RABBIT, PET_DINOSAUR, PET_ROBOT,					//12
		PET_CHAMELEON, PET_TREE, PET_KANGAROO, PET_SCARECROW, PET_FROG, PET_MOLE,				//18
		PET_SEAL, PET_CROCODILE, PET_FLYINGSQUIRREL, PET_BLOWFISH, PET_GENIE,					//23
		PET_RAIKY, PET_FOX, PET_RUDOLPH, PET_WOLF, PET_DONKEY, PET_GOLDENPIG, PET_POLARBEAR, 	//30
		PET_NON, PET_MAX																		//32
	};

	//펫 타입
	public enum PET_UNLOCK_TYPE{
		/// <summary>
		/// In Awake COIN is the default; PET_RAIKY uses DOWNLOAD, PET_GOLDENPIG uses GEM, and
		/// COMBINE goes to four pets, each built with an empty evolution list.
		/// </summary>
		COIN = 0, USD_1, DOWNLOAD, COMBINE, GEM
	}

	//해금 타입
	public enum UNLOCK_TYPE
	{
		/// <summary>
		/// Shared by characters, skins and maps. getIsUnlockCharacterCondition has a case for BEST,
		/// TOTAL, PET, DAY, WEEK, GAMEOVER, MAP, TIME, WAVE, THIEF, MEGAVOLT and PVP; USD_1, GOLD
		/// and GEM reach no case and give false, so characters with those types count as unlocked
		/// only once owned.
		/// </summary>
		BEST = 0, TOTAL, PET, DAY, WEEK, GAMEOVER, MAP, TIME, WAVE, USD_1, THIEF, MEGAVOLT, GOLD, PVP, GEM
	}

	//미션 타입
	public enum MISSION_TYPE
	{
		/// <summary>
		/// Each member keys one list in g_mapMissionInfo, and Awake creates a list for every
		/// member.
		/// </summary>
		BEST = 0, TOTAL, PVP_WIN, MODE, CHAR_TOTAL
	}

	//데일리 미션 타입
	public enum DAILY_MISSION_TYPE
	{
		BEST = 0, TOTAL
	}

	//미션 정보
	public class MissionInfo
	{
		/// <summary>
		/// Fixed after construction: the fields are private and exposed only through getters. How
		/// condition and count pair up differs by list: BEST entries pair a score with a count of
		/// 3, TOTAL and PVP_WIN entries repeat one number in both, and MODE entries name their mode
		/// in modeID.
		/// </summary>
		private int _level;
		private int _condition;
		private int _count;
		private int _rewardCount;
		private MODE_ID _modeID;

		public MissionInfo(int level, int condition, int count, int rewardCount, MODE_ID modeID = MODE_ID.NORMAL)
		{
			this._level = level;
			this._condition = condition;
			this._count = count;
			this._rewardCount = rewardCount;
			this._modeID = modeID;
		}

		public int level{
			get{ return this._level; }
		}

		public int condition{
			get{ return this._condition; }
		}

		public int count{
			get{ return this._count; }
		}

		public int rewardCount{
			get{ return this._rewardCount; }
		}

		public MODE_ID modeID{
			get{ return this._modeID; }
		}
	};

	//맵 해금 방법
	public class MapAniInfo
	{
		//맵 해금 타입
		public UNLOCK_TYPE unlockType;
		//얼마나 있으면 해금
		public int totalCount;
		//맵 금액
		public int price;

		/// <summary>
		/// Arguments follow the field order; MAP_CITY is built with 0 and 0, so it needs no total
		/// and costs nothing.
		/// </summary>
		public MapAniInfo(UNLOCK_TYPE _unlockType, int _totalCount, int _price)
		{
			this.unlockType = _unlockType;
			this.totalCount = _totalCount;
			this.price = _price;
		}
	};

	public class PetAniInfo
	{
		/// <summary>
		/// Every name below is prefixed with "Pet_". The idle, left and right names stay private
		/// because their public getters add the pet's current level from UserData.
		/// </summary>
		public PET_ID petID;

		public string aniLock;
		private string _idle;
		private string _left;
		private string _right;

		public string petName;
		public string petPopup;
		public string sprDrop;
		public string iconName;
		public string iconNameOff;

		public PET_UNLOCK_TYPE unlockType;
		//해금등급(골드)
		public int price;
		//진화 변화되는 등급별
		public List<int> evolutionList;

		/// <summary>
		/// Reads the level on every access, so the returned name changes as soon as UserData
		/// reports a new level. Levels below 2 use the base name: a dog at level 1 gives
		/// "Pet_dog_idle", at level 3 "Pet_dog_idle3".
		/// </summary>
		public string aniIdle
		{ 
			get{
				int level = Singleton<UserData>.Instance.getPetLevel(petID);
				if(level >= 2){
					return this._idle + level;
				}
				return this._idle;
			}
		}
		/// <summary>
		/// Same level rule as aniIdle: a cat at level 2 gives "Pet_cat_left2".
		/// </summary>
		public string aniLeft
		{ 
			get{
				int level = Singleton<UserData>.Instance.getPetLevel(petID);
				if(level >= 2){
					return this._left + level;
				}
				return this._left;
			}
		}
		/// <summary>
		/// Same level rule as aniIdle: a pig at level 1 gives "Pet_pig_right".
		/// </summary>
		public string aniRight
		{ 
			get{
				int level = Singleton<UserData>.Instance.getPetLevel(petID);
				if(level >= 2){
					return this._right + level;
				}
				return this._right;
			}
		}

		/// <summary>
		/// The list passed in is kept by reference, not copied; Awake passes a fresh list for each
		/// pet, so no two pets share one.
		/// </summary>
		public PetAniInfo(PET_ID _petID, string _name, int _price, List<int> _evolutionList, PET_UNLOCK_TYPE _unlockType = PET_UNLOCK_TYPE.COIN)
		{
			this.petID = _petID;
			this.aniLock = "Pet_" + _name + "_lock";
			this._idle = "Pet_" + _name + "_idle";
			this._left = "Pet_"+_name+"_left";
			this._right = "Pet_"+_name+"_right";
			this.petName = "Pet_" + _name+"_name";
			this.petPopup = "Pet_"+_name+"_popup";
			this.sprDrop = "Pet_" + _name + "_drop";
			this.price = _price;
			this.evolutionList = _evolutionList;
			this.iconName = "ui_icon_pet_" + _name;
			this.iconNameOff = "ui_icon_pet_off_" + _name;
			this.unlockType = _unlockType;
		}
	};

	//단말 언어에 따른 번역 메시지
	public enum TRANSLATE_MESSAGE_TYPE
	{
		NETWORK_ERROR = 0, EXIT_USER, DISCONNECT, INPUT_ERROR, PURCHASE_COMPLETE, PURCHASE_FAILED
	};

	//단말 언어에 따른 번역 메시지
	public enum MESSAGE_TYPE
	{
		NETWORK_ERROR = 0, COUPON_USED, COUPON_NOT_USE, COUPON_COMPLETE, INAPP_ERROR, INAPP_COMPLETE, 
		INVITE_ERROR, INVITE_ERROR_CODE_LENGTH, INVITE_ERROR_CODE, INVITE_ERROR_MY_CODE, INVITE_ERROR_USE_CODE, INVITE_SUCCESS
	};
	
	//UI 화면
	public enum UI_SCENE
	{
		UI_START = 0, UI_GAMEING, UI_OVER,  UI_SHOP, UI_PET_SHOP, UI_MAP_SHOP, UI_SELECT_MODE, UI_SETTING,
		UI_PAUSE, UI_EXIT, UI_CHAR_COLLECTION, UI_PET_COLLECTION, UI_OVER_REALTIME
	};

	public enum BONUS_TYPE{
		B = 0, O, N, U, S
	}

	public struct BonusInfo{
		public int itemPer;
		public int itemCount;
		public int coinCount;

		public BonusInfo(int _itemPer, int _itemCount, int _coinCount){
			this.itemPer = _itemPer;
			this.itemCount = _itemCount;
			this.coinCount = _coinCount;
		}
	};

	/// <summary>
	/// Built with itemPer 1, itemCount 185 and coinCount 0. As a struct held in a public field,
	/// writing bonusInfo.itemCount on the instance changes this value, but copying it into a local
	/// first changes only the copy.
	/// </summary>
	public BonusInfo bonusInfo = new BonusInfo(1, 185, 0);

	//PopUp 타입
	public enum POPUP_TYPE
	{
		BUY_SUCCESS = 0, BUY_FAILED
	};

	//강화 타입
	public enum UPGRADE_TYPE
	{
		HARD_MODE = 0
	};

	//게임 모드 id
	public enum MODE_ID{
		/// <summary>
		/// MissionInfo defaults to NORMAL when no mode is passed.
		/// </summary>
		NORMAL = 0, TIME_ATTACK, WAVE, THIEF, MEGAVOLT, HARD, REALTIME
	}

	//아이템 ID
	public enum ITEM_ID{
		/// <summary>
		/// Keys of _priceDic, filled in Awake; INIT_MISSION is priced the same as GEM_01.
		/// </summary>
		GEM_01 = 0, GEM_02, GEM_03, INIT_MISSION
	}

	//보너스 캐쉬 초기화 메시지 정보
	public enum EVENT_MESSAGE_TYPE{
		RESTART_GAME = 0
	}

	//ON/OFF ID
	public enum ONOFF_ID{
		/// <summary>
		/// ONOFF_ID and GAME_ITEM list the same four members in the same order, so their integer
		/// values match, from ADD_GAUGE = 0 to ELEVATOR_HIGH = 3.
		/// </summary>
		ADD_GAUGE = 0,
		PET_EXP,
		ELEVATOR,
		ELEVATOR_HIGH
	}

	//GAME 아이템 ID
	public enum GAME_ITEM{
		ADD_GAUGE = 0,
		PET_EXP,
		ELEVATOR,
		ELEVATOR_HIGH
	}

	//머니 타입
	public enum MONEY_TYPE{
		GOLD = 0, GEM
	}

	/// <summary>
	/// Pairs a price with the currency it is paid in; both are fixed at construction and exposed
	/// read-only.
	/// </summary>
	public class GameItemInfo{
		private MONEY_TYPE _moneyType;
		private int _price;

		public GameItemInfo(MONEY_TYPE moneyType, int price){
			this._moneyType = moneyType;
			this._price = price;
		}

		/**getter/setter**/
		public MONEY_TYPE moneyType{
			get{
				return this._moneyType;
			}
		}

		public int price{
			get{
				return this._price;
			}
		}
	};

	/// <summary>
	/// These coin values are plain public fields and can be changed at run time, unlike the
	/// readonly gem values below.
	/// </summary>
	public int ITEM_COIN_1 = 1000;
	public int ITEM_COIN_2 = 5000;
	public int ITEM_COIN_3 = 10000;
	public int ITEM_COIN_BONUS_1 = 0;
	public int ITEM_COIN_BONUS_2 = 20;
	public int ITEM_COIN_BONUS_3 = 40;

	public readonly int SHOP_GEM_1 = 240;
	public readonly int SHOP_GEM_BONUS_1 = 0;
	public readonly int SHOP_GEM_2 = 720;
	public readonly int SHOP_GEM_BONUS_2 = 20;
	public readonly int SHOP_GEM_3 = 1560;
	public readonly int SHOP_GEM_BONUS_3 = 30;

	/// <summary>
	/// Equals the number of entries in abillityList, whose step i holds 1.0 + 0.2 * i, from 1.0 at
	/// step 0 to 4.0 at step 15.
	/// </summary>
	public readonly int MAX_HARDMODE_UPGRADE = 16;
	public int ATTEND_MAX_REWARD = 3;

	/// <summary>
	/// ELEVATOR_PRICE is used unchanged as a gold price in Awake, while ELEVATOR_HIGH_PRICE is
	/// multiplied by 20 there, giving a price of 600 gems.
	/// </summary>
	public readonly int ELEVATOR_MAX_COUNT = 250;
	public readonly int ELEVATOR_MIN_CONDITION = 400;
	public readonly int ELEVATOR_PRICE = 200;

	public readonly int ELEVATOR_HIGH_MAX_COUNT = 400;
	public readonly int ELEVATOR_HIGH_MIN_CONDITION = 500;
	public readonly int ELEVATOR_HIGH_PRICE = 30;

	public enum FEATURED_TYPE{
		GOLD_PIG = 0, CHAR_ANIMAL
	}

	//노티피케이션 타입
	public enum ICON_ID{
		/// <summary>
		/// Keys of UserData.iconDictionary. Awake reads UNLOCK_MODE_HARD, UNLOCK_MODE and
		/// IS_UPDATE_DAILY_MISSION and turns on UNLOCK_MODE_HARD, UNLOCK_MODE_WAVE,
		/// UNLOCK_MODE_THIEF and UNLOCK_MODE_VOLT.
		/// </summary>
		ICON_PET_SHOP = 0, PET_POPUP, REVIEW_POPUP, ICON_MAP_SHOP, ICON_MODE, INIT_COUNT, ICON_CHAR_COLLECTION, ICON_PET_COLLECTION, 
		GIFT_PIZZA, UNLOCK_FIRST, UNLOCK_MODE, UNLOCK_MAP, UNLOCK_MODE_WAVE, UNLOCK_MODE_THIEF, UNLOCK_MODE_VOLT, GIFT_RUDOLPH, COIN_BONUS,
		PVP_NEW, GIFT_GEM, UNLOCK_MODE_HARD, REWARD_CHARACTER, IS_UPDATE_DAILY_MISSION
	}

	//강화가능 비용
	public readonly int[] upgradePriceList = new int[]{500, 1000, 1500, 2000, 2500, 3000, 4000, 5000, 6000, 
		7000, 8000, 9500, 11000, 12500, 14000, 15500, 16000, 18000, 20000, 22000, 24000, 27000, 30000, 33000, 36000};

	public enum ANALYTICS_USE_GEM{
		coin_1500, coin_3700, coin_9900,
		skin_business2, skin_business3, skin_boxer2, skin_boxer3, skin_suffer2, skin_secret2, skin_franken2,
		skin_pizza2, skin_rapper2, skin_zeus2, skin_bear2, skin_ballerina2, skin_special2, skin_alien2, 
		skin_knight2, skin_knight3,
		shop_animal, feature_animal, shop_goldpig, feature_goldpig
	}

	//강화 해금
	public readonly float[] abillityList = new float[]{1.0f, 1.2f, 1.4f, 1.6f, 1.8f, 2.0f, 2.2f, 2.4f, 2.6f, 2.8f, 
		3.0f, 3.2f, 3.4f, 3.6f, 3.8f, 4.0f};

	/// <summary>
	/// Awake compares the saved best score with this: a best of 399 leaves UNLOCK_MODE_HARD as it
	/// is, a best of 400 turns it on.
	/// </summary>
	public readonly int MODE_HARD_UNLOCK_COUNT = 400; //400

	//최소 광고 체크 시간
	public float MIN_ADS_TIME = 45f;
	//최소 광고 횟수
	public int FIRST_ADS_COUNT = 4;
	public int DEFAULT_ADS_COUNT = 5;

	/// <summary>
	/// Per-session state shared through the properties further down. Awake resets several of these
	/// and copies vibration, sound, music and swap from UserData.
	/// </summary>
	private bool g_bVibration = false;
	private bool g_bMusic = false;
	private bool g_bSound = false;
	private bool g_bPause = false;
	private bool g_bSwap = false;
	private bool g_bFiled = false;
	private bool g_bMiss = false;
	private bool g_bGamePlay = false;
	/// <summary>
	/// Starts at 0 but Awake sets it to 0.5.
	/// </summary>
	private float g_fGuage = 0.0f;	// 게이지
	private int g_StaircaseCount = 0;
	private int g_TimeModeCount = 0;
	private int g_ThiefModeCount = 0;

	/// <summary>
	/// Thief mode state, only stored here and passed through by the thief properties; getThiefSpeed
	/// and getThiefDecreaseSpeed near the end of the class give level-based speed values.
	/// </summary>
	private bool g_isCatchThief = false;
	private float g_ThiefSpeed = 0.0f;
	private float g_ThiefDefaultSpeed = 0.0f;
	private float g_ThiefTime = 0.0f;
	private bool g_isTurnThief = false;

	//캐릭터
	private CHAR_ID g_SelectCharacter = CHAR_ID.CHAR_SALESMAN;

	//펫
	private PET_ID g_SelectPet = PET_ID.PET_EMPTY;

	//게임 모드
	private MODE_ID g_SelectMode;
	/// <summary>
	/// Kept alongside the current mode and map; nothing in this class reads or sets the previous
	/// values except their properties.
	/// </summary>
	private MODE_ID g_SelectPreviousMode;

	//맵
	private MAP_ID g_SelectMap;
	private MAP_ID g_SelectPreviousMap;

	/// <summary>
	/// Created and filled in Awake and also reachable as CharacterPath and PetPath.
	/// g_mapCharacterSkinIndex is not assigned in Awake, so it stays null until set through
	/// CharacterSkinIndex.
	/// </summary>
	public Dictionary<CHAR_ID, CharacterAniInfo> g_mapCharacterInfo; 
	public Dictionary<CHAR_ID, int> g_mapCharacterSkinIndex; 
	public Dictionary<PET_ID, PetAniInfo> g_mapPetInfo;

	//쿠폰 네트워크 연결 보여주진
	private bool _isConnectedNetwork = false;
	public bool isConnectedNetwork{
		get{ return _isConnectedNetwork; }
		set{ _isConnectedNetwork = value; }
	}

	//오퍼월 리스트
	private List<OFFERWALL_TYPE> _offerwallList = new List<OFFERWALL_TYPE>();

	public enum OFFERWALL_TYPE{
		TNK = 0, TAPJOY, VALUEPOTION
	}

	//코인 상점 열기 여부
	public bool isActiveCoinShop{ get; set; }
	//젬 상점 열기 여부
	public bool isActiveGemShop{ get; set; }
	//미션 팝업 열기 여부
	public bool isActiveMissionPopup{ get; set; }
	//언락 팝업 열기 여부
	public bool isActiveLockPopup{ get; set; }
	//코인 바 업데이트 여부
	public bool isUpdateCoinBg{ get; set; }
	//언락팝업 보여줄지 말지 결졍
	public bool isActiveUnlockPopup{ get; set; }
	//언락 팝업에 보여줄 아이템 ID
	private ITEM_ID _selectedItemID;
	//출석체크 팝업 보여줄지 체크
	public bool isShowAttendPopup{ get; set; }
	//출석체크 팝업 열기 여부
	public bool isActiveAttendPopup{ get; set; }
	//미스테리 팝업 보여줄지 체크
	public bool isShowMysteryPopup{ get; set; }
	//미스테리 팝업 열기 여부
	public bool isActiveMysteryPopup{ get; set; }

	//강화 업그레이드 비용
	private Dictionary<ITEM_ID, int> _priceDic;

	private float _addGauge;

	//백그라운드 음악
	public enum BGM_TYPE{
		STOP = 0, MAIN, HARD
	}
	//백그라운드 음악 선택
	public BGM_TYPE bgmType{ get; set; }

	//동영상 광고 횟수
	private int _showAdsCount = 0;

	/// <summary>
	/// Created with the object and filled in Awake; _useGameItemList starts empty and is only
	/// passed through useGameItemList.
	/// </summary>
	private Dictionary<GAME_ITEM, GameItemInfo> _gameItemInfoDic = new Dictionary<GAME_ITEM, GameItemInfo>();

	private List<GAME_ITEM> _useGameItemList = new List<GAME_ITEM>();

	private int _adsMaxCount;
	public int adsMaxCount{
		get{ return _adsMaxCount; }
		set{ _adsMaxCount = value; }
	}

	//로딩중인지 아닌지에 대한 여부
	private bool _isLoading = false;
	public bool isLoading{
		get{ return _isLoading; }
		set{ _isLoading = value; }
	}

	private UI_SCENE g_UIScene = UI_SCENE.UI_START;

	/// <summary>
	/// Assigned from outside through GameMgr, UIMgr and AdMop. GameManager and the shop methods
	/// call GetComponent on them, so they must be set before those are used.
	/// </summary>
	private GameObject g_GameMgr;
	private GameObject g_UIMgr;
	private GameObject g_AdMop;
	private int g_nBestScore = 0;
	private int g_nScore = 0;
	private int g_nGameCount = 0;
	private int g_nVideoCount = 0;
	private bool g_RemoveAd = false;

	/// <summary>
	/// Awake sets the count to 0, the maximum to 2 and the percent to 50.
	/// </summary>
	private int g_nUnityAdsCount = 0;
	private int g_nUnityAdsMax;
	private int g_nUnityAdsPercent;

	/// <summary>
	/// From here on most properties are plain get/set wrappers over the fields above, with no
	/// checks or side effects.
	/// </summary>
	public bool bRemoveAd
	{
		get{ return g_RemoveAd; }
		set{ g_RemoveAd = value; }
	}
	public int nGameCount
	{
		get{ return g_nGameCount; }
		set{ g_nGameCount = value; }
	}
	public int nVideoCount
	{
		get{ return g_nVideoCount; }
		set{ g_nVideoCount = value; }
	}
	public int Score
	{
		get{ return g_nScore; }
		set{ g_nScore = value; }
	}
	public int BestScore
	{
		get{ return g_nBestScore; }
		set{ g_nBestScore = value; }
	}
	/// <summary>
	/// The setter replaces the whole table; the unlock methods read through CharacterPath, so a
	/// replacement takes effect for them at once.
	/// </summary>
	public Dictionary<CHAR_ID, CharacterAniInfo> CharacterPath
	{
		get{ return g_mapCharacterInfo; }
		set{ g_mapCharacterInfo = value; }
	}
	public Dictionary<CHAR_ID, int> CharacterSkinIndex
	{
		get{ return g_mapCharacterSkinIndex; }
		set{ g_mapCharacterSkinIndex = value; }
	}
	public Dictionary<PET_ID, PetAniInfo> PetPath
	{
		get{ return g_mapPetInfo; }
		set{ g_mapPetInfo = value; }
	}
	//펫 업그레이드 하기 위핸 필요 펫 개수
	public List<int> getPetEvolutionCount(PET_ID petID){
		// Returns the stored list itself. For the COMBINE pets and PET_GOLDENPIG it is empty; the
		// dog's holds 2000 then 3000. A pet without an entry throws KeyNotFoundException.
		return g_mapPetInfo[petID].evolutionList;
	}

	//맵 정보
	public Dictionary<MAP_ID, MapAniInfo> g_mapMapInfo; 
	/// <summary>
	/// Filled in Awake for MAP_CITY through MAP_CEMETERY.
	/// </summary>
	public Dictionary<MAP_ID, MapAniInfo> MapPath
	{
		get{ return g_mapMapInfo; }
		set{ g_mapMapInfo = value; }
	}

	//미션 정보
	public Dictionary<MISSION_TYPE, List<MissionInfo>> g_mapMissionInfo; 
	/// <summary>
	/// Each list is ordered by level; the single CHAR_TOTAL entry has level 0, every other list
	/// starts at 1.
	/// </summary>
	public Dictionary<MISSION_TYPE, List<MissionInfo>> MissionPath
	{
		get{ return g_mapMissionInfo; }
		set{ g_mapMissionInfo = value; }
	}

	/// <summary>
	/// Awake loads the character, pet, map and mode from UserData through these setters, which do
	/// not write anything back.
	/// </summary>
	public CHAR_ID SelectCharacter
	{
		get{ return g_SelectCharacter; }
		set{ g_SelectCharacter = value; }
	}

	public PET_ID SelectPet
	{
		get{ return g_SelectPet; }
		set{ g_SelectPet = value; }
	}

	//게임 모드
	public MODE_ID SelectMode
	{
		get{ return g_SelectMode; }
		set{ g_SelectMode = value; }
	}

	public MODE_ID SelectPreviousMode
	{
		get{ return g_SelectPreviousMode; }
		set{ g_SelectPreviousMode = value; }
	}

	//맵 선택
	public MAP_ID SelectMap
	{
		get{ return g_SelectMap; }
		set{ g_SelectMap = value; }
	}

	public MAP_ID SelectPreviousMap
	{
		get{ return g_SelectPreviousMap; }
		set{ g_SelectPreviousMap = value; }
	}

	public bool Pause
	{
		get{ return g_bPause; }
		set{ g_bPause = value; }
	}
	public bool Vibration
	{
		get{ return g_bVibration; }
		set{ g_bVibration = value; }
	}
	public bool Music
	{
		get{ return g_bMusic; }
		set{ g_bMusic = value; }
	}
	public bool Sound
	{
		get{ return g_bSound; }
		set{ g_bSound = value; }
	}
	public bool Swap
	{
		get{ return g_bSwap; }
		set{ g_bSwap = value; }
	}
	public bool Failed
	{
		get{ return g_bFiled; }
		set{ g_bFiled = value; }
	}
	public bool isMiss
	{
		get{ return g_bMiss; }
		set{ g_bMiss = value; }
	}

	public float Guage
	{
		get{ return g_fGuage; }
		set{ g_fGuage = value; }
	}
	public bool GamePlay
	{
		get{ return g_bGamePlay; }
		set{ g_bGamePlay = value; }
	}
	public int StaircaseCount
	{
		get{ return g_StaircaseCount; }
		set{ g_StaircaseCount = value; }
	}
	public int timeModeCount
	{
		get{ return g_TimeModeCount; }
		set{ g_TimeModeCount = value; }
	}
	public int thiefModeCount
	{
		get{ return g_ThiefModeCount; }
		set{ g_ThiefModeCount = value; }
	}

	public float thiefSpeed
	{
		get{ return g_ThiefSpeed; }
		set{ g_ThiefSpeed = value; }
	}

	public float thiefDefaultSpeed
	{
		get{ return g_ThiefDefaultSpeed; }
		set{ g_ThiefDefaultSpeed = value; }
	}

	public bool isCatchThief
	{
		get{ return g_isCatchThief; }
		set{ g_isCatchThief = value; }
	}

	public float thiefTime
	{
		get{ return g_ThiefTime; }
		set{ g_ThiefTime = value; }
	}

	public bool isTurnThief
	{
		get{ return g_isTurnThief; }
		set{ g_isTurnThief = value; }
	}

	/// <summary>
	/// Megavolt mode state: timers, a warning count, the stair range and the next stair for the
	/// bolt. Only stored here and passed through by the volt properties below.
	/// </summary>
	private float g_VoltMaxTime = 0.0f;
	private float g_VoltNowTime = 0.0f;
	private int g_VoltWaningCount = 0;
	//다음 번개 나타날 스테이지
	private int g_VoltNextStairs = 0;

	private float g_VoltDefaultTime = 0.0f;
	private bool g_IsOnVoltWarning = false;
	private bool g_IsPlayVoltAnimation = false;

	private float g_VoltEffectTime = 0.0f;
	//볼트 최대, 최소 스테이지 결졍
	private int g_VoltRandomMinStairs = 0;
	private int g_VoltRandomMaxStairs = 0;

	private float g_VoltMainTime = 0.0f;

	public float voltMaxTime
	{
		get{ return g_VoltMaxTime; }
		set{ g_VoltMaxTime = value; }
	}

	public float voltNowTime
	{
		get{ return g_VoltNowTime; }
		set{ g_VoltNowTime = value; }
	}

	public int voltWarningCount
	{
		get{ return g_VoltWaningCount; }
		set{ g_VoltWaningCount = value; }
	}

	public float voltDefaultTime
	{
		get{ return g_VoltDefaultTime; }
		set{ g_VoltDefaultTime = value; }
	}

	public bool isOnVoltWarning
	{
		get{ return g_IsOnVoltWarning; }
		set{ g_IsOnVoltWarning = value; }
	}

	public int voltNextStairs
	{
		get{ return g_VoltNextStairs; }
		set{ g_VoltNextStairs = value; }
	}

	public float voltEffectTime
	{
		get{ return g_VoltEffectTime; }
		set{ g_VoltEffectTime = value; }
	}

	public int voltRandomMinStairs
	{
		get{ return g_VoltRandomMinStairs; }
		set{ g_VoltRandomMinStairs = value; }
	}

	public int voltRandomMaxStairs
	{
		get{ return g_VoltRandomMaxStairs; }
		set{ g_VoltRandomMaxStairs = value; }
	}

	public bool isPlayVoltAnimation
	{
		get{ return g_IsPlayVoltAnimation; }
		set{ g_IsPlayVoltAnimation = value; }
	}

	public float voltMainTime
	{
		get{ return g_VoltMainTime; }
		set{ g_VoltMainTime = value; }
	}

	/// <summary>
	/// Backed by g_bChangeUI, declared just after it; Awake sets it true.
	/// </summary>
	public bool ChangeUI
	{
		get{ return g_bChangeUI; }
		set{ g_bChangeUI = value; }
	}
	private bool g_bChangeUI = false;

	public GameObject GameMgr
	{
		get{ return g_GameMgr; }
		set
		{ 
			g_GameMgr = value; 
		}
	}

	/// <summary>
	/// Calls GetComponent on every access and holds no cached reference, so it fails when no
	/// GameObject has been assigned through GameMgr.
	/// </summary>
	public GameMgr GameManager
	{
		get{ return g_GameMgr.GetComponent<GameMgr>(); }
	}

	public GameObject UIMgr
	{
		get{ return g_UIMgr; }
		set{ g_UIMgr = value; }
	}

	public GameObject AdMop
	{
		get{ return g_AdMop; }
		set{ g_AdMop = value; }
	}

	public UI_SCENE UIScene
	{
		get{ return g_UIScene; }
		set
		{ 
			g_UIScene = value;
		}
	}

	/// <summary>
	/// Awake sets all three start times to Time.time, the seconds since the game started.
	/// </summary>
	private float _startTime; // 광고 체크용
	public float startTime
	{
		get{ return _startTime; }
		set{ _startTime = value; }
	}

	private float _startTimeUnityAds;
	public float startTimeUnityAds
	{
		get{ return _startTimeUnityAds; }
		set{ _startTimeUnityAds = value; }
	}

	private float _startTimeVideoAds;
	public float startTimeVideoAds
	{
		get{ return _startTimeVideoAds; }
		set{ _startTimeVideoAds = value; }
	}

	public int unityAdsCount
	{
		get{ return g_nUnityAdsCount; }
		set{ g_nUnityAdsCount = value; }
	}
	public int unityAdsMax
	{
		get{ return g_nUnityAdsMax; }
		set{ g_nUnityAdsMax = value; }
	}
	public int unityAdsPercent
	{
		get{ return g_nUnityAdsPercent; }
		set{ g_nUnityAdsPercent = value; }
	}

	/// <summary>
	/// The Unix epoch in UTC, used as the base in getNowDate.
	/// </summary>
	static public readonly DateTime Jan1st1970 = new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc);
	private bool _isActiveRewardPopup = false;
	public bool isActiveRewardPopup{
		get{ return _isActiveRewardPopup; }
		set{ _isActiveRewardPopup = value; }
	}

	private bool _isActiveReviewPopup = false;
	public bool isActiveReviewPopup{
		get{ return _isActiveReviewPopup; }
		set{ _isActiveReviewPopup = value; }
	}

	private float _timeModeStartTime = 0f;
	public float timeModeStartTime{
		get{ return _timeModeStartTime; }
		set{ _timeModeStartTime = value; }
	}

	private float _characterEffectDelay = 0.0f;
	public float characterEffectDelay{
		get{ return _characterEffectDelay; }
		set{ _characterEffectDelay = value; }
	}

	//타임 모드 끝나고 사라지는 오브젝트
	private GameObject _timeFinishObject;
	public GameObject timeFinishObject{
		get{ return _timeFinishObject; }
		set{ _timeFinishObject = value; }
	}

	private bool _isUpdatePlayerPosition = false;
	public bool isUpdatePlayerPosition{
		get{ return _isUpdatePlayerPosition; }
		set{ _isUpdatePlayerPosition = value; }
	}

	//팝업을 보여줄지
	private bool _isOpenGiftPopup = false;
	public bool isOpenGiftPopup{
		get{ return _isOpenGiftPopup; }
		set{ _isOpenGiftPopup = value; }
	}

	//탭조이를 로드 했는지 하지 않았는지
	private bool _isLoadTapjoy = false;
	public bool isLoadTapjoy{
		get{ return _isLoadTapjoy; }
		set{ _isLoadTapjoy = value; }
	}

	//밸류포션을 로드 했는지
	private bool _isLoadValuePotion = false;
	public bool isLoadValuePotion{
		get{ return _isLoadValuePotion; }
		set{ _isLoadValuePotion = value; }
	}

	//PVP 승리했는지 체크
	private bool _isWinPvp = false;
	public bool isWinPvp{
		get{ return _isWinPvp; }
		set{ _isWinPvp = value; }
	}

	//복원 팝업
	private bool _isActiveRestorePopup = false;
	public bool isActiveRestorePopup{
		get{ return _isActiveRestorePopup; }
		set{ _isActiveRestorePopup = value; }
	}

	//PVP 티겟 체크해 비디오 보여줄지
	private bool _isShowPvpTicketVideo = false;
	public bool isShowPvpTicketVideo{
		get{ return _isShowPvpTicketVideo; }
		set{ _isShowPvpTicketVideo = value; }
	}

	public ITEM_ID selectedItemID{
		get{ return _selectedItemID; }
		set{ _selectedItemID = value; }
	}

	//현재 선택된 스킨의 인덱스
	private int _selectedSkinIndex = 0;
	/// <summary>
	/// A single shared index, separate from CharacterAniInfo.selectedSkinIndex; Awake does not set
	/// it.
	/// </summary>
	public int selectedSkinIndex{
		get{ return _selectedSkinIndex; }
		set{ _selectedSkinIndex = value; }
	}

	public Dictionary<ITEM_ID, int> priceDic{
		get{ return _priceDic; }
		set{ _priceDic = value; }
	}

	public float addGauge{
		get{ return _addGauge; }
		set{ _addGauge = value; }
	}

	public List<GAME_ITEM> useGameItemList{
		get{ return _useGameItemList; }
		set{ _useGameItemList = value; }
	}

	public Dictionary<GAME_ITEM, GameItemInfo> gameItemInfoDic{
		get{ return _gameItemInfoDic; }
		set{ _gameItemInfoDic = value; }
	}

	//광고 횟수
	public int showAdsCount{
		get{ return _showAdsCount; }
		set{ _showAdsCount = value; }
	}

	public List<OFFERWALL_TYPE> offerwallList{
		get{ return _offerwallList; }
		set{ _offerwallList = value; }
	}

	//동영상 광고 타입
	public VIDEO_ADS_TYPE videoAdsType{
		get{ return _videoAdsType; }
		set{ _videoAdsType = value; }
	}

	/// <summary>
	/// Awake sets this to VISCUIT.
	/// </summary>
	private VIDEO_ADS_TYPE _videoAdsType;
	//동영상 광고 선택
	public enum VIDEO_ADS_TYPE{
		UNITY = 0, VISCUIT
	}

	//미션 활성화 여부
	private bool _isActiveMission = false;
	//콜렉션 미션 클릭시 미션 화면 활성화 여부
	public bool isActiveMission{
		get{ return _isActiveMission; }
		set{ _isActiveMission = value; }
	}

	/// <summary>
	/// Unity calls Awake when the component loads. The order of steps matters: the tables come
	/// first because the saved skin indices, the mode check and the daily mission setup all index
	/// g_mapCharacterInfo. Every UserData value is read directly, so whatever UserData holds at
	/// this moment decides the selections and the resets.
	/// </summary>
	void Awake()
	{
		Debug.Log("INIT GAME DATA");
		// Prices per ITEM_ID: 2200, 5500 and 11000 for the three GEM items and 2200 for
		// INIT_MISSION.
		this._priceDic = new Dictionary<ITEM_ID, int>();
		this._priceDic[ITEM_ID.GEM_01] = 2200;
		this._priceDic[ITEM_ID.GEM_02] = 5500;
		this._priceDic[ITEM_ID.GEM_03] = 11000;
		this._priceDic[ITEM_ID.INIT_MISSION] = 2200;

		//게임 아이템 추가
		this._gameItemInfoDic[GAME_ITEM.ADD_GAUGE] = new GameItemInfo(MONEY_TYPE.GEM, 30);
		this._gameItemInfoDic[GAME_ITEM.PET_EXP] = new GameItemInfo(MONEY_TYPE.GEM, 5);
		this._gameItemInfoDic[GAME_ITEM.ELEVATOR] = new GameItemInfo(MONEY_TYPE.GOLD, ELEVATOR_PRICE);
		this._gameItemInfoDic[GAME_ITEM.ELEVATOR_HIGH] = new GameItemInfo(MONEY_TYPE.GEM, ELEVATOR_HIGH_PRICE * 20);


		// 캐릭터
		// 스킨 추가 방법 -> skinList.add(skinList(캐릭터아이디, 스킨이름, 해금타입, 가격)); -> 아래는 예시
		g_mapCharacterInfo = new Dictionary<CHAR_ID, CharacterAniInfo>();
		// BestCount 0 with BEST unlock, so the salesman passes the condition check for any best
		// score of 0 or more. Its extra skins land at indices 1 and 2.
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_SALESMAN, new CharacterAniInfo(1, CHAR_ID.CHAR_SALESMAN, "salesman", 0, 0, 0, UNLOCK_TYPE.BEST));
		g_mapCharacterInfo[CHAR_ID.CHAR_SALESMAN].skinList.Add(new CharacterSkinInfo(CHAR_ID.CHAR_SALESMAN, "vacationbusinessman", UNLOCK_TYPE.GEM, 200, true));
		g_mapCharacterInfo[CHAR_ID.CHAR_SALESMAN].skinList.Add(new CharacterSkinInfo(CHAR_ID.CHAR_SALESMAN, "success", UNLOCK_TYPE.GEM, 600, true));

		g_mapCharacterInfo.Add(CHAR_ID.CHAR_CHEERLEADER, new CharacterAniInfo(2, CHAR_ID.CHAR_CHEERLEADER, "cheerleader", 100, 0, 0, UNLOCK_TYPE.BEST));	
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_SHERIFF, new CharacterAniInfo(3, CHAR_ID.CHAR_SHERIFF, "sheriff", 200, 0, 0, UNLOCK_TYPE.BEST));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_BOXER, new CharacterAniInfo(4, CHAR_ID.CHAR_BOXER, "boxer", 300, 0, 0, UNLOCK_TYPE.BEST));
		g_mapCharacterInfo[CHAR_ID.CHAR_BOXER].skinList.Add(new CharacterSkinInfo(CHAR_ID.CHAR_BOXER, "championboxer", UNLOCK_TYPE.GEM, 400, true));
		g_mapCharacterInfo[CHAR_ID.CHAR_BOXER].skinList.Add(new CharacterSkinInfo(CHAR_ID.CHAR_BOXER, "legend", UNLOCK_TYPE.GEM, 1000, true));

		g_mapCharacterInfo.Add(CHAR_ID.CHAR_TENNIS, new CharacterAniInfo(5, CHAR_ID.CHAR_TENNIS, "tennis", 400, 0, 0, UNLOCK_TYPE.BEST));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_VAMPIRE, new CharacterAniInfo(6, CHAR_ID.CHAR_VAMPIRE, "vampire", 500, 0, 0, UNLOCK_TYPE.BEST));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_TAEKWONDO, new CharacterAniInfo(7, CHAR_ID.CHAR_TAEKWONDO, "taekwondo", 600, 0, 0, UNLOCK_TYPE.BEST));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_BUNNY, new CharacterAniInfo(8, CHAR_ID.CHAR_BUNNY, "bunny", 700, 0, 0, UNLOCK_TYPE.BEST));
		// PVP with ConditionCount 100: unlocked by the condition check once the GPGS win count
		// reaches 100.
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_SKATING, new CharacterAniInfo(9, CHAR_ID.CHAR_SKATING, "skating", 0, 0, 100, UNLOCK_TYPE.PVP));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_VIKING, new CharacterAniInfo(10, CHAR_ID.CHAR_VIKING, "viking", 0, 0, 300, UNLOCK_TYPE.PVP));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_STEWARDESS, new CharacterAniInfo(11, CHAR_ID.CHAR_STEWARDESS, "stewardess", 0, 0, 500, UNLOCK_TYPE.PVP));
		// TIME with ConditionCount 3500 and price 1000: unlocked once the saved time score is
		// above 0 and at most 3500.
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_FOOTBALL, new CharacterAniInfo(12, CHAR_ID.CHAR_FOOTBALL, "americanfootball", 0, 0, 3500, UNLOCK_TYPE.TIME, 1000));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_MUAYTHAI, new CharacterAniInfo(13, CHAR_ID.CHAR_MUAYTHAI, "muaythai", 0, 0, 3000, UNLOCK_TYPE.TIME, 3000));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_RHYTHMIC, new CharacterAniInfo(14, CHAR_ID.CHAR_RHYTHMIC, "rhythmicgymnast", 0, 0, 2600, UNLOCK_TYPE.TIME, 5000));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_SURFER, new CharacterAniInfo(15, CHAR_ID.CHAR_SURFER, "surfer", 0, 0, 150, UNLOCK_TYPE.WAVE, 3000));
		g_mapCharacterInfo[CHAR_ID.CHAR_SURFER].skinList.Add(new CharacterSkinInfo(CHAR_ID.CHAR_SURFER, "shark", UNLOCK_TYPE.GEM, 600, true));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_VOLLEYBALL, new CharacterAniInfo(16, CHAR_ID.CHAR_VOLLEYBALL, "volleyball", 0, 0, 300, UNLOCK_TYPE.WAVE, 5000));
		// THIEF with ConditionCount 11: unlocked once the thief score reaches 11.
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_SECRETAGENT, new CharacterAniInfo(17, CHAR_ID.CHAR_SECRETAGENT, "secretagent", 0, 0, 11, UNLOCK_TYPE.THIEF, 5000));
		g_mapCharacterInfo[CHAR_ID.CHAR_SECRETAGENT].skinList.Add(new CharacterSkinInfo(CHAR_ID.CHAR_SECRETAGENT, "stakeout", UNLOCK_TYPE.GEM, 600, true));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_FRANKENSTEIN, new CharacterAniInfo(18, CHAR_ID.CHAR_FRANKENSTEIN, "frankenstein", 0, 0, 200, UNLOCK_TYPE.MEGAVOLT, 5000));
		g_mapCharacterInfo[CHAR_ID.CHAR_FRANKENSTEIN].skinList.Add(new CharacterSkinInfo(CHAR_ID.CHAR_FRANKENSTEIN, "gentleman", UNLOCK_TYPE.GEM, 600, true));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_PIZZA, new CharacterAniInfo(19, CHAR_ID.CHAR_PIZZA, "pizza", 0, 2500, 0, UNLOCK_TYPE.TOTAL, 1000));
		g_mapCharacterInfo[CHAR_ID.CHAR_PIZZA].skinList.Add(new CharacterSkinInfo(CHAR_ID.CHAR_PIZZA, "macho", UNLOCK_TYPE.GEM, 400, true));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_PLUMBER, new CharacterAniInfo(20, CHAR_ID.CHAR_PLUMBER, "plumber", 0, 5000, 0, UNLOCK_TYPE.TOTAL, 1000));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_RAPPER, new CharacterAniInfo(21, CHAR_ID.CHAR_RAPPER, "rapper", 0, 10000, 0, UNLOCK_TYPE.TOTAL, 1500));
		g_mapCharacterInfo[CHAR_ID.CHAR_RAPPER].skinList.Add(new CharacterSkinInfo(CHAR_ID.CHAR_RAPPER, "luxury", UNLOCK_TYPE.GEM, 400, true));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_SALESWOMAN, new CharacterAniInfo(22, CHAR_ID.CHAR_SALESWOMAN, "saleswoman", 0, 15000, 0, UNLOCK_TYPE.TOTAL, 1500));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_NUTCRACKER, new CharacterAniInfo(23, CHAR_ID.CHAR_NUTCRACKER, "nutcracker", 0, 20000, 0, UNLOCK_TYPE.TOTAL, 2000));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_DELIVERY, new CharacterAniInfo(24, CHAR_ID.CHAR_DELIVERY, "delivery", 0, 25000, 0, UNLOCK_TYPE.TOTAL, 2000));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_ELF, new CharacterAniInfo(25, CHAR_ID.CHAR_ELF, "elf", 0, 30000, 0, UNLOCK_TYPE.TOTAL, 2500));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_ZEUS, new CharacterAniInfo(26, CHAR_ID.CHAR_ZEUS, "zeus", 0, 40000, 0, UNLOCK_TYPE.TOTAL, 2500));
		g_mapCharacterInfo[CHAR_ID.CHAR_ZEUS].skinList.Add(new CharacterSkinInfo(CHAR_ID.CHAR_ZEUS, "battle", UNLOCK_TYPE.GEM, 600, true));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_BEAR, new CharacterAniInfo(27, CHAR_ID.CHAR_BEAR, "bear", 0, 50000, 0, UNLOCK_TYPE.TOTAL, 3000));
		g_mapCharacterInfo[CHAR_ID.CHAR_BEAR].skinList.Add(new CharacterSkinInfo(CHAR_ID.CHAR_BEAR, "tiger", UNLOCK_TYPE.GEM, 400, true));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_RUNNER, new CharacterAniInfo(28, CHAR_ID.CHAR_RUNNER, "runner", 0, 60000, 0, UNLOCK_TYPE.TOTAL, 3000));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_SPACE, new CharacterAniInfo(29, CHAR_ID.CHAR_SPACE, "space", 0, 70000, 0, UNLOCK_TYPE.TOTAL, 3500));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_SKELETON, new CharacterAniInfo(30, CHAR_ID.CHAR_SKELETON, "skeleton", 0, 80000, 0, UNLOCK_TYPE.TOTAL, 3500));
		// TotalCont is 150000, but with the PET type only the pet condition is checked: the
		// dinosaur must be above level 2.
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_EXPLORER, new CharacterAniInfo(31, CHAR_ID.CHAR_EXPLORER, "explorer", 0, 150000, 0, UNLOCK_TYPE.PET, 3500));
		g_mapCharacterInfo[CHAR_ID.CHAR_EXPLORER].addPetCondition(PET_ID.PET_DINOSAUR, 2);
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_BALLERINA, new CharacterAniInfo(32, CHAR_ID.CHAR_BALLERINA, "ballerina", 0, 200000, 0, UNLOCK_TYPE.PET, 3500));
		g_mapCharacterInfo[CHAR_ID.CHAR_BALLERINA].addPetCondition(PET_ID.PET_CAT, 2);
		g_mapCharacterInfo[CHAR_ID.CHAR_BALLERINA].addPetCondition(PET_ID.PET_RABBIT, 2);
		g_mapCharacterInfo[CHAR_ID.CHAR_BALLERINA].skinList.Add(new CharacterSkinInfo(CHAR_ID.CHAR_BALLERINA, "trainee", UNLOCK_TYPE.GEM, 600, true));
		// DAY with 7 for the kung fu character, WEEK with 3 for the magician and GAMEOVER with 200
		// for the special character, each compared with its own counter in conditionDictionary.
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_KUNGFU, new CharacterAniInfo(33, CHAR_ID.CHAR_KUNGFU, "kungfu", 0, 0, 7, UNLOCK_TYPE.DAY, 3500));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_SPECIAL, new CharacterAniInfo(34, CHAR_ID.CHAR_SPECIAL, "special", 0, 0, 200, UNLOCK_TYPE.GAMEOVER, 3500));
		g_mapCharacterInfo[CHAR_ID.CHAR_SPECIAL].skinList.Add(new CharacterSkinInfo(CHAR_ID.CHAR_SPECIAL, "sniper", UNLOCK_TYPE.GEM, 600, true));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_MAGICIAN, new CharacterAniInfo(35, CHAR_ID.CHAR_MAGICIAN, "magician", 0, 0, 3, UNLOCK_TYPE.WEEK, 3500));
		// MAP characters compare ConditionCount with the counter of their map: the three jungle
		// characters need 10000, 30000 and 50000; on the cemetery, the mummy needs 20000 and the
		// zombie 50000.
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_HUNTER, new CharacterAniInfo(36, CHAR_ID.CHAR_HUNTER, "hunter", 0, 0, 10000, UNLOCK_TYPE.MAP, 4000 ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_WOLFGIRL, new CharacterAniInfo(37, CHAR_ID.CHAR_WOLFGIRL, "wolfgirl", 0, 0, 30000, UNLOCK_TYPE.MAP, 4500 ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_SORCERER, new CharacterAniInfo(38, CHAR_ID.CHAR_SORCERER, "sorcerer", 0, 0, 50000, UNLOCK_TYPE.MAP, 5000 ));	
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_CYBORG, new CharacterAniInfo(39, CHAR_ID.CHAR_CYBORG, "cyborg", 0, 0, 10000 , UNLOCK_TYPE.MAP, 4000 ));	
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_ALIEN, new CharacterAniInfo(40, CHAR_ID.CHAR_ALIEN, "alien", 0, 0, 30000, UNLOCK_TYPE.MAP, 4500 ));	
		g_mapCharacterInfo[CHAR_ID.CHAR_ALIEN].skinList.Add(new CharacterSkinInfo(CHAR_ID.CHAR_ALIEN, "ufo", UNLOCK_TYPE.GEM, 600, true));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_SPACECOP, new CharacterAniInfo(41, CHAR_ID.CHAR_SPACECOP, "spacecop", 0, 0, 50000, UNLOCK_TYPE.MAP, 5000  ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_PRINCESS, new CharacterAniInfo(42, CHAR_ID.CHAR_PRINCESS, "princess", 0, 0, 10000, UNLOCK_TYPE.MAP, 4000  ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_KNIGHT, new CharacterAniInfo(43, CHAR_ID.CHAR_KNIGHT, "knight", 0, 0, 30000, UNLOCK_TYPE.MAP, 4500 ));
		g_mapCharacterInfo[CHAR_ID.CHAR_KNIGHT].skinList.Add(new CharacterSkinInfo(CHAR_ID.CHAR_KNIGHT, "hero", UNLOCK_TYPE.GEM, 1000, true));
		g_mapCharacterInfo[CHAR_ID.CHAR_KNIGHT].skinList.Add(new CharacterSkinInfo(CHAR_ID.CHAR_KNIGHT, "female", UNLOCK_TYPE.GEM, 500, true));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_WIZARD, new CharacterAniInfo(44, CHAR_ID.CHAR_WIZARD, "wizard", 0, 0, 50000 , UNLOCK_TYPE.MAP, 5000 ));	
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_WITCH, new CharacterAniInfo(45, CHAR_ID.CHAR_WITCH, "witch", 0, 0, 10000 , UNLOCK_TYPE.MAP, 4000 ));	
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_TROUBADO, new CharacterAniInfo(46, CHAR_ID.CHAR_TROUBADO, "troubado", 0, 0, 30000 , UNLOCK_TYPE.MAP, 4500 ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_SWORDMAN, new CharacterAniInfo(47, CHAR_ID.CHAR_SWORDMAN, "swordman", 0, 0, 50000 , UNLOCK_TYPE.MAP, 5000 ));	
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_TOMBOY, new CharacterAniInfo(48, CHAR_ID.CHAR_TOMBOY, "tomboy", 0, 0, 10000 , UNLOCK_TYPE.MAP, 4000 ));	
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_CUPID, new CharacterAniInfo(49, CHAR_ID.CHAR_CUPID, "cupid", 0, 0, 30000 , UNLOCK_TYPE.MAP, 4500 ));	
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_SANTA, new CharacterAniInfo(50, CHAR_ID.CHAR_SANTA, "santa", 0, 0, 50000 , UNLOCK_TYPE.MAP, 5000 ));	
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_MUMMY, new CharacterAniInfo(51, CHAR_ID.CHAR_MUMMY, "mummy", 0, 0, 20000 , UNLOCK_TYPE.MAP, 4500 ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_ZOMBIE, new CharacterAniInfo(52, CHAR_ID.CHAR_ZOMBIE, "zombie", 0, 0, 50000 , UNLOCK_TYPE.MAP, 5000 ));
		// GOLD has no case in the condition check, so these characters and CHAR_NON count as
		// unlocked only once charDictionary marks them owned; their ConditionCount of 300000 is
		// not read there.
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_BILLIONAIRE, new CharacterAniInfo(53, CHAR_ID.CHAR_BILLIONAIRE, "billionaire", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_BGIRL, new CharacterAniInfo(54, CHAR_ID.CHAR_BGIRL, "bgirl", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_GLADIATOR, new CharacterAniInfo(55, CHAR_ID.CHAR_GLADIATOR, "gladiator", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_MADSCIENTIST, new CharacterAniInfo(56, CHAR_ID.CHAR_MADSCIENTIST, "madscientist", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_HULA, new CharacterAniInfo(57, CHAR_ID.CHAR_HULA, "hula", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_FIREFIGHTER, new CharacterAniInfo(58, CHAR_ID.CHAR_FIREFIGHTER, "firefighter", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_CAPOEIRA, new CharacterAniInfo(59, CHAR_ID.CHAR_CAPOEIRA, "capoeira", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_CHEF, new CharacterAniInfo(60, CHAR_ID.CHAR_CHEF, "chef", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_PAINTER, new CharacterAniInfo(61, CHAR_ID.CHAR_PAINTER, "painter", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_ROCKER, new CharacterAniInfo(62, CHAR_ID.CHAR_ROCKER, "rocker", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_NURSE, new CharacterAniInfo(63, CHAR_ID.CHAR_NURSE, "nurse", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_BODYBUILDER, new CharacterAniInfo(64, CHAR_ID.CHAR_BODYBUILDER, "bodybuilder", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_YOGA, new CharacterAniInfo(65, CHAR_ID.CHAR_YOGA, "yoga", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_RACINGDRIVER, new CharacterAniInfo(66, CHAR_ID.CHAR_RACINGDRIVER, "racingdriver", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_MOUNTAINEER, new CharacterAniInfo(67, CHAR_ID.CHAR_MOUNTAINEER, "mountaineer", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_LUMBERJACK, new CharacterAniInfo(68, CHAR_ID.CHAR_LUMBERJACK, "lumberjack", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_WRESTLERS, new CharacterAniInfo(69, CHAR_ID.CHAR_WRESTLERS, "wrestlers", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_CONDUCTING, new CharacterAniInfo(70, CHAR_ID.CHAR_CONDUCTING, "conducting", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.TRANSFORM ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_SNOWMAN, new CharacterAniInfo(71, CHAR_ID.CHAR_SNOWMAN, "snowman", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_MINER, new CharacterAniInfo(72, CHAR_ID.CHAR_MINER, "miner", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_ESKIMO, new CharacterAniInfo(73, CHAR_ID.CHAR_ESKIMO, "eskimo", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_KENDO, new CharacterAniInfo(74, CHAR_ID.CHAR_KENDO, "kendo", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		// The only character with the GEM unlock type, priced 1000.
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_ANIMAL, new CharacterAniInfo(75, CHAR_ID.CHAR_ANIMAL, "animal", 0, 0, 300000, UNLOCK_TYPE.GEM, 1000, CHAR_SPECIAL_TYPE.DOUBLE_PET ));
		// CHAR_NON is registered under the name "shadow"; CHAR_MAX is never registered, and
		// initDailyMission leaves both out of its picks.
		g_mapCharacterInfo.Add(CHAR_ID.CHAR_NON, new CharacterAniInfo(76, CHAR_ID.CHAR_NON, "shadow", 0, 0, 300000, UNLOCK_TYPE.GOLD, 5000, CHAR_SPECIAL_TYPE.BUTTON ));
		//펫
		g_mapPetInfo = new Dictionary<PET_ID, PetAniInfo>();
		// Each list gives the count needed per evolution step: the dog needs 2000 then 3000. The
		// chameleon and the tree have three steps, most pets two.
		g_mapPetInfo.Add(PET_ID.PET_DOG, new PetAniInfo(PET_ID.PET_DOG, "dog", 0, new List<int>(){2000, 3000}));
		g_mapPetInfo.Add(PET_ID.PET_CAT, new PetAniInfo(PET_ID.PET_CAT, "cat", 1000, new List<int>(){3000, 4000} ));
		g_mapPetInfo.Add(PET_ID.PET_PIG, new PetAniInfo(PET_ID.PET_PIG, "pig", 1000, new List<int>(){4500, 6000} ));
		g_mapPetInfo.Add(PET_ID.PET_PENGUIN, new PetAniInfo(PET_ID.PET_PENGUIN, "penguin", 1000, new List<int>(){4500, 6000} ));
		g_mapPetInfo.Add(PET_ID.PET_FLOWER, new PetAniInfo(PET_ID.PET_FLOWER, "flower", 1500, new List<int>(){6500, 8500} ));	
		g_mapPetInfo.Add(PET_ID.PET_GORILLA, new PetAniInfo(PET_ID.PET_GORILLA, "gorilla", 1500, new List<int>(){6500, 8500} ));	
		g_mapPetInfo.Add(PET_ID.PET_SNAIL, new PetAniInfo(PET_ID.PET_SNAIL, "snail", 1500, new List<int>(){6500, 8500} ));	
		g_mapPetInfo.Add(PET_ID.PET_PARROT, new PetAniInfo(PET_ID.PET_PARROT, "parrot", 2000, new List<int>(){9000, 12000} ));
		g_mapPetInfo.Add(PET_ID.PET_TUNA, new PetAniInfo(PET_ID.PET_TUNA, "tuna", 2000, new List<int>(){9000, 12000} ));
		g_mapPetInfo.Add(PET_ID.PET_RABBIT, new PetAniInfo(PET_ID.PET_RABBIT, "rabbit", 2000, new List<int>(){9000, 12000} ));
		g_mapPetInfo.Add(PET_ID.PET_DINOSAUR, new PetAniInfo(PET_ID.PET_DINOSAUR, "dinosaur", 2500, new List<int>(){12000, 15000} ));	
		g_mapPetInfo.Add(PET_ID.PET_ROBOT, new PetAniInfo(PET_ID.PET_ROBOT, "robot", 2500, new List<int>(){12000, 15000} ));
		g_mapPetInfo.Add(PET_ID.PET_CHAMELEON, new PetAniInfo(PET_ID.PET_CHAMELEON, "chameleon", 2500, new List<int>(){8000, 9000, 10000} ));			
		g_mapPetInfo.Add(PET_ID.PET_TREE, new PetAniInfo(PET_ID.PET_TREE, "tree", 2500, new List<int>(){8000, 9000, 10000} ));		
		g_mapPetInfo.Add(PET_ID.PET_KANGAROO, new PetAniInfo(PET_ID.PET_KANGAROO, "kangaroo", 2500, new List<int>(){16000, 20000} ));
		g_mapPetInfo.Add(PET_ID.PET_SCARECROW, new PetAniInfo(PET_ID.PET_SCARECROW, "scarecrow", 2500, new List<int>(){16000, 20000} ));
		g_mapPetInfo.Add(PET_ID.PET_FROG, new PetAniInfo(PET_ID.PET_FROG, "frog", 2500, new List<int>(){16000, 20000} ));
		g_mapPetInfo.Add(PET_ID.PET_MOLE, new PetAniInfo(PET_ID.PET_MOLE, "mole", 3000, new List<int>(){20000, 24000} ));
		g_mapPetInfo.Add(PET_ID.PET_SEAL, new PetAniInfo(PET_ID.PET_SEAL, "seal", 3000, new List<int>(){20000, 24000} ));
		g_mapPetInfo.Add(PET_ID.PET_CROCODILE, new PetAniInfo(PET_ID.PET_CROCODILE, "crocodile", 3000, new List<int>(){20000, 24000} ));	
		g_mapPetInfo.Add(PET_ID.PET_FLYINGSQUIRREL, new PetAniInfo(PET_ID.PET_FLYINGSQUIRREL, "flyingsquirrel", 3000, new List<int>(){20000, 24000} ));	
		g_mapPetInfo.Add(PET_ID.PET_BLOWFISH, new PetAniInfo(PET_ID.PET_BLOWFISH, "blowfish", 3000, new List<int>(){20000, 24000} ));
		g_mapPetInfo.Add(PET_ID.PET_GENIE, new PetAniInfo(PET_ID.PET_GENIE, "genie", 3000, new List<int>(){20000, 24000} ));
		// Only pet built with DOWNLOAD.
		g_mapPetInfo.Add(PET_ID.PET_RAIKY, new PetAniInfo(PET_ID.PET_RAIKY, "raiky", 3500, new List<int>(){24000, 29000}, PET_UNLOCK_TYPE.DOWNLOAD ));
		g_mapPetInfo.Add(PET_ID.PET_FOX, new PetAniInfo(PET_ID.PET_FOX, "fox", 3500, new List<int>(){24000, 29000} ));	
		// COMBINE pets and the GEM pet get empty evolution lists.
		g_mapPetInfo.Add(PET_ID.PET_RUDOLPH, new PetAniInfo(PET_ID.PET_RUDOLPH, "rudolph", 3500, new List<int>(), PET_UNLOCK_TYPE.COMBINE ));	
		g_mapPetInfo.Add(PET_ID.PET_WOLF, new PetAniInfo(PET_ID.PET_WOLF, "wolf", 3500, new List<int>(), PET_UNLOCK_TYPE.COMBINE ));
		g_mapPetInfo.Add(PET_ID.PET_DONKEY, new PetAniInfo(PET_ID.PET_DONKEY, "donkey", 3500, new List<int>(), PET_UNLOCK_TYPE.COMBINE  ));
		g_mapPetInfo.Add(PET_ID.PET_GOLDENPIG, new PetAniInfo(PET_ID.PET_GOLDENPIG, "goldenpig", 1000, new List<int>(), PET_UNLOCK_TYPE.GEM ));
		g_mapPetInfo.Add(PET_ID.PET_POLARBEAR, new PetAniInfo(PET_ID.PET_POLARBEAR, "polarbear", 3500, new List<int>(), PET_UNLOCK_TYPE.COMBINE ));
		//맵
		g_mapMapInfo = new Dictionary<MAP_ID, MapAniInfo>();
		// MAP_CITY needs a total of 0 and costs 0; the jungle needs 100000, the other five maps
		// 200000, each costing 5000. MAP_BONUS is left out.
		g_mapMapInfo.Add(MAP_ID.MAP_CITY, new MapAniInfo(UNLOCK_TYPE.TOTAL,0,0));
		g_mapMapInfo.Add(MAP_ID.MAP_JUNGLE, new MapAniInfo(UNLOCK_TYPE.TOTAL, 100000, 5000));
		g_mapMapInfo.Add(MAP_ID.MAP_SPACECITY, new MapAniInfo(UNLOCK_TYPE.TOTAL, 200000, 5000));
		g_mapMapInfo.Add(MAP_ID.MAP_TOWER, new MapAniInfo(UNLOCK_TYPE.TOTAL, 200000, 5000));
		g_mapMapInfo.Add(MAP_ID.MAP_TREE, new MapAniInfo(UNLOCK_TYPE.TOTAL, 200000, 5000));
		g_mapMapInfo.Add(MAP_ID.MAP_CANDY, new MapAniInfo(UNLOCK_TYPE.TOTAL, 200000, 5000));
		g_mapMapInfo.Add(MAP_ID.MAP_CEMETERY, new MapAniInfo(UNLOCK_TYPE.TOTAL, 200000, 5000));

		//미션
		g_mapMissionInfo = new Dictionary<MISSION_TYPE, List<MissionInfo>>();
		g_mapMissionInfo.Add(MISSION_TYPE.BEST, new List<MissionInfo>());
		// BEST missions: the condition rises from 100 to 1000, the count stays 3, and the reward
		// goes 50, 60, 70 in blocks of five levels.
		g_mapMissionInfo[MISSION_TYPE.BEST].Add(new MissionInfo(1, 100, 3, 50, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.BEST].Add(new MissionInfo(2, 150, 3, 50, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.BEST].Add(new MissionInfo(3, 200, 3, 50, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.BEST].Add(new MissionInfo(4, 250, 3, 50, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.BEST].Add(new MissionInfo(5, 300, 3, 50, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.BEST].Add(new MissionInfo(6, 350, 3, 60, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.BEST].Add(new MissionInfo(7, 400, 3, 60, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.BEST].Add(new MissionInfo(8, 450, 3, 60, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.BEST].Add(new MissionInfo(9, 500, 3, 60, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.BEST].Add(new MissionInfo(10, 550, 3, 60, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.BEST].Add(new MissionInfo(11, 600, 3, 70, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.BEST].Add(new MissionInfo(12, 700, 3, 70, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.BEST].Add(new MissionInfo(13, 800, 3, 70, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.BEST].Add(new MissionInfo(14, 900, 3, 70, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.BEST].Add(new MissionInfo(15, 1000, 3, 70, MODE_ID.NORMAL));	
		//0.3 추가
		g_mapMissionInfo.Add(MISSION_TYPE.TOTAL, new List<MissionInfo>());
		// TOTAL missions repeat one value as condition and count, rising from 500 to 93000 over 30
		// levels, with rewards from 50 to 100.
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(1, 500, 500, 50, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(2, 1000, 1000, 50, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(3, 1500, 1500, 50, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(4, 2500, 2500, 50, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(5, 3500, 3500, 50, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(6, 4500, 4500, 60, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(7, 6000, 6000, 60, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(8, 7500, 7500, 60, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(9, 9500, 9500, 60, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(10, 11000, 11000, 60, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(11, 13000, 13000, 60, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(12, 16000, 16000, 70, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(13, 18000, 18000, 70, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(14, 21000, 21000, 70, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(15, 24000, 24000, 70, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(16, 27000, 27000, 70, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(17, 31000, 31000, 80, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(18, 34000, 34000, 80, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(19, 38000, 38000, 80, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(20, 42000, 42000, 80, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(21, 46000, 46000, 80, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(22, 51000, 51000, 90, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(23, 55000, 55000, 90, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(24, 60000, 60000, 90, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(25, 65000, 65000, 90, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(26, 71000, 71000, 90, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(27, 76000, 76000, 100, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(28, 82000, 82000, 100, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(29, 87000, 87000, 100, MODE_ID.NORMAL));
		g_mapMissionInfo[MISSION_TYPE.TOTAL].Add(new MissionInfo(30, 93000, 93000, 100, MODE_ID.NORMAL));


		g_mapMissionInfo.Add(MISSION_TYPE.PVP_WIN, new List<MissionInfo>());
		// PVP_WIN missions follow the same pattern, with the gap between levels growing by 10 each
		// time: 10, 30, 60, 100 and so on up to 1200.
		g_mapMissionInfo[MISSION_TYPE.PVP_WIN].Add(new MissionInfo(1, 10, 10, 50, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.PVP_WIN].Add(new MissionInfo(2, 30, 30, 50, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.PVP_WIN].Add(new MissionInfo(3, 60, 60, 50, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.PVP_WIN].Add(new MissionInfo(4, 100, 100, 50, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.PVP_WIN].Add(new MissionInfo(5, 150, 150, 50, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.PVP_WIN].Add(new MissionInfo(6, 210, 210, 60, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.PVP_WIN].Add(new MissionInfo(7, 280, 280, 60, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.PVP_WIN].Add(new MissionInfo(8, 360, 360, 60, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.PVP_WIN].Add(new MissionInfo(9, 450, 450, 60, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.PVP_WIN].Add(new MissionInfo(10, 550, 550, 60, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.PVP_WIN].Add(new MissionInfo(11, 660, 660, 70, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.PVP_WIN].Add(new MissionInfo(12, 780, 780, 70, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.PVP_WIN].Add(new MissionInfo(13, 910, 910, 70, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.PVP_WIN].Add(new MissionInfo(14, 1050, 1050, 70, MODE_ID.NORMAL));	
		g_mapMissionInfo[MISSION_TYPE.PVP_WIN].Add(new MissionInfo(15, 1200, 1200, 70, MODE_ID.NORMAL));

		//모드 미션 체크
		g_mapMissionInfo.Add(MISSION_TYPE.MODE, new List<MissionInfo>());
		// MODE missions cycle time attack, wave and megavolt every three levels. Time attack
		// conditions fall from 3000 to 2200 while wave and megavolt conditions rise.
		g_mapMissionInfo[MISSION_TYPE.MODE].Add(new MissionInfo(1, 3000, 3, 40, MODE_ID.TIME_ATTACK));	
		g_mapMissionInfo[MISSION_TYPE.MODE].Add(new MissionInfo(2, 100, 3, 40, MODE_ID.WAVE));	
		g_mapMissionInfo[MISSION_TYPE.MODE].Add(new MissionInfo(3, 150, 3, 40, MODE_ID.MEGAVOLT));	
		g_mapMissionInfo[MISSION_TYPE.MODE].Add(new MissionInfo(4, 2800, 3, 50, MODE_ID.TIME_ATTACK));	
		g_mapMissionInfo[MISSION_TYPE.MODE].Add(new MissionInfo(5, 200, 3, 50, MODE_ID.WAVE));	
		g_mapMissionInfo[MISSION_TYPE.MODE].Add(new MissionInfo(6, 200, 3, 50, MODE_ID.MEGAVOLT));	
		g_mapMissionInfo[MISSION_TYPE.MODE].Add(new MissionInfo(7, 2600, 3, 60, MODE_ID.TIME_ATTACK));	
		g_mapMissionInfo[MISSION_TYPE.MODE].Add(new MissionInfo(8, 300, 3, 60, MODE_ID.WAVE));	
		g_mapMissionInfo[MISSION_TYPE.MODE].Add(new MissionInfo(9, 250, 3, 60, MODE_ID.MEGAVOLT));	
		g_mapMissionInfo[MISSION_TYPE.MODE].Add(new MissionInfo(10, 2400, 3, 70, MODE_ID.TIME_ATTACK));	
		g_mapMissionInfo[MISSION_TYPE.MODE].Add(new MissionInfo(11, 400, 3, 70, MODE_ID.WAVE));	
		g_mapMissionInfo[MISSION_TYPE.MODE].Add(new MissionInfo(12, 300, 3, 70, MODE_ID.MEGAVOLT));	
		g_mapMissionInfo[MISSION_TYPE.MODE].Add(new MissionInfo(13, 2200, 3, 80, MODE_ID.TIME_ATTACK));	
		g_mapMissionInfo[MISSION_TYPE.MODE].Add(new MissionInfo(14, 500, 3, 80, MODE_ID.WAVE));	
		g_mapMissionInfo[MISSION_TYPE.MODE].Add(new MissionInfo(15, 350, 3, 80, MODE_ID.MEGAVOLT));	

		//전체 캐릭터 해금 체크
		g_mapMissionInfo.Add(MISSION_TYPE.CHAR_TOTAL, new List<MissionInfo>());
		// The only CHAR_TOTAL entry, at level 0.
		g_mapMissionInfo[MISSION_TYPE.CHAR_TOTAL].Add(new MissionInfo(0, 3000, 3000, 30, MODE_ID.NORMAL));	

		//선택된 스킨 범위 넘어갈때
		foreach(KeyValuePair<CHAR_ID, int> entry in Singleton<UserData>.Instance.charSkinSelectDictionary){
			if(g_mapCharacterInfo.ContainsKey(entry.Key)){
				g_mapCharacterInfo[entry.Key].selectedSkinIndex = entry.Value;
			}
		}

		//캐릭터 펫 선택
		SelectCharacter = Singleton<UserData>.Instance.selectedCharID;
		SelectPet = Singleton<UserData>.Instance.selectedPetID;
		//마지막 플레이한 맵으로
		SelectMap = Singleton<UserData>.Instance.selectedMapID;
		//선택한 게임 모드 불러오기
		SelectMode = Singleton<UserData>.Instance.selectedModeID;

		// The UI starts on the start screen with a change pending, and the gauge starts at 0.5
		// rather than its field value of 0.
		this.g_UIScene = UI_SCENE.UI_START;
		this.g_bChangeUI = true;

		this.g_bFiled = false;
		g_fGuage = 0.5f;
		this.g_bGamePlay = false;
		// Settings come from UserData; pause and failed are reset to false each time Awake runs.
		this.g_bVibration = Singleton<UserData>.Instance.bVibration;
		g_bSound = Singleton<UserData>.Instance.bSound;
		g_bMusic = Singleton<UserData>.Instance.bMusic;
		this.g_bSwap = Singleton<UserData>.Instance.bSwap;
		this.g_bPause = false;

		this.g_nUnityAdsCount = 0;
		this.g_nUnityAdsMax = 2;
		this.g_nUnityAdsPercent = 50;

		this.g_nGameCount = 0;
		this.g_nVideoCount = 0;

		// All three ad timers start from the same moment, so their intervals count from load.
		_startTime = Time.time;
		_startTimeUnityAds = Time.time;
		_startTimeVideoAds = Time.time;

		_isActiveReviewPopup = false;

		_videoAdsType = VIDEO_ADS_TYPE.VISCUIT;

		Singleton<LanguageMgr>.Instance.AppLanguageType("en");
		Singleton<LanguageMgr>.Instance.LanguageText();

		//하드 모드 해금 체크
		if(!Singleton<UserData>.Instance.iconDictionary[ICON_ID.UNLOCK_MODE_HARD]){
			if(Singleton<UserData>.Instance.BestScore >= MODE_HARD_UNLOCK_COUNT){
				Singleton<UserData>.Instance.iconDictionary[ICON_ID.UNLOCK_MODE_HARD] = true;
			}
		}

		//모드 체크 후 캐릭터 표시 여부 체크
		if(!Singleton<UserData>.Instance.iconDictionary[ICON_ID.UNLOCK_MODE]){
			g_mapCharacterInfo[CHAR_ID.CHAR_FOOTBALL].isActive = false;
			g_mapCharacterInfo[CHAR_ID.CHAR_MUAYTHAI].isActive = false;
			g_mapCharacterInfo[CHAR_ID.CHAR_RHYTHMIC].isActive = false;
			g_mapCharacterInfo[CHAR_ID.CHAR_SURFER].isActive = false;
			g_mapCharacterInfo[CHAR_ID.CHAR_VOLLEYBALL].isActive = false;
			g_mapCharacterInfo[CHAR_ID.CHAR_SECRETAGENT].isActive = false;
			g_mapCharacterInfo[CHAR_ID.CHAR_FRANKENSTEIN].isActive = false;
		}else{
			//기존 유저는 체크
			//최초 체크하지 않을 noti 초기화 여기서
			Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.UNLOCK_MODE_WAVE] = true;
			Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.UNLOCK_MODE_THIEF] = true;
			Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.UNLOCK_MODE_VOLT] = true;
		}

		// Computed once and used by every date check below, so all of them compare against the
		// same day even if midnight passes during Awake.
		int nowDay = getNowDay();
		//데일리 미션 초기화
		if(Singleton<UserData>.Instance.dailyMissionDataList.Count == 0){
			initDailyMission(nowDay);
		}else{
			//2.3.4 최초 이전날 미션이 완료 됬을 경우
			if(!Singleton<UserData>.Instance.iconDictionary[ICON_ID.IS_UPDATE_DAILY_MISSION]){
				//보상을 받았으면
				if(Singleton<UserData>.Instance.isGetDailyMissionReward){
					initDailyMission(nowDay);
				}
				Singleton<UserData>.Instance.updateIconNew(ICON_ID.IS_UPDATE_DAILY_MISSION);
			}else{
				//데일리 미션 날짜가 현재 날짜와 다르면 새로운 미션
				if(Singleton<UserData>.Instance.missionDailyCompleteDate != nowDay){
					//보상을 받았으면
					if(Singleton<UserData>.Instance.isGetDailyMissionReward){
						initDailyMission(nowDay);
					}
				}
			}
		}
		//미션 활성화
		Singleton<GameData>.Instance.isActiveMission = true;
		//시간 변경에 따른 1회 체크
		if(Singleton<UserData>.Instance.dailyCompleteDate < nowDay && Singleton<UserData>.Instance.isDailyComplete){
			if(Singleton<UserData>.Instance.isDailyComplete && Singleton<UserData>.Instance.dailyMissionDate < nowDay){
				Singleton<UserData>.Instance.isDailyComplete = false;
				Singleton<UserData>.Instance.dailyCount = 0;
				Singleton<UserData>.Instance.dailyMissionDate = nowDay;
				// Values are stored as ToString text, so booleans become "True" or "False" and
				// ints their digits; updateSaveData is called once after the last setData.
				Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.IS_DAILY_COMPLETE, Singleton<UserData>.Instance.isDailyComplete.ToString());
				Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.DAILY_COUNT, Singleton<UserData>.Instance.dailyCount.ToString());
				Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.DAILY_MISSION_DATE, Singleton<UserData>.Instance.dailyMissionDate.ToString());
				Singleton<SaveData>.Instance.updateSaveData();

				//pvp 아이콘 보여줌
				Singleton<UserData>.Instance.updateIconNew(GameData.ICON_ID.PVP_NEW);
			}
		}

		//비디오 보상 시작
		if(Singleton<UserData>.Instance.videoRewardDate < nowDay && Singleton<UserData>.Instance.isGetRewardVideo){
			Singleton<UserData>.Instance.isGetRewardVideo = false;
			Singleton<UserData>.Instance.videoRewardDate = nowDay;
			Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.IS_GET_VIDEO_REWARD, Singleton<UserData>.Instance.isGetRewardVideo.ToString());
			Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.VIDEO_REWARD_DATE, Singleton<UserData>.Instance.videoRewardDate.ToString());
			Singleton<SaveData>.Instance.updateSaveData();
		}

		//0.8.2 눈꽃 축제 피쳐드 이벤트 팝업
		if(Singleton<UserData>.Instance.featuredDate < nowDay){
			Singleton<UserData>.Instance.featuredDate = nowDay;
			Singleton<UserData>.Instance.updateInitIsShowFeatured();
			Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.FEATURED_DATE, Singleton<UserData>.Instance.featuredDate.ToString());
			Singleton<SaveData>.Instance.updateSaveData();
		}
	}

	private void _setDebugData()
	{
	}

	/**
	 * 데일리 미션 초기화
	 **/
	public void initDailyMission(int nowDay){
		// Rebuilds the daily missions for nowDay, marks the reward as unclaimed and saves the
		// date, the reward flag and the mission list. With exactly one owned character it adds one
		// TOTAL mission on the salesman with condition 1000; with any other count, 0 included, it
		// adds two TOTAL missions on two different owned characters, each with condition 1500.
		int charAmount = Singleton<UserData>.Instance.getHaveCharacterAmount();
		Singleton<UserData>.Instance.isGetDailyMissionReward = false;
		// The list is cleared before the new missions are added, so missions from earlier days do
		// not pile up.
		Singleton<UserData>.Instance.dailyMissionDataList.Clear();

		//1개 까지는 샐러리맨만 가지고 있을 것
		if(charAmount == 1){
			int condition = 1000;
			GameData.CHAR_ID charID = CHAR_ID.CHAR_SALESMAN;
			int nowCount = 0;

			Singleton<UserData>.Instance.missionDailyCompleteDate = nowDay;
			Singleton<UserData>.Instance.addDailyMissionData(GameData.DAILY_MISSION_TYPE.TOTAL, charID, nowCount, 0, condition);
		}else{
			int rand = 0;
			int condition = 1500;//1500
			//모든 캐릭터중 새로운 캐릭터 생성
			List<CHAR_ID> charIDList = new List<CHAR_ID>();
			// Keeps only characters marked owned, leaving out CHAR_NON and CHAR_MAX.
			foreach(KeyValuePair<CHAR_ID, bool> entry in Singleton<UserData>.Instance.charDictionary){
				if(entry.Value && entry.Key != GameData.CHAR_ID.CHAR_NON && entry.Key != GameData.CHAR_ID.CHAR_MAX){
					charIDList.Add(entry.Key);
				}
			}
			//캐릭터 수집 조건
			rand = UnityEngine.Random.Range(0, charIDList.Count);
			CHAR_ID charID = charIDList[rand];
			int nowCount = 0;

			Singleton<UserData>.Instance.addDailyMissionData(GameData.DAILY_MISSION_TYPE.TOTAL, charID, nowCount, 0, condition);			
			// Removing the first pick before the second draw keeps the two missions on different
			// characters: with the salesman, boxer and elf owned and the boxer picked first, the
			// second draw is between the salesman and the elf.
			charIDList.Remove(charID);

			condition = 1500;
			rand = UnityEngine.Random.Range(0, charIDList.Count);
			CHAR_ID charID2 = charIDList[rand];
			nowCount = 0;
			//날짜 체크
			Singleton<UserData>.Instance.missionDailyCompleteDate = nowDay;
			Singleton<UserData>.Instance.addDailyMissionData(GameData.DAILY_MISSION_TYPE.TOTAL, charID2, nowCount, 0, condition);
		}

		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.MISSION_DAILY_COMPLETE_DATE, nowDay.ToString());
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.MISSION_DAILY_IS_GET_REWARD, Singleton<UserData>.Instance.isGetDailyMissionReward.ToString());
		// The whole mission list is turned into one string by SaveData.getDictionaryToString
		// before saving.
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.MISSION_DAILY_COUNT, Singleton<SaveData>.Instance.getDictionaryToString(Singleton<UserData>.Instance.dailyMissionDataList));
		Singleton<SaveData>.Instance.updateSaveData();
	}

	/// <summary>
	/// Same as showGemShop(null): nothing is called when the shop closes.
	/// </summary>
	public void showGemShop(){
		showGemShop(null);
	}

	public void showGemShop(System.Action onCloseGemShop){
		// Activates the gem shop object first and then refreshes it with the callback; UIMgr must
		// carry a UISpriteMgr whose GemShopUI holds a GemShopManager.
		UIMgr.GetComponent<UISpriteMgr>().GemShopUI.SetActive(true);
		UIMgr.GetComponent<UISpriteMgr>().GemShopUI.GetComponent<GemShopManager>().updateGemShop(onCloseGemShop);
	}

	public void showCoinShop(){
		// The flag is raised before the shop object is activated and refreshed.
		this.isActiveCoinShop = true;
		UIMgr.GetComponent<UISpriteMgr>().CoinShopUI.SetActive(true);
		UIMgr.GetComponent<UISpriteMgr>().CoinShopUI.GetComponent<CoinShopManager>().updateCoinShop();
	}

	public uint textToUInt(string text){
		// Sums the bytes of the UTF-16 encoding, two per character: "AB" gives 65 + 0 + 66 + 0 =
		// 131, and "BA" gives the same 131, since the order of characters does not change the sum.
		byte[] ba = System.Text.Encoding.Unicode.GetBytes(text);
		uint hash = 0;
		for (int i = 0; i < ba.Length; ++i){
			hash += ba[i];
		}
		return hash;
	}

	/**
	 * 오늘 날짜를 [년][연중 일자 3자리] 형태로 반환 [2016249] 2016년 249일
	 **/
	public int getNowDay(){
		// Uses the local date. DayOfYear is padded to three digits so the numbers compare in date
		// order across years: 31 December 2016 gives 2016366 and 1 January 2017 gives 2017001,
		// which is larger.
		DateTime today = DateTime.Today;
		string day = today.Year.ToString() + today.DayOfYear.ToString("000");
		return Convert.ToInt32(day);
	}

	public string getNowDate(){
		// Logs the milliseconds between DateTime.Now and the epoch, then a UTC DateTime rebuilt
		// from them; the factor 10000 converts milliseconds to ticks of 100 nanoseconds.
		long milliSecond = (long)(DateTime.Now - Jan1st1970).TotalMilliseconds;
		Debug.Log("NOW MILLISECONDS TIME = " + milliSecond);
		DateTime nowDate =  new DateTime(Jan1st1970.Ticks + milliSecond * 10000, DateTimeKind.Utc);
		Debug.Log("NOW DATE = " + nowDate.ToString());
		return string.Empty;
	}

	//캐릭터가 해금되었는지
	public bool getIsUnlockCharacter(CHAR_ID charID){
		// Owned characters are unlocked whatever their condition; the condition check runs for
		// them as well and its result is then overridden.
		bool result = false;
		result = getIsUnlockCharacterCondition(charID);
		//이미 구매한 캐릭터는 켜주기
		if(Singleton<UserData>.Instance.charDictionary[charID]){
			result = true;
		}
		return result;
	}

	/**
	 * 캐릭터가 해금되있으면 봤는지를 결정
	 **/
	public bool getIsUnlockCharacterCondition(CHAR_ID charID){
		// Reads the character's unlockType and compares progress from UserData, or the PVP win
		// count from GPGSManager, with the counts stored in CharacterPath. Any type without a
		// case, and any MAP character missing from the inner switch, returns false.
		int best = Singleton<UserData>.Instance.BestScore;
		int total = Singleton<UserData>.Instance.TotalScore;
		bool isUnlock = false;

		UNLOCK_TYPE unlockType = CharacterPath[charID].unlockType;
		switch(unlockType){
		//베스트 스코어
		case UNLOCK_TYPE.BEST:
			// The cheerleader has BestCount 100: a best of 100 unlocks, 99 does not.
			if(best >= CharacterPath[charID].BestCount){
				isUnlock = true;
			}
			break;
		//토탈 스코어
		case UNLOCK_TYPE.TOTAL:
			if(total >= CharacterPath[charID].TotalCont){
				isUnlock = true;
			}
			break;
		//펫 비교
		case UNLOCK_TYPE.PET:
			isUnlock = _isUnlockPetCondition(charID);
			break;
		//미션
		case UNLOCK_TYPE.DAY:
			//쿵후는 7일간 같은 날
			if(charID == CHAR_ID.CHAR_KUNGFU 
				&& Singleton<UserData>.Instance.conditionDictionary[CHAR_CONDITION.CONDITION_KUNGFU] >= Singleton<GameData>.Instance.CharacterPath[charID].ConditionCount){
				isUnlock = true;
			}
			break;
		//매직션
		case UNLOCK_TYPE.WEEK:
			if(charID == CHAR_ID.CHAR_MAGICIAN 
				&& Singleton<UserData>.Instance.conditionDictionary[CHAR_CONDITION.CONDITION_MAGICAN] >= Singleton<GameData>.Instance.CharacterPath[charID].ConditionCount){
				isUnlock = true;
			}
			break;
		case UNLOCK_TYPE.GAMEOVER:
			//스페셜
			if(charID == CHAR_ID.CHAR_SPECIAL 
				&& Singleton<UserData>.Instance.conditionDictionary[CHAR_CONDITION.CONDITION_SPECIAL] >= Singleton<GameData>.Instance.CharacterPath[charID].ConditionCount){
				isUnlock = true;
			}
			break;
		case UNLOCK_TYPE.MAP:
			// Each map's characters share one counter: jungle, space city, tower, forest, candy
			// and cemetery, each compared with the character's own ConditionCount.
			switch(charID){
			//정글
			case CHAR_ID.CHAR_HUNTER:
			case CHAR_ID.CHAR_WOLFGIRL:
			case CHAR_ID.CHAR_SORCERER:
				if(Singleton<UserData>.Instance.conditionDictionary[CHAR_CONDITION.CONDITION_JUNGLE] >= Singleton<GameData>.Instance.CharacterPath[charID].ConditionCount){
					isUnlock = true;
				}
				break;
			//스페이스 시티
			case CHAR_ID.CHAR_CYBORG:
			case CHAR_ID.CHAR_ALIEN:
			case CHAR_ID.CHAR_SPACECOP:
				if(Singleton<UserData>.Instance.conditionDictionary[CHAR_CONDITION.CONDITION_SPACECITY] >= Singleton<GameData>.Instance.CharacterPath[charID].ConditionCount){
					isUnlock = true;
				}
				break;
			//타워
			case CHAR_ID.CHAR_PRINCESS:
			case CHAR_ID.CHAR_KNIGHT:
			case CHAR_ID.CHAR_WIZARD:
				if(Singleton<UserData>.Instance.conditionDictionary[CHAR_CONDITION.CONDITION_TOWER] >= Singleton<GameData>.Instance.CharacterPath[charID].ConditionCount){
					isUnlock = true;
				}
				break;
			//숲
			case CHAR_ID.CHAR_WITCH:
			case CHAR_ID.CHAR_TROUBADO:
			case CHAR_ID.CHAR_SWORDMAN:
				if(Singleton<UserData>.Instance.conditionDictionary[CHAR_CONDITION.CONDITION_TREE] >= Singleton<GameData>.Instance.CharacterPath[charID].ConditionCount){
					isUnlock = true;
				}
				break;
			//슈가 마운틴
			case CHAR_ID.CHAR_TOMBOY:
			case CHAR_ID.CHAR_CUPID:
			case CHAR_ID.CHAR_SANTA:
				if(Singleton<UserData>.Instance.conditionDictionary[CHAR_CONDITION.CONDITION_CANDY] >= Singleton<GameData>.Instance.CharacterPath[charID].ConditionCount){
					isUnlock = true;
				}
				break;
			//묘지
			case CHAR_ID.CHAR_MUMMY:
			case CHAR_ID.CHAR_ZOMBIE:
				if(Singleton<UserData>.Instance.conditionDictionary[CHAR_CONDITION.CONDITION_CEMETERY] >= Singleton<GameData>.Instance.CharacterPath[charID].ConditionCount){
					isUnlock = true;
				}
				break;
			}
			break;
		case UNLOCK_TYPE.TIME:
			// A lower time score is better here, and a score of 0 never unlocks. For the muay thai
			// character (3000), a score of 2800 unlocks and 3100 does not.
			if(Singleton<UserData>.Instance.TimeScore != 0 && 
				Singleton<UserData>.Instance.TimeScore <= Singleton<GameData>.Instance.CharacterPath[charID].ConditionCount){
				isUnlock = true;
			}
			break;
		case UNLOCK_TYPE.WAVE:
			if(Singleton<UserData>.Instance.WaveScore >= Singleton<GameData>.Instance.CharacterPath[charID].ConditionCount)
			{
				isUnlock = true;
			}
			break;
		case UNLOCK_TYPE.THIEF:
			if(Singleton<UserData>.Instance.ThiefScore >= Singleton<GameData>.Instance.CharacterPath[charID].ConditionCount)
			{
				isUnlock = true;
			}
			break;
		case UNLOCK_TYPE.MEGAVOLT:
			if(Singleton<UserData>.Instance.VoltScore >= Singleton<GameData>.Instance.CharacterPath[charID].ConditionCount)
			{
				isUnlock = true;
			}
			break;
		case UNLOCK_TYPE.PVP:
			// Compares the GPGS player's win count; the stewardess needs 500 wins.
			if(GPGSManager.getInstance().playerInfo.winCount >= Singleton<GameData>.Instance.CharacterPath[charID].ConditionCount){
				isUnlock = true;
			}
			break;
		};
		return isUnlock;
	}

	//펫으로 체크해야하는 경우 펫의 조건을 체크
	private bool _isUnlockPetCondition(CHAR_ID charID){
		// Every listed pet must be at a level strictly above its stored value, and one pet at or
		// below it is enough to fail. The ballerina lists the cat and the rabbit at 2: cat level 3
		// with rabbit level 2 gives false. An empty condition list gives true.
		bool isUnlock = true;

		Dictionary<PET_ID, int> _petList = CharacterPath[charID].getPetCondition();
		foreach(KeyValuePair<PET_ID, int> entry in _petList){
			if(Singleton<UserData>.Instance.getPetLevel(entry.Key) <= entry.Value){
				isUnlock = false;
			}
		}

		//최종 해금 여부
		if(isUnlock){
			return true;
		}
		return false;
	}

	//펫의 해금 여부를 반환
	public bool getIsUnlockPet(PET_ID petID){
		// Ownership only; no condition is checked for pets.
		return Singleton<UserData>.Instance.getPetInfo(petID).isGet;
	}

	//맵의 해금 여부를 반환
	public bool getIsUnlockMap(MAP_ID mapID){
		// Reads ownership only; the totals in MapAniInfo are not checked here.
		return Singleton<UserData>.Instance.mapDictionary[mapID];
	}

	/**
	 * 도둑 모드 보상
	 **/
	public int getThiefModeReward(int level){
		// Levels 1 to 9 read RewardArr at level - 1, rising by 50 per level (level 3 gives 150);
		// level 10 and above returns 500, the same as the last entry.
		if(level >= 10){
			return 500;
		}
		int[] RewardArr = new int[]{50, 100, 150, 200, 250, 300, 350, 400, 450, 500};
		return RewardArr[level - 1];
	}

	/**
	 * 스피드
	 **/
	public float getThiefSpeed(int level){
		// Eighty entries for levels 1 to 80, read at level - 1: level 1 gives 0.21, level 80 gives
		// 0.031, and anything above 80 gives 0.03. From level 21 on, each level is 0.001 lower
		// than the one before.
		if(level > 80){
			return 0.03f;
		}
		float[] SpeedArr = new float[]{0.21f, 0.19f, 0.17f, 0.16f, 0.15f, 0.14f, 0.135f, 0.132f, 0.129f, 0.126f, 
			0.12f, 0.116f, 0.112f, 0.108f, 0.104f, 0.1f, 0.098f, 0.096f, 0.094f, 0.092f, 
			0.09f, 0.089f, 0.088f, 0.087f, 0.086f, 0.085f, 0.084f, 0.083f, 0.082f, 0.081f, 
			0.08f, 0.079f, 0.078f, 0.077f, 0.076f, 0.075f, 0.074f, 0.073f, 0.072f, 0.071f, 
			0.07f, 0.069f, 0.068f, 0.067f, 0.066f, 0.065f, 0.064f, 0.063f, 0.062f, 0.061f, 
			0.06f, 0.059f, 0.058f, 0.057f, 0.056f, 0.055f, 0.054f, 0.053f, 0.052f, 0.051f, 
			0.05f, 0.049f, 0.048f, 0.047f, 0.046f, 0.045f, 0.044f, 0.043f, 0.042f, 0.041f, 
			0.04f, 0.039f, 0.038f, 0.037f, 0.036f, 0.035f, 0.034f, 0.033f, 0.032f, 0.031f};
		return SpeedArr[level - 1];
	}

	public float getThiefDecreaseSpeed(int level){
		// Seventeen entries read at level - 1: levels 1 and 2 give 0.005, 3 and 4 give 0.004, 5
		// and 6 give 0.003, 7 to 16 give 0.002, and 17 and above give 0.001.
		if(level > 17){
			return 0.001f;
		}
		float[] decreaseSpeedArr = new float[]{0.005f, 0.005f, 0.004f, 0.004f, 0.003f, 0.003f, 0.002f, 0.002f, 0.002f, 0.002f,
			0.002f, 0.002f, 0.002f, 0.002f, 0.002f, 0.002f, 0.001f
		};
		return decreaseSpeedArr[level - 1];
	}

	//펫 아이템의 아이디에 맞는 아이콘 이름 변경
	public string getPetEvolutionIconName(PET_ID petID, int level, bool isOn){
		// Picks the base name from the pet, then appends the level and "on" or "off": PET_DOG at
		// level 2 with isOn true gives "ui_evo_dog2_on", with isOn false "ui_evo_dog2_off".
		string name = string.Empty;
		switch(petID){
		case PET_ID.PET_DOG: name = "ui_evo_dog"; break;
		case PET_ID.PET_CAT: name = "ui_evo_cat"; break;
		case PET_ID.PET_FLOWER: name = "ui_evo_flower"; break;
		case PET_ID.PET_GORILLA: name = "ui_evo_gorilla"; break;
		case PET_ID.PET_PENGUIN: name = "ui_evo_penguin"; break;
		case PET_ID.PET_PIG: name = "ui_evo_pig"; break;
		case PET_ID.PET_SNAIL: name = "ui_evo_snail"; break;
		case PET_ID.PET_PARROT: name = "ui_evo_parrot"; break;
		case PET_ID.PET_TUNA: name = "ui_evo_tuna"; break;
		case PET_ID.PET_RABBIT: name = "ui_evo_rabbit"; break;
		case PET_ID.PET_DINOSAUR: name = "ui_evo_dinosaur"; break;
		case PET_ID.PET_ROBOT: name = "ui_evo_robot"; break;
		case PET_ID.PET_CHAMELEON: name = "ui_evo_chameleon"; break;
		case PET_ID.PET_TREE: name = "ui_evo_tree"; break;
		case PET_ID.PET_KANGAROO: name = "ui_evo_kangaroo"; break;
		case PET_ID.PET_SCARECROW: name = "ui_evo_scarecrow"; break;
		case PET_ID.PET_FROG: name = "ui_evo_frog"; break;
		case PET_ID.PET_MOLE: name = "ui_evo_mole"; break;
		case PET_ID.PET_SEAL: name = "ui_evo_seal"; break;
		case PET_ID.PET_CROCODILE: name = "ui_evo_crocodile"; break;
		case PET_ID.PET_FLYINGSQUIRREL: name = "ui_evo_flyingsquirrel"; break;
		case PET_ID.PET_BLOWFISH: name = "ui_evo_blowfish"; break;
		case PET_ID.PET_GENIE: name = "ui_evo_genie"; break;
		case PET_ID.PET_RAIKY: name = "ui_evo_raiky"; break;
		case PET_ID.PET_FOX: name = "ui_evo_fox"; break;
		case PET_ID.PET_RUDOLPH: name = "ui_evo_rudolph"; break;
		case PET_ID.PET_WOLF: name = "ui_evo_wolf"; break;
		case PET_ID.PET_DONKEY: name = "ui_evo_donkey"; break;
		}
		string _onOff = "off";
		if(isOn){
			_onOff = "on";
		}
		name += level + "_" + _onOff;
		return name;
	}

}
