using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Current language, language-coded sprite names and short texts. Sprite names follow one rule:
/// base name + "_" + language code (as "name_wavemode_ko" / "ui_lock_text_" + code elsewhere).
/// Korean gets Korean text; every other language gets English text.
/// </summary>
public class LanguageMgr : MonoBehaviour {

	public enum LANGUAGE_TYPE
	{
		LANGUAGE_KOREAN = 0, LANGUAGE_ENGLISH, LANGUAGE_JAPANESE, LANGUAGE_CHINESE_SCH, LANGUAGE_CHINESE_TCH
	};

	// Facebook post caption and description.
	public class LanguageTextInfo
	{
		public string strITunesText;
		public string strFaceBookText;
	};

	public Dictionary<LANGUAGE_TYPE, LanguageTextInfo> g_mapLanguageText = new Dictionary<LANGUAGE_TYPE, LanguageTextInfo>();

	// Sprite suffix per LANGUAGE_TYPE, in enum order.
	static readonly string[] s_codes = { "ko", "en", "ja", "zh_hans", "zh_hant" };
	static readonly string[] s_medalKo = { "실버", "골드", "다이아몬드", "레인보우" };
	static readonly string[] s_medalEn = { "silver", "gold", "diamond", "rainbow" };

	private LANGUAGE_TYPE _languageType = LANGUAGE_TYPE.LANGUAGE_ENGLISH;
	// Record text of the last GetFaceBookMessage, reused by GetShareMessage.
	private string _record = "0";

	public LANGUAGE_TYPE LanguageType
	{
		get{ return _languageType; }
	}

	/// <summary>
	/// Takes a device language such as "ko", "ko_KR", "ja-JP", "zh-Hant-TW" or "Korean".
	/// Chinese without a script or region counts as simplified; unknown languages are English.
	/// </summary>
	public void AppLanguageType(string lang)
	{
		string s = lang.Trim().ToLowerInvariant();
		if (s.StartsWith("ko"))
			_languageType = LANGUAGE_TYPE.LANGUAGE_KOREAN;
		else if (s.StartsWith("ja"))
			_languageType = LANGUAGE_TYPE.LANGUAGE_JAPANESE;
		else if (s.StartsWith("zh") || s.StartsWith("chinese"))
			_languageType = !s.Contains("hans") && (s.Contains("hant") || s.Contains("trad") || s.Contains("tw") || s.Contains("hk") || s.Contains("mo"))
				? LANGUAGE_TYPE.LANGUAGE_CHINESE_TCH : LANGUAGE_TYPE.LANGUAGE_CHINESE_SCH;
		else
			_languageType = LANGUAGE_TYPE.LANGUAGE_ENGLISH;
	}

	public void LanguageText()
	{
		LanguageTextInfo info = new LanguageTextInfo();
		info.strITunesText = Text("지금 무료로 다운로드하세요!", "Download it free now!");
		info.strFaceBookText = Text("계단을 얼마나 높이 오를 수 있을까요? 도전해 보세요!", "How high can you climb? Try to beat me!");
		g_mapLanguageText[_languageType] = info;
	}

	public string getLanguageCode()
	{
		return s_codes[(int)_languageType];
	}

	string Text(string ko, string en)
	{
		return _languageType == LANGUAGE_TYPE.LANGUAGE_KOREAN ? ko : en;
	}

	static string Sprite(string baseName, LANGUAGE_TYPE type)
	{
		return baseName + "_" + s_codes[(int)type];
	}

	// NGUI sprite names
	public string LanguageMainTitleString(LANGUAGE_TYPE type)		{ return Sprite("ui_main_title", type); }
	public string LanguageBunnerString(LANGUAGE_TYPE type)			{ return Sprite("ui_banner", type); }
	public string LanguageExitText(LANGUAGE_TYPE type)				{ return Sprite("ui_exit_text", type); }
	public string LanguageTutorialStringLeft(LANGUAGE_TYPE type)	{ return Sprite("ui_tutorial_left", type); }
	public string LanguageTutorialStringRight(LANGUAGE_TYPE type)	{ return Sprite("ui_tutorial_right", type); }
	public string getReviewPopupButton(LANGUAGE_TYPE type)			{ return Sprite("ui_review_button", type); }
	public string getReviewPopupText(LANGUAGE_TYPE type)			{ return Sprite("ui_review_text", type); }
	public string LanguageLock()									{ return Sprite("ui_lock", _languageType); }
	public string getPvpResultRematchText()							{ return Sprite("ui_pvp_rematch_text", _languageType); }

	// tk2d name sprites: "name_" + asset name, pets and maps by their id without the prefix
	// ("name_pet_goldenpig_ko", "name_map_city_en"; pet and map both have a "tree").
	public string LanguageName(string charName)			{ return Sprite("name_" + charName, _languageType); }
	public string PetLanguageName(GameData.PET_ID petID)	{ return Sprite("name_pet_" + petID.ToString().Substring(4).ToLowerInvariant(), _languageType); }
	public string MapLanguageName(GameData.MAP_ID mapID)	{ return Sprite("name_map_" + mapID.ToString().Substring(4).ToLowerInvariant(), _languageType); }

	/// <summary>
	/// Facebook post title. score is stairs, hundredths of a second in TIME_ATTACK, or the stage in
	/// THIEF. medalIndex 0 (none or bronze) names no medal; 1-16 name silver up to rainbow by fours.
	/// </summary>
	public string GetFaceBookMessage(int medalIndex, int score)
	{
		GameData.MODE_ID mode = Singleton<GameData>.Instance.SelectMode;
		if (mode == GameData.MODE_ID.TIME_ATTACK) {
			string sec = score / 100 + "." + (score % 100).ToString("00");
			_record = Text(sec + "초", sec + " seconds");
		} else if (mode == GameData.MODE_ID.THIEF) {
			_record = Text("스테이지 " + score, "stage " + score);
		} else {
			_record = Text(score + "계단", score + " stairs");
		}

		if (medalIndex <= 0)
			return Text(_record + " 달성!", "I reached " + _record + "!");
		int m = (medalIndex - 1) / 4;
		return Text(_record + " 달성! " + s_medalKo[m] + " 메달 획득!", "I reached " + _record + " and won a " + s_medalEn[m] + " medal!");
	}

	public string GetShareMessage()
	{
		return Text("내 기록은 " + _record + "! 도전해 보세요!", "My record is " + _record + ". Can you beat it?");
	}

	// Image shown with the share: the selected character.
	public int ShareImageNumber
	{
		get{ return (int)Singleton<GameData>.Instance.SelectCharacter; }
	}

	public string getRestorePopup()		{ return Text("저장된 게임 데이터를 불러오시겠습니까?", "Load your saved game data?"); }
	public string getConnectingRoom()	{ return Text("상대방을 찾는 중...", "Looking for an opponent..."); }
	public string getEnemyLeaveRoom()	{ return Text("상대방이 나갔습니다.", "Your opponent has left."); }
	public string getPlayerLeaveRoom()	{ return Text("대전에서 나갔습니다.", "You have left the match."); }
	public string getRequestRematch()	{ return Text("재대결을 신청했습니다.", "Rematch requested."); }
	public string getResponseRematch()	{ return Text("상대방이 재대결을 신청했습니다!", "Your opponent wants a rematch!"); }
}
