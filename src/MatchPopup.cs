/*
 * Drives the player-versus-player match panel, filling it from the player's win and loss record,
 * the daily mission progress and the ticket count, and starting a match. updateMatchPopup
 * refreshes the whole panel when it opens and always resets it to the world tab. The tab handlers
 * flip _isActiveWorldPvp, which _startPvp reads to pick a world match by channel or a friend match
 * keyed by roomNameText. Claiming the daily reward changes user data and saves it, and the next
 * refresh reads those values back.
 */
using UnityEngine;

public class MatchPopup : MonoBehaviour
{
	public GameObject	connectPanel;
	public GameObject 	matchBg;

	public UISprite		iconSprite;
	public UISprite		iconLevelSprite;
	
	public UILabel 		nameLabel;
	public UILabel		winCountLabel;
	public UILabel		loseCountLabel;

	public UISprite		nextLevelGauge;
	public UISprite		nextLevelIcon;
	public UILabel 		nextLevelLabel;

	public GameObject 	dailyMissionComplete;

	public GameObject 	pvpStartButton;
	public GameObject 	pvpButtonTicketOn;
	public GameObject 	pvpButtonTicketOff;
	public UILabel 		pvpTicketCountLabel;
	
	public GameObject 	dailyWin;
	
	public GameObject	dailyCompleteButton;
	public GameObject	dailyCompleteButtonOff;
	public GameObject	dailyRewardEffect;

	public GameObject 	tnkVideoButton;

	public GameObject	pvpPopup;
	public GameObject	pvpFriendPopup;

	public GameObject	worldTap;
	public GameObject 	friendTap;

	/// <summary>
	/// Room name used only for friend matches; an empty string blocks starting a friend match.
	/// </summary>
	public string 		roomNameText;

	/// <summary>
	/// Set on refresh and cleared in onExit, so other code can tell whether the panel is showing.
	/// </summary>
	public bool			isActiveMatchPanel;

	/// <summary>
	/// True while the world tab is shown and false on the friend tab; it selects the branch in
	/// _startPvp.
	/// </summary>
	private bool 		_isActiveWorldPvp;

	/// <summary>
	/// Rebuilds every widget from current data, so it can be called again whenever that data
	/// changes.
	/// </summary>
	public void updateMatchPopup ()
	{
		isActiveMatchPanel = true;
		updateTnkVideo ();
		matchBg.SetActive (true);
		connectPanel.SetActive (false);

		GPGSManager.PlayerInfo info = GPGSManager.getInstance ().playerInfo;

		// The icon shown is the selected skin of the selected character.
		GameData.CharacterAniInfo charAniInfo = Singleton<GameData>.Instance.CharacterPath [Singleton<GameData>.Instance.SelectCharacter];
		iconSprite.spriteName = Singleton<GameData>.Instance.CharacterPath [Singleton<GameData>.Instance.SelectCharacter].skinList [charAniInfo.selectedSkinIndex].aniName.iconName;
		iconLevelSprite.spriteName = GPGSManager.getInstance ().getPvpLevelName (info.winCount);

		nameLabel.text		= info.name;
		winCountLabel.text	= info.winCount.ToString();
		loseCountLabel.text = info.loseCount.ToString();

		int 	dailyCount 	= Singleton<UserData>.Instance.dailyCount;
		int 	dailyMax	= GPGSManager.DAILY_MISSION_COUNT;

		// Both claim buttons start hidden, and at most one is turned back on by the branches
		// below.
		dailyCompleteButton.SetActive 	(false);
		dailyCompleteButtonOff.SetActive(false);

		// Once the daily win target is reached, the gauge is either full with a claim button or,
		// if the reward was already taken, emptied with the win counter hidden.
		if (dailyCount >= dailyMax) {
			nextLevelLabel.enabled		= false;
			dailyMissionComplete.SetActive (true);
			nextLevelGauge.fillAmount	= 1f;

			if (Singleton<UserData>.Instance.isDailyComplete) {
				nextLevelGauge.fillAmount	= 0f;
				dailyWin.SetActive (false);
			} else {
				nextLevelLabel.text		= dailyMax + "/" + dailyMax;
				dailyCompleteButton.SetActive (true);
			}
			
			// At the target the icon shows the top level rather than the next one.
			nextLevelIcon.spriteName	= GPGSManager.getInstance ().getPvpLevelName (GPGSManager.MAX_PVP_LEVEL);
		} else {
			nextLevelLabel.enabled		= true;
			dailyMissionComplete.SetActive (false);
			dailyWin.SetActive (true);
			int nowLevel = GPGSManager.getInstance ().getPvpLevel (info.winCount);

			string sNextLabel = dailyCount+"/"+dailyMax;

			// The gauge fills in proportion, for example 3 wins of 5 give 0.6.
			nextLevelGauge.fillAmount	= (float)dailyCount/(float)dailyMax;
			nextLevelLabel.text			= sNextLabel;
			// The icon names the level after the current one, so level 2 shows "ui_pvp_level3".
			nextLevelIcon.spriteName	= "ui_pvp_level"+(nowLevel+1);

			dailyCompleteButtonOff.SetActive (true);
		}

		pvpTicketCountLabel.text	= Singleton<UserData>.Instance.pvpTicketCount.ToString();

		_activeWorldPopup ();
		_updatePvpButton ();
	}

