using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Loads the saved profile into UserData; called from UserData.Awake. Every value starts from
/// the new player's value and every dictionary holds every enum value, then the saved entries
/// are laid over it, so older or partial saves leave nothing missing. GameData may still be
/// half built at this point, so nothing here reaches it.
/// </summary>
public class InitData_android : MonoBehaviour {

	private SaveData _save;

	public void initData() {
		_save = Singleton<SaveData>.Instance;
		UserData u = Singleton<UserData>.Instance;

		// scores
		u.BestScore = _int(SaveData.SAVE_DATA.BEST_SCORE, 0);
		u.TotalScore = _int(SaveData.SAVE_DATA.TOTAL_SCORE, 0);
		u.HardScore = _int(SaveData.SAVE_DATA.HARD_SCORE, 0);
		u.TimeScore = _int(SaveData.SAVE_DATA.TIME_SCORE, 0);
		u.WaveScore = _int(SaveData.SAVE_DATA.WAVE_SCORE, 0);
		// The thief stage starts at 1; its tables are read at [stage-1].
		u.ThiefScore = _int(SaveData.SAVE_DATA.THIEF_SCORE, 1);
		u.VoltScore = _int(SaveData.SAVE_DATA.VOLT_SCORE, 0);
		u.preScore = _int(SaveData.SAVE_DATA.PRE_SCORE, 0);
		u.preCharID = (GameData.CHAR_ID)_int(SaveData.SAVE_DATA.PRE_CHAR, 0);
		u.PlayCount = _int(SaveData.SAVE_DATA.PLAY_COUNT, 0);

		// money
		u.coinCount = _int(SaveData.SAVE_DATA.COIN_COUNT, 0);
		u.gemCount = _int(SaveData.SAVE_DATA.GEM_COUNT, 0);
		u.pvpTicketCount = _int(SaveData.SAVE_DATA.PVP_TICKET, 0);
		u.bonusCount = _int(SaveData.SAVE_DATA.BONUS_COUNT, 0);
		u.coinIncentive = _int(SaveData.SAVE_DATA.COIN_INCENTIVE, 0);
		u.tapjoyIncentive = _int(SaveData.SAVE_DATA.TAPJOY_INCENTIVE, 0);
		u.valuepotionIncentive = _int(SaveData.SAVE_DATA.VALUEPOTION_INCENTIVE, 0);
		// "-1" means no invite code yet.
		u.inviteCode = _string(SaveData.SAVE_DATA.INVITE_CODE, "-1");

		// settings
		u.bSound = _bool(SaveData.SAVE_DATA.IS_ON_EFFECT, true);
		u.bMusic = _bool(SaveData.SAVE_DATA.IS_ON_BGM, true);
		u.bVibration = _bool(SaveData.SAVE_DATA.IS_ON_VIBRATOR, true);
		u.bSwap = _bool(SaveData.SAVE_DATA.IS_ON_SWAP, false);

		// selections (0 = salesman, no pet, city, normal mode)
		u.selectedCharID = (GameData.CHAR_ID)_int(SaveData.SAVE_DATA.SELECTED_CHARACTER, 0);
		u.selectedPetID = (GameData.PET_ID)_int(SaveData.SAVE_DATA.SELECTED_PET, 0);
		u.selectedMapID = (GameData.MAP_ID)_int(SaveData.SAVE_DATA.SELECTED_MAP, 0);
		u.selectedModeID = (GameData.MODE_ID)_int(SaveData.SAVE_DATA.SELECTED_MODE, 0);

		// days (yyyyDDD, 0 = never)
		u.isDailyComplete = _bool(SaveData.SAVE_DATA.IS_DAILY_COMPLETE, false);
		u.dailyCount = _int(SaveData.SAVE_DATA.DAILY_COUNT, 0);
		u.dailyCompleteDate = _int(SaveData.SAVE_DATA.DAILY_COMPLETE_DATE, 0);
		u.dailyMissionDate = _int(SaveData.SAVE_DATA.DAILY_MISSION_DATE, 0);
		u.isGetRewardVideo = _bool(SaveData.SAVE_DATA.IS_GET_VIDEO_REWARD, false);
		u.videoRewardDate = _int(SaveData.SAVE_DATA.VIDEO_REWARD_DATE, 0);
		u.featuredDate = _int(SaveData.SAVE_DATA.FEATURED_DATE, 0);
		u.attendDate = _int(SaveData.SAVE_DATA.ATTEND_DATE, 0);
		u.attendCount = _int(SaveData.SAVE_DATA.ATTEND_COUNT, 0);

		// missions
		u.missionDailyCompleteDate = _int(SaveData.SAVE_DATA.MISSION_DAILY_COMPLETE_DATE, 0);
		u.isGetDailyMissionReward = _bool(SaveData.SAVE_DATA.MISSION_DAILY_IS_GET_REWARD, false);
		u.missionDailyCompleteCount = _int(SaveData.SAVE_DATA.MISSION_DAILY_COMPLETE_COUNT, 0);
		u.missionPvpCharacterID = (GameData.CHAR_ID)_int(SaveData.SAVE_DATA.MISSION_PVP_CHAR_ID, 0);
		u.missionTotalCharacterID = (GameData.CHAR_ID)_int(SaveData.SAVE_DATA.MISSION_TOTAL_CHAR_ID, 0);
		_fill(u.missionLevelDictionary, SaveData.SAVE_DATA.MISSION_LEVEL, k => "0/0", _toString);
		_fillList(u.dailyMissionDataList, _json(SaveData.SAVE_DATA.MISSION_DAILY_COUNT), _toString);

		// collections: only the salesman and the city are owned at first
		_fill(u.charDictionary, SaveData.SAVE_DATA.USER_CHARACTER, k => k == GameData.CHAR_ID.CHAR_SALESMAN, _toBool);
		_fill(u.mapDictionary, SaveData.SAVE_DATA.USER_MAP, k => k == GameData.MAP_ID.MAP_CITY, _toBool);
		_fill(u.petDictionary, SaveData.SAVE_DATA.USER_PET, k => "0/0", _toString);
		_fill(u.charSkinSelectDictionary, SaveData.SAVE_DATA.SKIN_SELECT, k => 0, _toInt);
		_fill(u.charSkinIsUnlockDictionary, SaveData.SAVE_DATA.SKIN_ISUNLOCK, k => new List<int>(), v => {
			List<int> list = new List<int>();
			_fillList(list, v, _toInt);
			return list;
		});
		_fillList(u.mysteryItemList, _json(SaveData.SAVE_DATA.MYSTERY_ITEM_LIST), v => (GameData.MYSTERY_ITEM_TYPE)_toInt(v));

		// flags and counters
		_fill(u.iconDictionary, SaveData.SAVE_DATA.ICON_NEW, k => false, _toBool);
		_fill(u.bonusDictionary, SaveData.SAVE_DATA.BONUS_ITEM, k => false, _toBool);
		_fill(u.onOffDictionary, SaveData.SAVE_DATA.ONOFF, k => false, _toBool);
		_fill(u.conditionDictionary, SaveData.SAVE_DATA.CONDITION, k => 0, _toInt);
		_fill(u.isShowFeaturedDictionary, SaveData.SAVE_DATA.IS_SHOW_FEATURED, k => 0, _toInt);
		_fill(u.featuredCountDictionary, SaveData.SAVE_DATA.FEATURED_COUNT, k => 0, _toInt);
		_fill(u.upgradeDictionary, SaveData.SAVE_DATA.UPGRADE_COUNT, k => 0, _toInt);

		// pvp record (userID stays unset: it means "signed in now")
		GPGSManager.PlayerInfo player = GPGSManager.getInstance().playerInfo;
		player.winCount = _int(SaveData.SAVE_DATA.WIN_COUNT, 0);
		player.loseCount = _int(SaveData.SAVE_DATA.LOSE_COUNT, 0);
		string name = _save.getData(SaveData.SAVE_DATA.PLAYER_NAME);
		if(name != string.Empty) {
			player.name = name;
		}
	}

