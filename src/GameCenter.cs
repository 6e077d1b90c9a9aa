/*
 * Static helpers for leaderboards, achievements and share images. Leaderboard display and score
 * posting go through the Android plugin manager, and achievement unlocks pass their id to
 * GPGSManager through ReportProgress. FinishAchievement instead reports to Unity's Social API and
 * is gated by a static flag that ProcessAuthentication sets. CheckAchievement compares the stored
 * best and total scores against fixed thresholds and per-character targets, and reports every
 * achievement already reached, so calling it again simply repeats the reports. PicUrlPath turns
 * the selected character, map and mode into an image address by building a numeric index.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameCenter : MonoBehaviour 
{
	/// <summary>
	/// Written only by ProcessAuthentication. While it is false, FinishAchievement returns false
	/// without reporting anything.
	/// </summary>
	static bool _GameCenterSuccess = false;

	void Awake(){}

	void Start(){}

	/// <summary>
	/// Only logs. No sign-in is started here, so _GameCenterSuccess changes only when
	/// ProcessAuthentication runs.
	/// </summary>
	public static void Auth()
	{
		Debug.Log("Auth Start !!!! ^.^");
	}

	/// <summary>
	/// Has the shape of an authentication callback. It copies the result into the static flag so
	/// that a failed attempt also clears an earlier success.
	/// </summary>
	static void ProcessAuthentication(bool success) 
	{
		if (success) 
		{ 
			Debug.Log ("Authenticated , checking achievements "); 

			_GameCenterSuccess = true;
		} 
		else
		{ 
			_GameCenterSuccess = false;
			Debug.Log ("Failed to authenticate"); 
		}
	}
	
	/// <summary>
	/// Calls the plugin directly with no login check, unlike ReportScore.
	/// </summary>
	public static void ShowLeaderboardUI()
	{
		AndroidPluginManager.GetInstance ().AndroidPluginShowLeaderboard ();
	}

	/// <summary>
	/// Posts the score only while GPGSManager reports a logged-in session. Otherwise the score is
	/// dropped and not queued.
	/// </summary>
	public static void ReportScore(int score)
	{
		string leaderboard_id = string.Empty;

		if (GPGSManager.getInstance ().isLoginGPGS)
		{
			AndroidPluginManager.GetInstance ().AndroidPluginSetLeaderboard (score);
		}
	
	}

	/// <summary>
	/// Uses the same plugin call as ReportScore but skips the login check, so it posts even when
	/// signed out.
	/// </summary>
	public static void ReportTimeScore(int score)
	{
		string leaderboard_id = string.Empty;

		AndroidPluginManager.GetInstance ().AndroidPluginSetLeaderboard (score);
	}

	/// <summary>
	/// Opens the plugin's achievement screen with no login check.
	/// </summary>
	public static void ShowAchievements()
	{
		AndroidPluginManager.GetInstance ().AndroidPluginShowAchievements ();
	}
	
	static void HandleProgressReported(bool success) {}

	/// <summary>
	/// The progress argument is ignored, and only the id is passed to GPGSManager.setAchievement.
	/// Every call therefore behaves the same whatever value is given.
	/// </summary>
	public static void ReportProgress(string achievementid, double progress)
	{
		GPGSManager.getInstance ().setAchievement (achievementid);
	}

	/// <summary>
	/// Returns false immediately unless authentication succeeded. Otherwise it asks Unity's Social
	/// API to report the achievement at 100 percent.
	/// </summary>
	public static bool FinishAchievement(string AchID)
	{
		if (_GameCenterSuccess)
		{
			bool _success = false;
			Debug.Log ("FinishAchievement : " + AchID);
			Social.ReportProgress(AchID, 100.0f, (bool success) => { _success = success; } );
			
			Debug.Log ("FinishAchievement : " + _success);

			return _success;
		}
		return false;
	}

	/// <summary>
	/// Clears every achievement through Unity's Game Center platform and only logs whether the
	/// reset worked.
	/// </summary>
	public static void ResetAllAchievementsTest()
	{
		Debug.Log("ResetAllAchievementsTest()");

		// Create a callback piece to an anonymous method
		GameCenterPlatform.ResetAllAchievements((bool resetResult) => { Debug.Log( resetResult ? "Reset done." : "Reset failed." ); });
	}

	public static void CheckAchievement()
	{
		// The whole check is skipped when not logged in to GPGS, so nothing is reported offline.
		if (GPGSManager.getInstance ().isLoginGPGS)
		{
			// The start achievement is reported on every call, before any score is examined.
			ReportProgress ("ACHIEVEMENT_ID_START", 100.0f);
			
			// The thresholds are cumulative and independent. A best score of 320 reports the six
			// achievements from 50 through 300, plus the start one, for seven in all.
			if(Singleton<UserData>.Instance.BestScore >= 50)
			{
				ReportProgress("ACHIEVEMENT_ID_BEST_50",100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= 100)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_100", 100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= 150)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_150", 100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= 200)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_200", 100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= 250)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_250", 100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= 300)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_300", 100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= 350)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_350", 100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= 400)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_400", 100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= 450)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_450", 100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= 500)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_500", 100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= 550)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_550", 100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= 600)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_600", 100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= 650)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_650", 100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= 700)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_700", 100.0f);
			}
			// Past 700 the steps widen from 50 to 100. A best score of 750 reports everything up
			// to 700 but not 800.
			if(Singleton<UserData>.Instance.BestScore >= 800)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_800", 100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= 900)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_900", 100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= 1000)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_1000", 100.0f);
			}	
			// These three compare the total score with each character's TotalCont value from
			// g_mapCharacterInfo.
			if(Singleton<UserData>.Instance.TotalScore >= Singleton<GameData>.Instance.g_mapCharacterInfo[GameData.CHAR_ID.CHAR_PLUMBER].TotalCont)
			{
				ReportProgress ("ACHIEVEMENT_ID_TOTAL_PLUMBER", 100.0f);
			}
			if(Singleton<UserData>.Instance.TotalScore >= Singleton<GameData>.Instance.g_mapCharacterInfo[GameData.CHAR_ID.CHAR_RAPPER].TotalCont)
			{
				ReportProgress ("ACHIEVEMENT_ID_TOTAL_RAPPER", 100.0f);
			}
			if(Singleton<UserData>.Instance.TotalScore >= Singleton<GameData>.Instance.g_mapCharacterInfo[GameData.CHAR_ID.CHAR_SALESWOMAN].TotalCont)
			{
				ReportProgress ("ACHIEVEMENT_ID_TOTAL_SALESWOMAN", 100.0f);
			}
			// These three compare the best score, not the total, with each character's BestCount
			// value.
			if(Singleton<UserData>.Instance.BestScore >= Singleton<GameData>.Instance.g_mapCharacterInfo[GameData.CHAR_ID.CHAR_SHERIFF].BestCount)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_SHERIFF", 100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= Singleton<GameData>.Instance.g_mapCharacterInfo[GameData.CHAR_ID.CHAR_CHEERLEADER].BestCount)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_CHEERLEADER", 100.0f);
			}
			if(Singleton<UserData>.Instance.BestScore >= Singleton<GameData>.Instance.g_mapCharacterInfo[GameData.CHAR_ID.CHAR_BOXER].BestCount)
			{
				ReportProgress ("ACHIEVEMENT_ID_BEST_BOXER", 100.0f);
			}	



		}
	}

	/// <summary>
	/// Builds the image address in three steps. The selected character gives a base index, the map
	/// adds a hundreds offset, and the mode picks the file-name prefix that goes before the index
	/// and ".png".
	/// </summary>
	public static string PicUrlPath()
	{
		string result = string.Empty;

		GameData.MAP_ID mapid = Singleton<GameData>.Instance.SelectMap;
		// Stays 1, the same as the salesman, when the selected character is not listed in the
		// switch.
		int CharacterIndex = 1;		

		// 캐릭터 이미지 선정
		switch(Singleton<GameData>.Instance.SelectCharacter)
		{
		case GameData.CHAR_ID.CHAR_SALESMAN:
			CharacterIndex = 1;
			break;
			
		case GameData.CHAR_ID.CHAR_PLUMBER:
			CharacterIndex = 2;
			break;
			
		case GameData.CHAR_ID.CHAR_SHERIFF:
			CharacterIndex = 3;
			break;
			
		case GameData.CHAR_ID.CHAR_RAPPER:
			CharacterIndex = 4;
			break;
			
		case GameData.CHAR_ID.CHAR_SALESWOMAN:
			CharacterIndex = 5;
			break;
			
		case GameData.CHAR_ID.CHAR_CHEERLEADER:
			CharacterIndex = 6;
			break;
			
		case GameData.CHAR_ID.CHAR_BOXER:
			CharacterIndex = 7;
			break;
			
		case GameData.CHAR_ID.CHAR_TENNIS:
			CharacterIndex = 8;
			break;
			
		case GameData.CHAR_ID.CHAR_NUTCRACKER:
			CharacterIndex = 9;
			break;
			
		case GameData.CHAR_ID.CHAR_VAMPIRE:
			CharacterIndex = 10;
			break;
			
		case GameData.CHAR_ID.CHAR_TAEKWONDO:
			CharacterIndex = 11;
			break;
			
		case GameData.CHAR_ID.CHAR_ZEUS:
			CharacterIndex = 12;
			break;
			
		case GameData.CHAR_ID.CHAR_BEAR:
			CharacterIndex = 13;
			break;
			
		case GameData.CHAR_ID.CHAR_BUNNY:
			CharacterIndex = 14;
			break;
			
		case GameData.CHAR_ID.CHAR_ELF:
			CharacterIndex = 15;
			break;
			
		case GameData.CHAR_ID.CHAR_SPACE:
			CharacterIndex = 16;
			break;
			
		case GameData.CHAR_ID.CHAR_RUNNER:
			CharacterIndex = 17;
			break;
			
		case GameData.CHAR_ID.CHAR_DELIVERY:
			CharacterIndex = 18;
			break;
			
		case GameData.CHAR_ID.CHAR_SKELETON:
			CharacterIndex = 19;
			break;
			
		case GameData.CHAR_ID.CHAR_EXPLORER:
			CharacterIndex = 20;
			break;
			
		case GameData.CHAR_ID.CHAR_BALLERINA:
			CharacterIndex = 21;
			break;
			
		case GameData.CHAR_ID.CHAR_KUNGFU:
			CharacterIndex = 22;
			break;
			
		case GameData.CHAR_ID.CHAR_SPECIAL:
			CharacterIndex = 23;
			break;
			
		case GameData.CHAR_ID.CHAR_MAGICIAN:
			CharacterIndex = 24;
			break;
			
		case GameData.CHAR_ID.CHAR_PRINCESS:
			CharacterIndex = 25;
			break;
			
		case GameData.CHAR_ID.CHAR_HUNTER:
			CharacterIndex = 26;
			break;
			
		case GameData.CHAR_ID.CHAR_CYBORG:
			CharacterIndex = 27;
			break;
			
		case GameData.CHAR_ID.CHAR_WOLFGIRL:
			CharacterIndex = 28;
			break;
			
		case GameData.CHAR_ID.CHAR_WITCH:
			CharacterIndex = 29;
			break;
			
		case GameData.CHAR_ID.CHAR_FOOTBALL:
			CharacterIndex = 30;
			break;
			
		case GameData.CHAR_ID.CHAR_MUAYTHAI:
			CharacterIndex = 31;
			break;
			
		case GameData.CHAR_ID.CHAR_RHYTHMIC:
			CharacterIndex = 32;
			break;
			
		case GameData.CHAR_ID.CHAR_KNIGHT:
			CharacterIndex = 33;
			break;
			
		case GameData.CHAR_ID.CHAR_ALIEN:
			CharacterIndex = 34;
			break;
			
		case GameData.CHAR_ID.CHAR_TROUBADO:
			CharacterIndex = 35;
			break;
			
		case GameData.CHAR_ID.CHAR_TOMBOY:
			CharacterIndex = 36;
			break;
			
		case GameData.CHAR_ID.CHAR_CUPID:
			CharacterIndex = 37;
			break;
			
		case GameData.CHAR_ID.CHAR_SORCERER:
			CharacterIndex = 38;
			break;
			
		case GameData.CHAR_ID.CHAR_SPACECOP:
			CharacterIndex = 39;
			break;
			
		case GameData.CHAR_ID.CHAR_WIZARD:
			CharacterIndex = 40;
			break;
			
		case GameData.CHAR_ID.CHAR_SWORDMAN:
			CharacterIndex = 41;
			break;
			
		case GameData.CHAR_ID.CHAR_SANTA:
			CharacterIndex = 42;
			break;
			
		case GameData.CHAR_ID.CHAR_SURFER:
			CharacterIndex = 43;
			break;
			
		case GameData.CHAR_ID.CHAR_VOLLEYBALL:
			CharacterIndex = 44;
			break;
			
		case GameData.CHAR_ID.CHAR_SECRETAGENT:
			CharacterIndex = 45;
			break;
			
		case GameData.CHAR_ID.CHAR_FRANKENSTEIN:
			CharacterIndex = 46;
			break;
			
		case GameData.CHAR_ID.CHAR_MUMMY:
			CharacterIndex = 47;
			break;

		case GameData.CHAR_ID.CHAR_ZOMBIE:
			CharacterIndex = 48;
			break;
			
		case GameData.CHAR_ID.CHAR_BILLIONAIRE:
			CharacterIndex = 49;
			break;
			
		case GameData.CHAR_ID.CHAR_BGIRL:
			CharacterIndex = 50;
			break;
			
		case GameData.CHAR_ID.CHAR_GLADIATOR:
			CharacterIndex = 51;
			break;
			
		case GameData.CHAR_ID.CHAR_MADSCIENTIST:
			CharacterIndex = 52;
			break;
			
		case GameData.CHAR_ID.CHAR_HULA:
			CharacterIndex = 53;
			break;
			
		case GameData.CHAR_ID.CHAR_PIZZA:
			CharacterIndex = 54;
			break;
			
		case GameData.CHAR_ID.CHAR_FIREFIGHTER:
			CharacterIndex = 55;
			break;
			
		case GameData.CHAR_ID.CHAR_CAPOEIRA:
			CharacterIndex = 56;
			break;
			
		case GameData.CHAR_ID.CHAR_CHEF:
			CharacterIndex = 57;
			break;
			
		case GameData.CHAR_ID.CHAR_PAINTER:
			CharacterIndex = 58;
			break;
			
		case GameData.CHAR_ID.CHAR_ROCKER:
			CharacterIndex = 59;
			break;
			
		case GameData.CHAR_ID.CHAR_NURSE:
			CharacterIndex = 60;
			break;
			
		case GameData.CHAR_ID.CHAR_BODYBUILDER:
			CharacterIndex = 61;
			break;
			
		case GameData.CHAR_ID.CHAR_YOGA:
			CharacterIndex = 62;
			break;
			
		case GameData.CHAR_ID.CHAR_RACINGDRIVER:
			CharacterIndex = 63;
			break;
			
		case GameData.CHAR_ID.CHAR_VIKING:
			CharacterIndex = 64;
			break;
			
		case GameData.CHAR_ID.CHAR_SKATING:
			CharacterIndex = 66;
			break;
			
		case GameData.CHAR_ID.CHAR_MOUNTAINEER:
			CharacterIndex = 65;
			break;
			
		case GameData.CHAR_ID.CHAR_LUMBERJACK:
			CharacterIndex = 66;
			break;
			
		case GameData.CHAR_ID.CHAR_STEWARDESS:
			CharacterIndex = 67;
			break;
			
		case GameData.CHAR_ID.CHAR_WRESTLERS:
			CharacterIndex = 68;
			break;
			
		case GameData.CHAR_ID.CHAR_ANIMAL:
			CharacterIndex = 69;
			break;
			
		case GameData.CHAR_ID.CHAR_CONDUCTING:
			CharacterIndex = 70;
			break;
			
		case GameData.CHAR_ID.CHAR_SNOWMAN:
			CharacterIndex = 71;
			break;
			
		case GameData.CHAR_ID.CHAR_MINER:
			CharacterIndex = 72;
			break;
			
		case GameData.CHAR_ID.CHAR_ESKIMO:
			CharacterIndex = 73;
			break;
			
		case GameData.CHAR_ID.CHAR_KENDO:
			CharacterIndex = 74;
			break;
		}
		
		// For example, the boxer (7) on the jungle map becomes 107, and on the candy map 507. A
		// map not listed below adds nothing and keeps the bare character index.
		if(mapid == GameData.MAP_ID.MAP_JUNGLE)
		{
			CharacterIndex += 100;
		}
		else if(mapid == GameData.MAP_ID.MAP_SPACECITY)
		{
			CharacterIndex += 200;
		}
		else if(mapid == GameData.MAP_ID.MAP_TOWER)
		{
			CharacterIndex += 300;
		}
		else if(mapid == GameData.MAP_ID.MAP_TREE)
		{
			CharacterIndex += 400;
		}
		else if(mapid == GameData.MAP_ID.MAP_CANDY)
		{
			CharacterIndex += 500;
		}
		else if(mapid == GameData.MAP_ID.MAP_CEMETERY)
		{
			CharacterIndex += 600;
		}

		// Time attack, wave, thief and megavolt each have their own prefix. Any other mode falls
		// back to the best-score image. The index is appended as a decimal number with no padding,
		// so 7 and 507 give different lengths.
		if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK)
		{
			result = "https://s3-ap-northeast-1.amazonaws.com/pelrobex.s3.001/infinitestairs_besttime_" + CharacterIndex + ".png";
		}
		else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.WAVE)
		{
			result = "https://s3-ap-northeast-1.amazonaws.com/pelrobex.s3.001/infinitestairs_wavebest_" + CharacterIndex + ".png";
		}
		else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.THIEF)
		{
			result = "https://s3-ap-northeast-1.amazonaws.com/pelrobex.s3.001/infinitestairs_stop_" + CharacterIndex + ".png";
		}
		else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT)
		{
			result = "https://s3-ap-northeast-1.amazonaws.com/pelrobex.s3.001/infinitestairs_volt_" + CharacterIndex + ".png";
		}
		else
		{
			result = "https://s3-ap-northeast-1.amazonaws.com/pelrobex.s3.001/infinitestairs_best_" + CharacterIndex + ".png";
		}
		
		// Only returns the address as a string. Nothing is downloaded or checked here.
		return result;
	}
}
