/*
 * Sends game events and player totals to the Android plugin as category, action and label strings
 * through one shared instance. Each public method builds its label from its argument or from
 * UserData's current values, then hands it to _send, which logs any exception instead of letting
 * it reach the caller.
 */
using UnityEngine;

/// <summary>
/// Sends game events to the analytics of the Android activity.
/// </summary>
public class AnalyticsEventManager
{
	private static AnalyticsEventManager _instance = null;

	/// <summary>
	/// Creates the instance on the first call and returns that same one afterwards.
	/// </summary>
	public static AnalyticsEventManager getInstance ()
	{
		if (_instance == null) {
			_instance = new AnalyticsEventManager ();
		}
		return _instance;
	}

	// Fire and forget: a failure is only logged, because some events are sent during UISpriteMgr.Start.
	private void _send (string category, string action, string label)
	{
		try {
			AndroidPluginManager.GetInstance ().AndroidSendAnalyticsEvent (category, action, label);
		} catch (System.Exception e) {
			Debug.Log ("Analytics " + category + "/" + action + " failed: " + e.Message);
		}
	}

	public void sendAnalyticsUseGem (GameData.ANALYTICS_USE_GEM item)
	{
		_send ("gem", "use", item.ToString ());
	}

	public void sendSelectedCharacter (GameData.CHAR_ID charID)
	{
		_send ("play", "character", charID.ToString ());
	}

	public void sendNowScore (GameData.MODE_ID mode, int score)
	{
		// The action carries the lowercased mode name, so TIME_ATTACK with score 1234 sends action
		// "score_time_attack" and label "1234".
		_send ("play", "score_" + mode.ToString ().ToLower (), score.ToString ());
	}

	public void sendDailyMissionReward ()
	{
		_send ("mission", "daily_reward", Singleton<UserData>.Instance.missionDailyCompleteCount.ToString ());
	}

	public void sendAnalyticsCoin ()
	{
		_send ("user", "coin", Singleton<UserData>.Instance.coinCount.ToString ());
	}

	public void sendAnalyticsGem ()
	{
		_send ("user", "gem", Singleton<UserData>.Instance.gemCount.ToString ());
	}

	public void sendAnalyticsHaveCharacters ()
	{
		_send ("user", "have_characters", Singleton<UserData>.Instance.getHaveCharacterAmount ().ToString ());
	}

	public void sendAnalyticsHavePets ()
	{
		// PET_EMPTY, PET_NON and PET_MAX are not pets.
		int count = 0;
		// Counts only the pets whose info has isGet set, so pets that are listed but not owned add
		// nothing.
		foreach (GameData.PET_ID petID in Singleton<UserData>.Instance.petDictionary.Keys) {
			if (petID != GameData.PET_ID.PET_EMPTY && petID != GameData.PET_ID.PET_NON && petID != GameData.PET_ID.PET_MAX
				&& Singleton<UserData>.Instance.getPetInfo (petID).isGet) {
				count++;
			}
		}
		_send ("user", "have_pets", count.ToString ());
	}

	public void sendAnalyticsTotalCount ()
	{
		_send ("user", "total_count", Singleton<UserData>.Instance.TotalScore.ToString ());
	}
}
