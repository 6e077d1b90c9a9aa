/*
 * Holds the player's progress in memory as a singleton and writes each change through SaveData.
 * Most update methods change one dictionary or counter, pass the serialized value to
 * SaveData.setData under a SAVE_DATA key, and then call updateSaveData, so setData has to come
 * first. Several collections store compound strings rather than objects: pets as "flag/count",
 * level missions as "level/count" and daily missions as JSON, and the get methods parse them again
 * on every call. Mission progress flows from updateMissionCount and updateDailyMissionCount into
 * checkIsCompleteMission, which switches the completion badges in the UI. The class also picks and
 * shows rewarded video ads, alternating Unity Ads with an Android plugin, and grants gems or PVP
 * tickets when a view finishes.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using System.Collections.Generic;
using LitJson;
using System.Linq;


public class UserData : Singleton<UserData> {
	
	/// <summary>
	/// Ownership per character; true means unlocked, and updateCharUnlock only ever sets true.
	/// </summary>
	private Dictionary<GameData.CHAR_ID, bool> _charDictionary = new Dictionary<GameData.CHAR_ID, bool>();
	/// <summary>
	/// Each value is "flag/count": flag 1 means owned, and count is the pet's accumulated count
	/// that getPetLevel spends on evolutions; unlocking writes "1/0".
	/// </summary>
	private Dictionary<GameData.PET_ID, string> _petDictionary = new Dictionary<GameData.PET_ID, string>();
	private Dictionary<GameData.ICON_ID, bool> _iconDictionary = new Dictionary<GameData.ICON_ID, bool>();
	private Dictionary<GameData.CHAR_CONDITION, int> _conditionDictionary = new Dictionary<GameData.CHAR_CONDITION, int>();
	private Dictionary<GameData.MAP_ID, bool> _mapDictionary = new Dictionary<GameData.MAP_ID, bool>();
	private Dictionary<GameData.BONUS_TYPE, bool> _bonusDictionary = new Dictionary<GameData.BONUS_TYPE, bool>();
	private Dictionary<GameData.ONOFF_ID, bool> _onOffDictionary = new Dictionary<GameData.ONOFF_ID, bool>();
	/// <summary>
	/// Per-type display counter, raised by updateIsShowFeatured and set to 0 for every
	/// FEATURED_TYPE by updateInitIsShowFeatured.
	/// </summary>
	private Dictionary<GameData.FEATURED_TYPE, int> _isShowFeaturedDictionary = new Dictionary<GameData.FEATURED_TYPE, int>();
	private Dictionary<GameData.FEATURED_TYPE, int> _featuredCountDictionary = new Dictionary<GameData.FEATURED_TYPE, int>();

	/// <summary>
	/// Selected skin index per character, written by updateSkinSelect.
	/// </summary>
	private Dictionary<GameData.CHAR_ID, int> _charSkinSelectDictionary = new Dictionary<GameData.CHAR_ID, int>();
	/// <summary>
	/// Unlocked skin indexes per character; updateSkinUnlock expects a list to exist already for
	/// the character.
	/// </summary>
	private Dictionary<GameData.CHAR_ID, List<int>> _charSkinIsUnlockDictionary = new Dictionary<GameData.CHAR_ID, List<int>>();

	/// <summary>
	/// Each value is "level/count", e.g. "2/35" means the mission is at level 2 with progress 35;
	/// getMissionData splits it at the first slash.
	/// </summary>
	private Dictionary<GameData.MISSION_TYPE, string> _missionLevelDictionary = new Dictionary<GameData.MISSION_TYPE, string>();
	/// <summary>
	/// One JSON object string per daily mission, with keys type, charid, condition, count and
	/// maxcount; the list index identifies the mission for setDailyMissionData.
	/// </summary>
	private List<string> _dailyMissionDataList = new List<string>();
	

	// upgrade
	private Dictionary<GameData.UPGRADE_TYPE, int> _upgradeDictionary = new Dictionary<GameData.UPGRADE_TYPE, int>();
	
	// mystery
	private List<GameData.MYSTERY_ITEM_TYPE> _mysteryItemList = new List<GameData.MYSTERY_ITEM_TYPE>();


	// 選択モード
	private GameData.MODE_ID _gameMode;
	public GameData.MODE_ID gameMode {
		get {
			return _gameMode;
		}
		set {
			_gameMode = value;
		}
	}

	// character list
	public Dictionary<GameData.CHAR_ID, bool> charDictionary {
		get {
			return _charDictionary;
		}
		// Like the other collection setters, this replaces the whole instance without saving, so a
		// caller that swaps a collection must persist it through SaveData itself.
		set {
			_charDictionary = value;
		}
	}
	
	// icon list
	public Dictionary<GameData.ICON_ID, bool> iconDictionary {
		get {
			return _iconDictionary;
		}
		set {
			_iconDictionary = value;
		}
	}
	
	// pet list
	public Dictionary<GameData.PET_ID, string> petDictionary {
		get {
			return _petDictionary;
		}
		set {
			_petDictionary = value;
		}
	}
	
	// condition
	public Dictionary<GameData.CHAR_CONDITION, int> conditionDictionary {
		get {
			return _conditionDictionary;
		}
		set {
			_conditionDictionary = value;
		}
	}
	
	// map list
	public Dictionary<GameData.MAP_ID, bool> mapDictionary {
		get {
			return _mapDictionary;
		}
		set {
			_mapDictionary = value;
		}
	}
	
	// bonus
	public Dictionary<GameData.BONUS_TYPE, bool> bonusDictionary {
		get {
			return _bonusDictionary;
		}
		set {
			_bonusDictionary = value;
		}
	}
	
	// on off
	public Dictionary<GameData.ONOFF_ID, bool> onOffDictionary {
		get {
			return _onOffDictionary;
		}
		set {
			_onOffDictionary = value;
		}
	}
	
	// isShowFeatured list
	public Dictionary<GameData.FEATURED_TYPE, int> isShowFeaturedDictionary {
		get {
			return _isShowFeaturedDictionary;
		}
		set {
			_isShowFeaturedDictionary = value;
		}
	}
	
	// featuredCount
	public Dictionary<GameData.FEATURED_TYPE, int> featuredCountDictionary {
		get {
			return _featuredCountDictionary;
		}
		set {
			_featuredCountDictionary = value;
		}
	}

	// 캐릭터 스킨
	public Dictionary<GameData.CHAR_ID, int> charSkinSelectDictionary {
		get {
			return _charSkinSelectDictionary;
		}
		set {
			_charSkinSelectDictionary = value;
		}
	}
	
	// 캐릭터 스킨 
	public Dictionary<GameData.CHAR_ID, List<int>> charSkinIsUnlockDictionary {
		get {
			return _charSkinIsUnlockDictionary;
		}
		set {
			_charSkinIsUnlockDictionary = value;
		}
	}
	
	// 미션 데이터 레벨
	public Dictionary<GameData.MISSION_TYPE, string> missionLevelDictionary {
		get {
			return _missionLevelDictionary;
		}
		set {
			_missionLevelDictionary = value;
		}
	}

	public List<string> dailyMissionDataList {
		get {
			return _dailyMissionDataList;
		}
		set {
			_dailyMissionDataList = value;
		}
	}

	// upgrade
	public Dictionary<GameData.UPGRADE_TYPE, int> upgradeDictionary {
		get {
			return _upgradeDictionary;
		}
		set {
			_upgradeDictionary = value;
		}
	}
	
	// pvp character
	private GameData.CHAR_ID _missionPvpCharacterID;
	/// <summary>
	/// initMission saves this as its integer value under MISSION_PVP_CHAR_ID.
	/// </summary>
	public GameData.CHAR_ID missionPvpCharacterID {
		get {
			return _missionPvpCharacterID;
		}
		set {
			_missionPvpCharacterID = value;
		}
	}
	
	// total character
	private GameData.CHAR_ID _missionTotalCharacterID;
	/// <summary>
	/// Only runs played with this character add to the CHAR_TOTAL mission in updateMissionCount.
	/// </summary>
	public GameData.CHAR_ID missionTotalCharacterID {
		get {
			return _missionTotalCharacterID;
		}
		set {
			_missionTotalCharacterID = value;
		}
	}
	
	// mystery
	public List<GameData.MYSTERY_ITEM_TYPE> mysteryItemList {
		get {
			return _mysteryItemList;
		}
		set {
			_mysteryItemList = value;
		}
	}


	/// <summary>
	/// Runs InitData_android.initData first, then clears the incentive-load flag and the ad
	/// counter.
	/// </summary>
	void Awake() {
		Singleton<InitData_android>.Instance.initData();

		isLoadIncentive = false;
		adCount = 0;
	}

	
	/// <summary>
	/// Hands playback to the Android plugin; nothing is granted here.
	/// </summary>
	public void showViscuitAds() {
		AndroidPluginManager.GetInstance ().AndroidShowViscuitAds ();
	}

	/// <summary>
	/// Alternates providers: after showing one, it stores the other in GameData.videoAdsType, so
	/// consecutive calls go Unity, plugin, Unity and so on. The flip happens even when showUnityAds
	/// finds no ad ready.
	/// </summary>
	public void showVideoAds() {
		if(Singleton<GameData>.Instance.videoAdsType == GameData.VIDEO_ADS_TYPE.UNITY) {
			showUnityAds();
			Singleton<GameData>.Instance.videoAdsType = GameData.VIDEO_ADS_TYPE.VISCUIT;
		} else {
			showViscuitAds();
			Singleton<GameData>.Instance.videoAdsType = GameData.VIDEO_ADS_TYPE.UNITY;
		}
	}
	
	/// <summary>
	/// Decides whether the result popup offers the video button. When nVideoCount is above 0, the
	/// button needs a count of at least 5 and a ready Unity ad, so a count of 3 hides it. When
	/// nVideoCount is 0 or below, it needs 200 seconds of Time.time since
	/// GameData.startTimeUnityAds: a start at 50 and a current time of 260 give 210, which is
	/// enough.
	/// </summary>
	public void isActiveVideoAds() {
		if(Singleton<GameData>.Instance.nVideoCount > 0) {
			if(Singleton<GameData>.Instance.nVideoCount >= 5 && Singleton<UserData>.Instance.getIsReadyUnityAds() == true) {
				_showVideoAds();
			} else {
				_hideVideoAds();
			}
		} else {
			float time = Time.time;
			float differenceTime = time - Singleton<GameData>.Instance.startTimeUnityAds;
			if(differenceTime >= 200f && Singleton<UserData>.Instance.getIsReadyUnityAds() == true) {
				_showVideoAds();
			} else {
				_hideVideoAds();
			}
		}
	}
	
	/// <summary>
	/// Shows the button directly only for a ready Unity ad; otherwise it asks the Android plugin
	/// about its own ad instead of showing the button here.
	/// </summary>
	private void _showVideoAds() {
		if(Singleton<GameData>.Instance.videoAdsType == GameData.VIDEO_ADS_TYPE.UNITY) {
			if(getIsReadyUnityAds() == true) {
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().OverUI.GetComponent<ResultPopupManager>().showUnityAdsButton();
			} else {
				AndroidPluginManager.GetInstance ().AndroidIsActiveViscuitAds ();
			}
		} else {
			AndroidPluginManager.GetInstance ().AndroidIsActiveViscuitAds ();
		}
	}


	/// <summary>
	/// Handles the plugin ad's availability. If the ad is available, the button shows. If not, a
	/// ready Unity ad is used instead, and videoAdsType switches to UNITY so the next showVideoAds
	/// plays it. With neither ad available, the button is hidden.
	/// </summary>
	public void isActiveViscuitAds(bool isActive) {
		if(isActive == true) {
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().OverUI.GetComponent<ResultPopupManager>().showUnityAdsButton();
		} else {
			if(getIsReadyUnityAds() == true) {
				Singleton<GameData>.Instance.videoAdsType = GameData.VIDEO_ADS_TYPE.UNITY;
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().OverUI.GetComponent<ResultPopupManager>().showUnityAdsButton();
			} else {
				_hideVideoAds();
			}
		}
	}

	private void _hideVideoAds() {
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().OverUI.GetComponent<ResultPopupManager>().hideUnityAdsButton();
	}

	/// <summary>
	/// Reports whether Unity Ads has an ad ready for the default placement.
	/// </summary>
	public bool getIsReadyUnityAds() {
		return Advertisement.isReady ();
	}

	/// <summary>
	/// Registers completeUnityAds as the result callback; a null placement id uses the default
	/// placement. When nothing is ready, the call does nothing and no callback runs.
	/// </summary>
	public void showUnityAds() {
		if(getIsReadyUnityAds()) {
			ShowOptions options = new ShowOptions();
			options.resultCallback = completeUnityAds;
			Advertisement.Show(null, options );
		}
	}
	
	/// <summary>
	/// Only ShowResult.Finished grants anything; skipped or failed views fall through the switch
	/// with no effect.
	/// </summary>
	public void completeUnityAds(ShowResult result) {
		switch (result)
		{
		case ShowResult.Finished:
			{
				// A video opened for PVP tickets gives 10 tickets and records the reward as taken
				// today. It persists all three values in one save, refreshes the match popup, and
				// clears the flag so later videos pay gems. Any other finished video pays 20 gems.
				if(Singleton<GameData>.Instance.isShowPvpTicketVideo == true) {
					Singleton<UserData>.Instance.pvpTicketCount += 10;
					Singleton<UserData>.Instance.isGetRewardVideo = true;
					Singleton<UserData>.Instance.videoRewardDate = Singleton<GameData>.Instance.getNowDay();
					Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.PVP_TICKET, Singleton<UserData>.Instance.pvpTicketCount.ToString());
					Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.IS_GET_VIDEO_REWARD, Singleton<UserData>.Instance.isGetRewardVideo.ToString());
					Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.VIDEO_REWARD_DATE, Singleton<UserData>.Instance.videoRewardDate.ToString());
					Singleton<SaveData>.Instance.updateSaveData();
					Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().matchPanel.GetComponent<MatchPopup>().updateTnkVideo();
					Singleton<GameData>.Instance.isShowPvpTicketVideo = false;
				} else {
					gemCount += 20;
					updateGemCount();
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Grants the same 20 gems as a finished Unity ad when completion is true; false grants
	/// nothing.
	/// </summary>
	public void completeViscuitAds(bool isComplete) {
		if(isComplete == true) {
			gemCount += 20;
			updateGemCount();
		}
	}
	
	// キャラクター持っているランダム
	public GameData.CHAR_ID getHaveRandomCharacter() {
		// Collects owned characters, skipping the CHAR_NON and CHAR_MAX keys, and picks one
		// uniformly. Random.Range with int bounds excludes the maximum, so the index stays in
		// range. With no owned character the list is empty, and haveList[0] throws.
		List<GameData.CHAR_ID> haveList = new List<GameData.CHAR_ID>();
		foreach(KeyValuePair<GameData.CHAR_ID, bool> entry in Singleton<UserData>.Instance.charDictionary) {
			if(entry.Value && entry.Key != GameData.CHAR_ID.CHAR_NON && entry.Key != GameData.CHAR_ID.CHAR_MAX) {
				haveList.Add(entry.Key);
			}
		}
		
		int rand = UnityEngine.Random.Range (0, haveList.Count);
		return haveList[rand];
	}
	
	// 持っているキャラクター数
	public int getHaveCharacterAmount() {
		// Counts the same set that getHaveRandomCharacter draws from, so CHAR_NON and CHAR_MAX
		// never count even when set true.
		int count = 0;
		foreach(KeyValuePair<GameData.CHAR_ID, bool> entry in Singleton<UserData>.Instance.charDictionary) {
			if(entry.Value && entry.Key != GameData.CHAR_ID.CHAR_NON && entry.Key != GameData.CHAR_ID.CHAR_MAX) {
				count++;
			}
		}
		
		return count;
	}
	
	// 現在デイリーミッション遂行したかどうか？
	public bool isCompleteDailyMission() {
		// The list is rebuilt from JSON on each call. Complete means every mission has count >=
		// maxCount, and an empty list counts as complete.
		List<DailyMissionData> dailyList = getDailyMissionData();
		bool isComplete = true;
		
		for(int i=0; i<dailyList.Count; i++) {
			DailyMissionData data = dailyList[i];
			if(data.count < data.maxCount) {
				isComplete = false;
				break;
			}
		}
		
		return isComplete;
	}

	// デイリーミッションデータ取得
	public List<DailyMissionData> getDailyMissionData() {
		// Parses each stored JSON string into a new DailyMissionData; values go through ToString
		// and Convert.ToInt32, so every key must be present and numeric. The returned objects are
		// copies: changing them leaves the stored list alone, which only setDailyMissionData
		// rewrites.
		List<DailyMissionData> list = new List<DailyMissionData>();
		for(int i=0; i<_dailyMissionDataList.Count; i++) {
			string data = _dailyMissionDataList[i];
			JsonData saveJsonData = JsonMapper.ToObject(data);
			GameData.DAILY_MISSION_TYPE type = (GameData.DAILY_MISSION_TYPE)System.Convert.ToInt32(saveJsonData["type"].ToString());
			GameData.CHAR_ID charID = (GameData.CHAR_ID)System.Convert.ToInt32(saveJsonData["charid"].ToString());
			int condition = System.Convert.ToInt32(saveJsonData["condition"].ToString());
			int count = System.Convert.ToInt32(saveJsonData["count"].ToString());
			int maxCount = System.Convert.ToInt32(saveJsonData["maxcount"].ToString());
			DailyMissionData dailyData = new DailyMissionData(type, charID, condition, count, maxCount);
			list.Add(dailyData);
		}

		return list;
	}

	// ミッションデータ取得
	public MissionData getMissionData(GameData.MISSION_TYPE type) {
		// Splits the stored "level/count" at the first slash: "3/120" gives level 3 and count 120.
		// A missing key throws KeyNotFoundException, and a value without a slash makes Substring
		// throw. A non-numeric part leaves that field at 0, because TryParse outputs 0 on failure.
		int level = 0;
		int count = 0;
		string data = _missionLevelDictionary[type];
		string dataLevel = data.Substring(0, data.IndexOf("/"));
		string dataCount = data.Substring(data.IndexOf("/")+1);

		int.TryParse(dataLevel, out level);
		int.TryParse(dataCount, out count);

		return new MissionData(level, count);
	}

	// ミッションデータを更新：レベル
	public void updateMissionData(GameData.MISSION_TYPE type, int level, int count) {
		// Updates memory and saves the whole mission dictionary, unlike setMissionData, which only
		// changes memory.
		setMissionData(type, level, count);
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.MISSION_LEVEL, Singleton<SaveData>.Instance.getDictionaryToString(_missionLevelDictionary));
		Singleton<SaveData>.Instance.updateSaveData();
	}

	// ミッションデータを設定
	public void setMissionData(GameData.MISSION_TYPE type, int level, int count) {
		// Memory only; callers that batch several changes, such as updateMissionCount, save once
		// afterwards.
		_missionLevelDictionary[type] = level.ToString() + "/" + count.ToString();
	}

	// ペット情報取得
	public PetInfo getPetInfo(GameData.PET_ID petID) {
		// Parses "flag/count" the same way getMissionData does: "1/7" gives owned with count 7,
		// and any flag other than 1 reads as not owned.
		int isGet = 0;
		int count = 0;
		string data = _petDictionary[petID];
		string dataIsGet = data.Substring(0, data.IndexOf("/"));
		string dataCount = data.Substring(data.IndexOf("/")+1);

		int.TryParse(dataIsGet, out isGet);
		int.TryParse(dataCount, out count);

		bool _isGet = false;
		if(isGet == 1) {
			_isGet = true;
		}
		PetInfo pet = new PetInfo(_isGet, count);
		
		return pet;
	}
	
	// マップ解除
	public void updateMapUnlock(GameData.MAP_ID mapID) {
		// Maps, characters and icons are only ever switched on by these methods; none of them sets
		// false.
		_mapDictionary[mapID] = true;
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.USER_MAP, Singleton<SaveData>.Instance.getDictionaryToString(_mapDictionary));
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	// ペット解除
	public void updatePetUnlock(GameData.PET_ID petID) {
		// Unlocking resets the pet's count to 0 as well as marking it owned.
		_petDictionary[petID] = "1/0";
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.USER_PET, Singleton<SaveData>.Instance.getDictionaryToString(_petDictionary));
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	// ボーナスアイテム更新
	public void updateBonusItemList() {
		// Persists _bonusDictionary exactly as callers left it; the dictionary is changed
		// elsewhere through bonusDictionary.
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.BONUS_ITEM, Singleton<SaveData>.Instance.getDictionaryToString(_bonusDictionary));
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	// ペットカウント更新
	public void updatePetCount(GameData.PET_ID petID, int count) {
		// Always writes flag 1, so updating the count also marks the pet owned.
		_petDictionary[petID] = "1/" + count;
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.USER_PET, Singleton<SaveData>.Instance.getDictionaryToString(_petDictionary));
		Singleton<SaveData>.Instance.updateSaveData();
	}

	// ペットのレベル取得
	public int getPetLevel(GameData.PET_ID petID) {
		// Starts at level 1 and walks the pet's evolution thresholds, spending count on each one
		// it can pay. With thresholds [3, 5], a count of 9 gives level 2 (9-3=6) and then level 3
		// (6-5=1), while a count of 4 stops at level 2.
		int petLevel = 1;
		int petCount = getPetInfo(petID).count;

		// 진화 리스트
		List<int> evolutionList = Singleton<GameData>.Instance.g_mapPetInfo[petID].evolutionList;
		for(int i=0; i < evolutionList.Count; i++) {
			if(petCount >= evolutionList[i]) {
				petLevel += 1;
				petCount -= evolutionList[i];
			}
		}
		
		if(petLevel > evolutionList.Count + 1) {
			petLevel = evolutionList.Count+1;
		}

		return petLevel;
	}
	
	// チャラクター解除
	public void updateCharUnlock(GameData.CHAR_ID charID) {
		// Saves the whole ownership dictionary, not just this character.
		_charDictionary[charID] = true;
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.USER_CHARACTER, Singleton<SaveData>.Instance.getDictionaryToString(_charDictionary));
		Singleton<SaveData>.Instance.updateSaveData();
	}

	// 캐릭터 스킨 해금
	public void updateSkinUnlock(GameData.CHAR_ID charID, int skinIndex) {
		// Adds the index only once, but the list is saved even when the skin was already unlocked.
		// The character must already have a list, or the indexer throws.
		if(!_charSkinIsUnlockDictionary[charID].Contains(skinIndex)) {
			_charSkinIsUnlockDictionary[charID].Add(skinIndex);
		}
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.SKIN_ISUNLOCK, Singleton<SaveData>.Instance.getDictionaryToString(_charSkinIsUnlockDictionary));
		Singleton<SaveData>.Instance.updateSaveData();
	}

	// 캐릭터 스킨 선택
	public void updateSkinSelect(GameData.CHAR_ID charID, int skinIndex) {
		// Any index is accepted; it is not checked against the unlocked list.
		_charSkinSelectDictionary[charID] = skinIndex;
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.SKIN_SELECT, Singleton<SaveData>.Instance.getDictionaryToString(_charSkinSelectDictionary));
		Singleton<SaveData>.Instance.updateSaveData();
	}

	// コインカウント更新
	public void updateCoinCount() {
		// These counter updates persist the current field value, so callers change coinCount,
		// gemCount and the rest beforehand.
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.COIN_COUNT, coinCount.ToString());
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	// ジェムカウント更新
	public void updateGemCount() {
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.GEM_COUNT, gemCount.ToString());
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	// インセンティブ更新
	public void updateCoinIncentive() {
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.COIN_INCENTIVE, coinIncentive.ToString());
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	// Tapjoy インセンティブ更新
	public void updateTapjoyIncentive() {
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.TAPJOY_INCENTIVE, tapjoyIncentive.ToString());
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	// ValuePotion インセンティブ更新
	public void updateValuePotionIncentive() {
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.VALUEPOTION_INCENTIVE, valuepotionIncentive.ToString());
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	// トータルスコアー更新
	public void updateTotalScore() {
		// Saves the score fields as callers set them; no comparison with an earlier best happens
		// here.
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.TOTAL_SCORE, Singleton<UserData>.Instance.TotalScore.ToString());
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	// ベストスコアー更新
	public void updateBestScore() {
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.BEST_SCORE, Singleton<UserData>.Instance.BestScore.ToString());
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	public void updateHardScore() {
	}
	
	// アイコンON
	public void updateIconNew(GameData.ICON_ID iconID) {
		_iconDictionary[iconID] = true;
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.ICON_NEW, Singleton<SaveData>.Instance.getDictionaryToString(_iconDictionary));
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	// 各オンオフ
	public void updateOnOff(GameData.ONOFF_ID onOffID, bool isOn) {
		// Stores the flag it is given, so a switch can be turned off as well as on.
		_onOffDictionary[onOffID] = isOn;
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.ONOFF, Singleton<SaveData>.Instance.getDictionaryToString(_onOffDictionary));
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	// フィーチャードの表示更新
	public void updateIsShowFeatured(GameData.FEATURED_TYPE type) {
		// The ++ reads the key first, so a type missing from the dictionary throws
		// KeyNotFoundException; updateInitIsShowFeatured creates every key.
		_isShowFeaturedDictionary[type] ++;
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.IS_SHOW_FEATURED, Singleton<SaveData>.Instance.getDictionaryToString(_isShowFeaturedDictionary));
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	// フィーチャードの表示更新：初期化
	public void updateInitIsShowFeatured() {
		// Sets each FEATURED_TYPE value to 0, adding any keys that were missing, then saves once.
		foreach(GameData.FEATURED_TYPE type in Enum.GetValues(typeof(GameData.FEATURED_TYPE))) {
			_isShowFeaturedDictionary[type] = 0;
		}
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.IS_SHOW_FEATURED, Singleton<SaveData>.Instance.getDictionaryToString(_isShowFeaturedDictionary));
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	// フィーチャードの回数更新
	public void updateFeaturedCount(GameData.FEATURED_TYPE type) {
		// Same increment rule as updateIsShowFeatured, applied to the separate count dictionary.
		_featuredCountDictionary[type] ++;
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.FEATURED_COUNT, Singleton<SaveData>.Instance.getDictionaryToString(_featuredCountDictionary));
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	// チャラクター存在有無判定
	public bool existCharacter(GameData.CHAR_ID charID) {
		// Checks that GameData has a path entry for the character, not that the player owns it.
		if(Singleton<GameData>.Instance.CharacterPath.ContainsKey(charID)) {
			return true;
		}
		
		return false;
	}

	// ミッション初期化
	public void initMission() {
		// Only types already in the dictionary reset to "0/0"; absent types stay absent, so
		// getMissionData still throws for them. Daily missions are left unchanged.
		foreach(GameData.MISSION_TYPE type in Enum.GetValues(typeof(GameData.MISSION_TYPE))) {
			if(_missionLevelDictionary.ContainsKey(type)) {
				_missionLevelDictionary[type] = "0/0";
			}
		}

		// Both mission characters return to CHAR_SALESMAN and are saved as integer values,
		// together with the levels, in one updateSaveData.
		_missionPvpCharacterID = GameData.CHAR_ID.CHAR_SALESMAN;
		_missionTotalCharacterID = GameData.CHAR_ID.CHAR_SALESMAN;
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.MISSION_PVP_CHAR_ID, System.Convert.ToInt32(_missionPvpCharacterID).ToString());
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.MISSION_TOTAL_CHAR_ID, System.Convert.ToInt32(_missionTotalCharacterID).ToString());
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.MISSION_LEVEL, Singleton<SaveData>.Instance.getDictionaryToString(_missionLevelDictionary));
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	// デイリーミッションカウント更新
	public void updateDailyMissionCount(GameData.CHAR_ID charID, int score) {
		// Reads the list once. setDailyMissionData replaces entries by index, and this loop
		// neither adds nor removes entries, so the indexes stay aligned.
		Debug.Log("UPDATE DAILY MISSION CHARACTER = " + charID + "   SCORE = " + score);
		List<DailyMissionData> dailyList = getDailyMissionData();
		// Only missions for the character that was played advance. A BEST mission counts one
		// clear for each run whose score reaches the condition; every other type adds the raw
		// score. The count is not capped at maxCount. Each matching mission is saved right away,
		// so several matches cause several saves.
		for(int i=0; i < dailyList.Count; i++) {
			DailyMissionData data = dailyList[i];
			if(data.charID == charID) {
				GameData.DAILY_MISSION_TYPE type = data.type;
				int condition = data.condition;
				int count = data.count;
				int maxCount = data.maxCount;
				// Example: a BEST mission with condition 1000 and count 1 becomes 2 on a score of
				// 1200 and stays 1 on 900; a non-BEST mission at count 500 becomes 1700 on the
				// same 1200.
				if(type == GameData.DAILY_MISSION_TYPE.BEST) {
					if(score >= condition) {
						count ++;
						setDailyMissionData(i, type, charID, condition, count, maxCount);
					}
				} else {
					count += score;
					setDailyMissionData(i, type, charID, condition, count, maxCount);
				}
			}
		}
	}

	// デイリーミッションデータ
	public void addDailyMissionData(GameData.DAILY_MISSION_TYPE type, GameData.CHAR_ID charID, int condition, int count, int maxCount) {
		// Builds the same JSON shape that getDailyMissionData reads. It only appends in memory, so
		// the list is saved later by setDailyMissionData or by the caller.
		JsonData data = new JsonData();
		data["type"] 	 		= System.Convert.ToInt32(type);
		data["charid"] 	 		= System.Convert.ToInt32(charID);
		data["condition"] 		= condition;
		data["count"] 	 		= count;
		data["maxcount"] 	 	= maxCount;
		_dailyMissionDataList.Add(data.ToJson ());
	}

	// デイリーミッションデータ
	public void setDailyMissionData(int index, GameData.DAILY_MISSION_TYPE type, GameData.CHAR_ID charID, int condition, int count, int maxCount) {
		// Replaces the entry at index, which must lie within the list, then saves the whole list.
		JsonData data = new JsonData();
		data["type"] 	 		= System.Convert.ToInt32(type);
		data["charid"] 	 		= System.Convert.ToInt32(charID);
		data["condition"] 		= condition;
		data["count"] 	 		= count;
		data["maxcount"] 	 	= maxCount;
		_dailyMissionDataList[index] = data.ToJson ();

		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.MISSION_DAILY_COUNT, Singleton<SaveData>.Instance.getDictionaryToString(_dailyMissionDataList));
		Singleton<SaveData>.Instance.updateSaveData();
	}
	
	// ミッションカウント更新
	public void updateMissionCount(GameData.CHAR_ID charID, GameData.MODE_ID modeID, int score) {
		// トータルスコア
		MissionData dataTotal = getMissionData(GameData.MISSION_TYPE.TOTAL);
		// Every run adds its score to TOTAL, whatever the mode or character.
		setMissionData(GameData.MISSION_TYPE.TOTAL, dataTotal.level, dataTotal.count + score);

		// キャラトータルスコア
		if(charID == _missionTotalCharacterID) {
			MissionData dataCharTotal = getMissionData(GameData.MISSION_TYPE.CHAR_TOTAL);
			setMissionData(GameData.MISSION_TYPE.CHAR_TOTAL, dataCharTotal.level, dataCharTotal.count + score);
		}

		// ベストスコア
		if(modeID == GameData.MODE_ID.NORMAL) {
			// BEST only counts NORMAL runs, and only while the mission has a level left. The
			// current level indexes MissionPath, and a run counts once when its score reaches that
			// level's condition.
			MissionData dataBest = getMissionData(GameData.MISSION_TYPE.BEST);
			int levelBest = dataBest.level;
			if(levelBest < Singleton<GameData>.Instance.MissionPath[GameData.MISSION_TYPE.BEST].Count) {
				GameData.MissionInfo missionInfoBest = Singleton<GameData>.Instance.MissionPath[GameData.MISSION_TYPE.BEST][levelBest];
				if(score >= missionInfoBest.condition) {
					setMissionData(GameData.MISSION_TYPE.BEST, dataBest.level, dataBest.count+1);
				}
			}
		}

		// モードチャレンジ
		MissionData dataMode = getMissionData(GameData.MISSION_TYPE.MODE);
		int levelMode = dataMode.level;
		
		// そのモードの場合
		if(levelMode < Singleton<GameData>.Instance.MissionPath[GameData.MISSION_TYPE.MODE].Count) {
			// The current MODE level names one mode; a run in any other mode does nothing here.
			GameData.MissionInfo missionInfoMode = Singleton<GameData>.Instance.MissionPath[GameData.MISSION_TYPE.MODE][levelMode];
			if(missionInfoMode.modeID == modeID) {
				if(modeID == GameData.MODE_ID.TIME_ATTACK) {
					// timeModeStartTime is scaled to hundredths and truncated, so 12.345 gives
					// 1234, which passes a condition of 1300 once timeModeCount has reached 0.
					int time = (int)(Singleton<GameData>.Instance.timeModeStartTime * 100);
					if(Singleton<GameData>.Instance.timeModeCount <= 0 && time <= missionInfoMode.condition) {
						setMissionData(GameData.MISSION_TYPE.MODE, dataMode.level, dataMode.count+1);
					}
				} else if (modeID == GameData.MODE_ID.WAVE) {
					if(score >= missionInfoMode.condition) {
						setMissionData(GameData.MISSION_TYPE.MODE, dataMode.level, dataMode.count+1);
					}
				} else if (modeID == GameData.MODE_ID.MEGAVOLT) {
					if(score >= missionInfoMode.condition) {
						setMissionData(GameData.MISSION_TYPE.MODE, dataMode.level, dataMode.count+1);
					}
				}
			}
		}
		
		// pvp によって勝った場合
		if(Singleton<GameData>.Instance.isWinPvp == true) {
			MissionData dataPvp = getMissionData(GameData.MISSION_TYPE.PVP_WIN);
			setMissionData(GameData.MISSION_TYPE.PVP_WIN, dataPvp.level, dataPvp.count+1);
			// Clearing the win flag makes each win count only once.
			Singleton<GameData>.Instance.isWinPvp = false;
		}
		
		// One save covers every setMissionData above, and then the badges are refreshed.
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.MISSION_LEVEL, Singleton<SaveData>.Instance.getDictionaryToString(_missionLevelDictionary));
		Singleton<SaveData>.Instance.updateSaveData();
		checkIsCompleteMission();
	}
	
	// ミッション達成有無
	public void checkIsCompleteMission() {
		// Daily completion is only checked while the daily reward has not been taken.
		bool isLevelComplete = false;
		bool isDailyComplete = false;

		// デイリーミッション
		if(Singleton<UserData>.Instance.isGetDailyMissionReward == false) {
			if(isCompleteDailyMission()) {
				isDailyComplete = true;
			}
		}

		// レベルミッション
		foreach (KeyValuePair<GameData.MISSION_TYPE, string> entry in _missionLevelDictionary) {
			// CHAR_TOTAL is left out of the badge check.
			if (entry.Key != GameData.MISSION_TYPE.CHAR_TOTAL) {
				MissionData data = getMissionData (entry.Key);

				int level = data.level;	
				int count = data.count;
				// The level + 1 <= Count test keeps level a valid index, so a mission past its
				// last level has no next requirement and is skipped. Example: level 2 of 5 with a
				// required count of 10 is complete at a count of 12.
				if (level + 1 <= Singleton<GameData>.Instance.MissionPath [entry.Key].Count) {
					int requireCount = Singleton<GameData>.Instance.MissionPath [entry.Key] [level].count;
					if (count >= requireCount) {
						isLevelComplete = true;
						break;
					}
				}
			}
		}
		
		// メインタイトル／オーバータイトル画面
		if(isLevelComplete == true || isDailyComplete == true) {
			// The main and game-over badges show when either kind of mission is complete; the
			// mission screen then flags daily and level missions separately.
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().mainMissionComplete.SetActive(true);
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().overMissionComplete.SetActive(true);
		} else {
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().mainMissionComplete.SetActive(false);
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().overMissionComplete.SetActive(false);
		}
		
		// ミッション画面
		// デイリーミッション
		if(isDailyComplete == true) {
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MissionUI.GetComponent<MissionManager>().missionDailyNew.SetActive(true);
		} else {
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MissionUI.GetComponent<MissionManager>().missionDailyNew.SetActive(false);
		}

		// レベルミッション
		if(isLevelComplete == true) {
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MissionUI.GetComponent<MissionManager>().missionLevelNew.SetActive(true);
		} else {
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MissionUI.GetComponent<MissionManager>().missionLevelNew.SetActive(false);
		}

	}

	
	// 変数
	private bool _isUpdateCoinBg;
	public LanguageMgr.LANGUAGE_TYPE userLanguage;
	public string uuid;
	
	private int nowScore;
	public int BestScore;
	public int TotalScore;

	public int HardScore;
	public int TimeScore;
	public int WaveScore;
	public int ThiefScore;
	public int VoltScore;

	public int		PlayCount;
	/// <summary>
	/// Plain counters; changes reach storage only through the matching update methods.
	/// </summary>
	public int 		coinCount;
	public int 		gemCount;
	/// <summary>
	/// Raised by 10 for each finished PVP-ticket video in completeUnityAds.
	/// </summary>
	public int 		pvpTicketCount;
	public bool 	bSound;
	public bool 	bMusic;
	public bool 	bVibration;
	public bool 	bSwap;

	public bool 	isLoadInterstitial;
	public bool 	isLoadInterstitialPopup;
	public int 		coinIncentive;
	public int 		tapjoyIncentive;
	public int 		valuepotionIncentive;
	public bool 	isLoadTnkVideo;
	public int 		adCount;
	public int 		adMobCount;
	public int 		tnkAdCount;
	public int 		inmobiAdCount;
	public bool 	isLoadTnk;
	public bool 	isLoadIncentive;
	public GameData.CHAR_ID 	selectedCharID;
	public GameData.PET_ID 		selectedPetID;
	public GameData.MAP_ID 		selectedMapID;
	public GameData.MODE_ID 	selectedModeID;
	public GameData.CHAR_ID 	bestCharID;
	public int 		multipleCoin;
	public int 		preScore;
	public GameData.CHAR_ID 	preCharID;
	public string 	lateWeek;
	public int 		lateYear;
	public int 		lateDay;
	public int 		bonusCount;
	public string 	inviteCode;
	public string 	countryCode;
	public int 		saveVersion;
	public bool 	isDailyComplete;
	public int 		dailyCount;
	public int 		dailyCompleteDate;
	public int 		dailyMissionDate;
	public bool 	isGetRewardVideo;
	public int 		videoRewardDate;
	public int 		featuredDate;
	public long 	differentTime;
	public int 		attendDate;
	public int 		attendCount;
	public int 		attendRewardCount;
	public int 		missionDailyCompleteDate;
	public bool 	isGetDailyMissionReward;
	public int 		missionDailyCompleteCount;

	/// <summary>
	/// Value type returned by getPetInfo; edits to it do not reach _petDictionary.
	/// </summary>
	public struct PetInfo {
		public bool isGet;
		public int count;
		
		public PetInfo(bool _isGet, int _count) {
			isGet = _isGet;
			count = _count;
		}
	}
	
	/// <summary>
	/// Parsed view of one "level/count" entry; the parameterless constructor starts at 0/0.
	/// </summary>
	public class MissionData {
		public int level;
		public int count;
		
		public MissionData() {
			level = 0;
			count = 0;
		}

		public MissionData(int _level, int _count) {
			level = _level;
			count = _count;
		}
	}
	
	/// <summary>
	/// Parsed view of one daily mission JSON entry; count may exceed maxCount, since updates add to
	/// it without a cap.
	/// </summary>
	public class DailyMissionData {
		public GameData.DAILY_MISSION_TYPE 	type;
		public GameData.CHAR_ID 	charID;
		public int 		condition;
		public int 		count;
		public int 		maxCount;

		public DailyMissionData(GameData.DAILY_MISSION_TYPE _type, GameData.CHAR_ID _charID, int _condition, int _count, int _maxCount) {
			type = _type;
			charID = _charID;
			condition = _condition;
			count = _count;
			maxCount = _maxCount;
		}
	}
	
}