	private int _int(SaveData.SAVE_DATA key, int def) {
		int value;
		return int.TryParse(_save.getData(key), out value) ? value : def;
	}

	private bool _bool(SaveData.SAVE_DATA key, bool def) {
		bool value;
		return bool.TryParse(_save.getData(key), out value) ? value : def;
	}

	private string _string(SaveData.SAVE_DATA key, string def) {
		string value = _save.getData(key);
		return value == string.Empty ? def : value;
	}

	// The JSON written by getDictionaryToString, or null if never saved.
	private JsonData _json(SaveData.SAVE_DATA key) {
		string text = _save.getData(key);
		return text == string.Empty ? null : JsonMapper.ToObject(text);
	}

	// Every enum value gets its default, then each saved entry {"number":value} replaces it.
	private void _fill<K, V>(Dictionary<K, V> dic, SaveData.SAVE_DATA key, Func<K, V> def, Func<JsonData, V> parse) where K : struct, Enum {
		dic.Clear();
		foreach(K k in Enum.GetValues(typeof(K))) {
			dic[k] = def(k);
		}
		JsonData jd = _json(key);
		if(jd == null) {
			return;
		}
		foreach(string name in jd.Keys) {
			dic[(K)Enum.ToObject(typeof(K), int.Parse(name))] = parse(jd[name]);
		}
	}

	private void _fillList<T>(List<T> list, JsonData jd, Func<JsonData, T> parse) {
		list.Clear();
		if(jd == null) {
			return;
		}
		for(int i = 0; i < jd.Count; i++) {
			list.Add(parse(jd[i]));
		}
	}

	private static int _toInt(JsonData v) { return int.Parse(v.ToString()); }
	private static bool _toBool(JsonData v) { return bool.Parse(v.ToString()); }
	private static string _toString(JsonData v) { return v.ToString(); }
}
