using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The player's saved profile: string values by key. setData stages a value in memory,
/// updateSaveData writes the whole store to save.json under persistentDataPath. The same JSON
/// text is the cloud save blob (getSaveData / replaceSaveData).
/// </summary>
public class SaveData : MonoBehaviour {

	// Stored by name, so the order is free.
	public enum SAVE_DATA {
		BEST_SCORE, BONUS_COUNT, BONUS_ITEM, COIN_COUNT, COIN_INCENTIVE, CONDITION,
		DAILY_COMPLETE_DATE, DAILY_COUNT, DAILY_MISSION_DATE, FEATURED_COUNT, FEATURED_DATE,
		GEM_COUNT, GPGS_USER_ID, HARD_SCORE, ICON_NEW, INVITE_CODE, IS_DAILY_COMPLETE,
		IS_GET_VIDEO_REWARD, IS_ON_BGM, IS_ON_EFFECT, IS_ON_SWAP, IS_ON_VIBRATOR, IS_SHOW_FEATURED,
		LOSE_COUNT, MISSION_DAILY_COMPLETE_COUNT, MISSION_DAILY_COMPLETE_DATE, MISSION_DAILY_COUNT,
		MISSION_DAILY_IS_GET_REWARD, MISSION_LEVEL, MISSION_PVP_CHAR_ID, MISSION_TOTAL_CHAR_ID,
		MYSTERY_ITEM_LIST, ONOFF, PLAYER_NAME, PLAY_COUNT, PRE_CHAR, PRE_SCORE, PVP_TICKET,
		SELECTED_CHARACTER, SELECTED_MAP, SELECTED_MODE, SELECTED_PET, SKIN_ISUNLOCK, SKIN_SELECT,
		TAPJOY_INCENTIVE, THIEF_SCORE, TIME_SCORE, TOTAL_SCORE, UPGRADE_COUNT, USER_CHARACTER,
		USER_MAP, USER_PET, VALUEPOTION_INCENTIVE, VIDEO_REWARD_DATE, VOLT_SCORE, WAVE_SCORE,
		WIN_COUNT, ATTEND_DATE, ATTEND_COUNT
	}

	private const string FILE_NAME = "save.json";

	private Dictionary<string, string> _data;

	// Read from the file on first use.
	private Dictionary<string, string> data {
		get {
			if(_data == null) {
				string path = Path.Combine(Application.persistentDataPath, FILE_NAME);
				_data = File.Exists(path) ? _parse(File.ReadAllText(path)) : null;
				if(_data == null) {
					_data = new Dictionary<string, string>();
				}
			}
			return _data;
		}
	}

	public void setData(SAVE_DATA key, string value) {
		data[key.ToString()] = value;
	}

	// A key never set gives "".
	public string getData(SAVE_DATA key) {
		string value;
		return data.TryGetValue(key.ToString(), out value) && value != null ? value : string.Empty;
	}

	// Writes a temp file and moves it over the save, so a quit never leaves half a file.
	public void updateSaveData() {
		string path = Path.Combine(Application.persistentDataPath, FILE_NAME);
		File.WriteAllText(path + ".tmp", getSaveData());
		File.Move(path + ".tmp", path, true);
	}

	// The whole store as one JSON object (LitJson escapes non-ASCII, so the text is ASCII).
	public string getSaveData() {
		JsonWriter w = new JsonWriter();
		w.WriteObjectStart();
		foreach(KeyValuePair<string, string> e in data) {
			w.WritePropertyName(e.Key);
			w.Write(e.Value);
		}
		w.WriteObjectEnd();
		return w.ToString();
	}

	// Takes a blob from getSaveData and saves it at once. A blob that does not parse changes nothing.
	public void replaceSaveData(string saveData) {
		Dictionary<string, string> parsed = _parse(saveData);
		if(parsed == null) {
			Debug.Log("SAVE DATA REPLACE FAILED");
			return;
		}
		_data = parsed;
		updateSaveData();
	}

	private Dictionary<string, string> _parse(string text) {
		try {
			JsonData jd = JsonMapper.ToObject(text);
			if(!jd.IsObject) {
				return null;
			}
			Dictionary<string, string> parsed = new Dictionary<string, string>();
			foreach(string key in jd.Keys) {
				parsed[key] = jd[key] == null ? null : jd[key].ToString();
			}
			return parsed;
		} catch(Exception) {
			return null;
		}
	}

	// Dictionaries become JSON objects keyed by the enum's number: {"0":true,"3":false}.
	public string getDictionaryToString<K>(Dictionary<K, bool> dic) {
		return _object(dic, (w, v) => w.Write(v));
	}

	public string getDictionaryToString<K>(Dictionary<K, int> dic) {
		return _object(dic, (w, v) => w.Write(v));
	}

	public string getDictionaryToString<K>(Dictionary<K, string> dic) {
		return _object(dic, (w, v) => w.Write(v));
	}

	public string getDictionaryToString<K>(Dictionary<K, List<int>> dic) {
		return _object(dic, (w, v) => {
			w.WriteArrayStart();
			foreach(int i in v) {
				w.Write(i);
			}
			w.WriteArrayEnd();
		});
	}

	// Lists become JSON arrays: strings as strings, enums as their numbers.
	public string getDictionaryToString<T>(List<T> list) {
		JsonWriter w = new JsonWriter();
		w.WriteArrayStart();
		foreach(T item in list) {
			if(item is string) {
				w.Write((string)(object)item);
			} else {
				w.Write(Convert.ToInt32(item));
			}
		}
		w.WriteArrayEnd();
		return w.ToString();
	}

	private string _object<K, V>(Dictionary<K, V> dic, Action<JsonWriter, V> write) {
		JsonWriter w = new JsonWriter();
		w.WriteObjectStart();
		foreach(KeyValuePair<K, V> e in dic) {
			w.WritePropertyName(Convert.ToInt32(e.Key).ToString());
			write(w, e.Value);
		}
		w.WriteObjectEnd();
		return w.ToString();
	}
}