	/// <summary>
	/// Switches the ticket markers and the start button's sprite so the button looks disabled when
	/// no tickets are left.
	/// </summary>
	void _updatePvpButton ()
	{
		if (Singleton<UserData>.Instance.pvpTicketCount > 0) {
			pvpButtonTicketOn.SetActive 	(true);
			pvpButtonTicketOff.SetActive 	(false);

			pvpStartButton.GetComponent<UISprite> ().spriteName = "ui_pvp_start_button";
		} else {
			pvpButtonTicketOn.SetActive 	(false);
			pvpButtonTicketOff.SetActive 	(true);

			pvpStartButton.GetComponent<UISprite> ().spriteName = "ui_pvp_start_button_off";
		}
	}

	/// <summary>
	/// Claims the daily reward: it sets the completion flag, adds the coins, refreshes the coin
	/// display and stores today's day index with the flag before saving, so a later refresh shows
	/// the claimed state.
	/// </summary>
	public void onDailyMissionButton ()
	{
		dailyMissionComplete.SetActive			(true);
		dailyCompleteButton.SetActive 			(false);
		dailyCompleteButtonOff.SetActive		(false);

		Singleton<UserData>.Instance.isDailyComplete = true;
		Singleton<UserData>.Instance.coinCount	+= GPGSManager.DAILY_MISSION_REWARD;
		Singleton<UserData>.Instance.updateCoinCount ();
		
		nextLevelLabel.enabled					= false;
		dailyWin.SetActive (false);

		nextLevelGauge.fillAmount	= 0f;
		
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateCoin ();
		int dayIndex = Singleton<GameData>.Instance.getNowDay();
		Singleton<SaveData>.Instance.setData (SaveData.SAVE_DATA.DAILY_COMPLETE_DATE, dayIndex.ToString());
		Singleton<SaveData>.Instance.setData (SaveData.SAVE_DATA.IS_DAILY_COMPLETE, Singleton<UserData>.Instance.isDailyComplete.ToString());
		Singleton<SaveData>.Instance.updateSaveData ();

		dailyRewardEffect.SetActive (true);
	}

	public void onStartPVP ()
	{
		_startPvp (0);
	}

	public void onStartPVPHard ()
	{
		_startPvp (1);
	}

	/// <summary>
	/// Does nothing without a ticket, or on the friend tab while the room name is empty. It closes
	/// this panel before showing the match panel.
	/// </summary>
	void _startPvp (int channel)
	{
		if (Singleton<UserData>.Instance.pvpTicketCount > 0) {
			if (_isActiveWorldPvp || (!_isActiveWorldPvp && roomNameText != string.Empty)) {
				onExit ();
				Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().matchGamePanel.SetActive(true);
				
				if (_isActiveWorldPvp) {
					GPGSManager.getInstance ().startQuickGame ((uint)channel);
					Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().matchGamePanel.GetComponent<PvpInfoPopup>().updatePopup(string.Empty);
				} else {
					// Both friends enter the same room name, so they get the same number here.
					// World matches pass their channel instead: 0, or 1 for the hard match.
					uint hashCode = Singleton<GameData>.Instance.textToUInt (roomNameText);
					GPGSManager.getInstance ().startQuickGame (hashCode);
					Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().matchGamePanel.GetComponent<PvpInfoPopup>().updatePopup(roomNameText);
				}
			}
		}
	}

	/// <summary>
	/// The video button is offered only while the ad is loaded, tickets are below the maximum and
	/// the video reward has not been taken; the start button moves right to x 95 to make room
	/// beside it, and back to center otherwise.
	/// </summary>
	public void updateTnkVideo ()
	{
		if (Singleton<UserData>.Instance.isLoadTnk && Singleton<UserData>.Instance.pvpTicketCount < GPGSManager.MAX_PVP_TICKET && Singleton<UserData>.Instance.isGetRewardVideo == false) {
			tnkVideoButton.SetActive (true);
			pvpStartButton.transform.localPosition = new Vector3 (95f, -360f);
		}
		else {
			tnkVideoButton.SetActive (false);
			pvpStartButton.transform.localPosition = new Vector3 (0f, -360f);
		}

		pvpTicketCountLabel.text	= Singleton<UserData>.Instance.pvpTicketCount.ToString();
		_updatePvpButton ();
	}

	public void showTnkVideo ()
	{
		TnkAd.Plugin.Instance.showVideoAd ("infinitestairs_video");
	}

	/// <summary>
	/// Selecting a tab swaps both tab sprites, the background and the visible sub-panel together.
	/// </summary>
	void _activeWorldPopup()
	{
		_isActiveWorldPvp = true;
		worldTap.GetComponent<UISprite> ().spriteName = "ui_world_tap";
		friendTap.GetComponent<UISprite> ().spriteName = "ui_friend_tap_off";
		matchBg.GetComponent<UISprite> ().spriteName = "ui_world_bg";
		pvpPopup.SetActive (true);
		pvpFriendPopup.SetActive (false);
	}

	void _activeFriendPopup()
	{
		_isActiveWorldPvp = false;
		worldTap.GetComponent<UISprite> ().spriteName = "ui_world_tap_off";
		friendTap.GetComponent<UISprite> ().spriteName = "ui_friend_tap";
		matchBg.GetComponent<UISprite> ().spriteName = "ui_friend_bg";
		pvpPopup.SetActive (false);
		pvpFriendPopup.SetActive (true);
		// The friend panel is refreshed each time its tab opens.
		pvpFriendPopup.GetComponent<FriendPvpManager>().updateFriendPvp();
	}

	public void onTapWorldPvp ()
	{
		_activeWorldPopup ();
	}

	public void onTapFriendPvp ()
	{
		_activeFriendPopup ();
	}

	/// <summary>
	/// Hides the whole panel object and clears the active flag.
	/// </summary>
	public void onExit ()
	{
		isActiveMatchPanel = false;
		gameObject.SetActive (false);
	}
}
