// Missions, attendance, unlocks, purchases, ads and offerwalls (jobs 23-30), driven by the start's taps.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the game and then changes saved or live values, such as dates, counts and the
/// billing flag, to reach one reward path. It then checks the popups, the live fields and
/// Saved(...) together. Tests that change process-wide settings (environment variables,
/// AndroidActivity.BillingPaid, TnkAd.Plugin.Points) put them back in finally blocks, so later
/// tests are not affected.
/// </summary>
public class RewardTests : GameTest
{
	const string Failed = "[Android] AndroidMessageBoxWithLanguage 1 5";	// en, PURCHASE_FAILED

	/// <summary>
	/// This counts non-overlapping matches as the number of pieces minus one. For example, "a true
	/// b true" split on "true" gives 3 pieces, so the count is 2. Empty text gives 0.
	/// </summary>
	static int Count (string text, string part) => text.Split(part).Length - 1;
	/// <summary>
	/// This is read again on each use, so it follows the UI object after a restart.
	/// </summary>
	static UISpriteMgr UI => Game.UIMgr.GetComponent<UISpriteMgr>();

	[Fact]
	public void DailyMissionsOpenTheMysteryBox ()
	{
		Start();
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.MISSION_DAILY_IS_GET_REWARD, "True");	// claimed on an earlier day
		// A claimed reward together with a complete date of 0 makes the next Start() treat today
		// as a new day, which replaces the mission set.
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.MISSION_DAILY_COMPLETE_DATE, "0");
		Singleton<SaveData>.Instance.updateSaveData();
		Start();	// the new day's set replaces the old one
		Assert.Single(User.dailyMissionDataList);
		Assert.Equal(Game.getNowDay(), User.missionDailyCompleteDate);
		Do("tap GameMgr onMissionButtonTouch", "tap MissionManager onSelectGetReward");
		Assert.True(Find("MissionUI").activeSelf);	// not done yet: the claim does nothing
		Assert.Equal(0, User.missionDailyCompleteCount);
		Do("tap MissionManager onSelectCloseButton");
		// Setting progress to 998 of 1000 means the 2 stairs run below complete the mission.
		User.setDailyMissionData(0, GameData.DAILY_MISSION_TYPE.TOTAL, GameData.CHAR_ID.CHAR_SALESMAN, 0, 998, 1000);
		Run(2);
		Do("tap GameMgr onExitButtonTouch", "tap GameMgr onMissionButtonTouch");
		Assert.True(Find("missionDailyCell1").GetComponent<DailyMissionCellManager>().completeText.activeSelf);
		Do("tap MissionManager onSelectGetReward");
		Assert.False(Find("MissionUI").activeSelf);
		Assert.True(Find("MysteryBoxPopupUI").activeSelf);
		Assert.Equal("1", Saved(SaveData.SAVE_DATA.MISSION_DAILY_COMPLETE_COUNT));
		Assert.Equal("True", Saved(SaveData.SAVE_DATA.MISSION_DAILY_IS_GET_REWARD));
		// The first reward is a locked character, now owned; the rest of the queue is kept.
		Assert.Equal(2, User.getHaveCharacterAmount());
		Assert.Equal(2, Count(Saved(SaveData.SAVE_DATA.USER_CHARACTER), "true"));
		// The queue of mystery items keeps 9 entries after the first item is handed out.
		Assert.Equal(9, Saved(SaveData.SAVE_DATA.MYSTERY_ITEM_LIST).Split(',').Length);
		Do("tap MysteryBoxManager onSelectClosePopup", "tap GameMgr onMissionButtonTouch", "tap MissionManager onSelectGetReward");
		Assert.Equal("1", Saved(SaveData.SAVE_DATA.MISSION_DAILY_COMPLETE_COUNT));	// once a day
		// Clearing the date and sending SetDifferentTime false makes the session act as if a day
		// has passed, so the reward button comes back.
		User.missionDailyCompleteDate = 0;	// the next day comes in this session: its reward can be claimed again
		Do("tap MissionManager onSelectCloseButton", "tap Setup SetDifferentTime false", "tap GameMgr onMissionButtonTouch");
		Assert.True(Find("missionDailyRewardButton").activeSelf);
	}

	[Fact]
	public void LevelMissionPaysItsGems ()
	{
		Start();
		// The TOTAL mission starts at 498, so a run of 2 brings it to 500/500.
		User.updateMissionData(GameData.MISSION_TYPE.TOTAL, 0, 498);
		Run(2);
		Do("tap GameMgr onExitButtonTouch", "tap GameMgr onMissionButtonTouch", "tap MissionManager onSelectMissionLevel");
		Do("tap missionLevelList0 onSelectRewardButton");	// BEST 0/3: nothing to claim
		Assert.Equal(0, User.gemCount);
		Assert.Equal("500/500", Find("missionLevelList1").GetComponent<MissionCellManager>().gaugeLabel.text);
		Do("tap missionLevelList1 onSelectRewardButton");
		Assert.Equal("50", Saved(SaveData.SAVE_DATA.GEM_COUNT));
		// Claiming the reward moves the level of entry "1" on and sets its progress to 0. The
		// level label then reads 2.
		Assert.Contains("\"1\":\"1/0\"", Saved(SaveData.SAVE_DATA.MISSION_LEVEL));
		Assert.Equal("2", Find("missionLevelList1").GetComponent<MissionCellManager>().levelLabel.text);
		Do("tap missionLevelList1 onSelectRewardButton");	// level 2 not reached: no second payment
		Assert.Equal(50, User.gemCount);
	}

	[Fact]
	public void UnpaidPurchaseEndsInPurchaseFailed ()
	{
		Start();
		Do("tap GameMgr onGemBgButtonTouch", "tap GemShopManager onSelectBuyGemItem3", "wait 10");
		// The shop's fourth button logs item index 2. With no payment the flow ends in the failure
		// message, no gems are added and no INAPP record is made.
		Assert.Contains("[Android] AndroidBuyItem 2", Output);
		Assert.Contains(Failed, Output);
		Assert.Equal(0, User.gemCount);
		Assert.DoesNotContain("INAPP", Output);
		Assert.False(Find("GemShopUI").GetComponent<GemShopManager>().isShowConnectPanel);
	}

	[Fact]
	public void PaidPurchaseAddsGemsAndResetsMissions ()
	{
		// The listener on port 0 gets a free port from the system and then lets go of it, so
		// GameServer can bind that port.
		var port = new TcpListener(IPAddress.Loopback, 0);
		port.Start();
		var server = new GameServer(((IPEndPoint)port.LocalEndpoint).Port, Path.Combine(AppContext.BaseDirectory, "coupons.tsv"));
		port.Stop();
		server.VerifiesReceipts = true;
		server.Start();
		// The game finds the local server through this variable, so the purchase receipt goes to
		// the server for checking.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
		Start();
		User.updateMissionData(GameData.MISSION_TYPE.TOTAL, 3, 10);
		AndroidActivity.BillingPaid = true;
		try
		{
			Do("tap GameMgr onGemBgButtonTouch", "tap GemShopManager onSelectBuyGemItem2", "wait 10");
			Do("tap GemShopManager onSelectCloseButton", "tap GameMgr onMissionButtonTouch", "tap MissionManager onSelectInitMissionButton", "wait 10");
		}
		finally { AndroidActivity.BillingPaid = false; server.Stop(); }
		Assert.Equal("720", Saved(SaveData.SAVE_DATA.GEM_COUNT));
		Assert.Contains("\"1\":\"0/0\"", Saved(SaveData.SAVE_DATA.MISSION_LEVEL));
		// Two completion messages are expected, one for each of the two purchase steps. The
		// mission reset sets entry "1" back to "0/0".
		Assert.Equal(2, Count(Output, "[Android] AndroidMessageBoxWithLanguage 1 4"));	// PURCHASE_COMPLETE
		Assert.DoesNotContain(Failed, Output);
	}

	[Fact]
	public void AttendancePaysEachDayOnce ()
	{
		Start(closeAttendance: false);
		Assert.True(Find("AttendPopupUI").activeSelf);
		// The first attendance day pays 1000 coins.
		Assert.Equal("1000", Saved(SaveData.SAVE_DATA.COIN_COUNT));
		Do("tap AttendPopupManager onSelectClosePopup");
		Start(closeAttendance: false);	// same day
		Assert.False(Find("AttendPopupUI").activeSelf);
		Assert.Equal(1000, User.coinCount);
		// A date of 0 makes the next start count as another day: the count goes to 2 and 50 gems
		// are paid.
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.ATTEND_DATE, "0");	// as if last seen on another day
		Singleton<SaveData>.Instance.updateSaveData();
		Start(closeAttendance: false);
		Assert.Equal("2", Saved(SaveData.SAVE_DATA.ATTEND_COUNT));
		Assert.Equal("50", Saved(SaveData.SAVE_DATA.GEM_COUNT));
		Assert.True(Find("attendList0.on").activeSelf);
		Assert.False(Find("attendList1.dayText").activeSelf);
		Assert.True(Find("attendList2.dayText").activeSelf);
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.ATTEND_DATE, "0");
		// Setting the count to 6 makes this start day 7.
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.ATTEND_COUNT, "6");
		Singleton<SaveData>.Instance.updateSaveData();
		Start(closeAttendance: false);	// day 7: no coins or gems, a mystery box on close
		Assert.Equal(1000, User.coinCount);
		Assert.Equal(50, User.gemCount);
		Do("back");
		Assert.True(Find("MysteryBoxPopupUI").activeSelf);
		Assert.Equal(2, User.getHaveCharacterAmount());
		Do("back");
		Assert.False(Find("MysteryBoxPopupUI").activeSelf);
	}

	[Fact]
	public void UnlockPopupsFollowOneAnother ()
	{
		Start();
		// With a total of 9999 and a best of 400, a run of 1 reaches 10000 and opens the chain of
		// unlock popups: modes, then hard mode, then the characters.
		User.TotalScore = 9999;
		User.BestScore = 400;
		Run(1);
		Assert.True(Game.isActiveUnlockPopup);	// modes
		Assert.Equal("ui_popup_mode_lock", UI.UnlockPopupBg.spriteName);
		Assert.Contains("\"" + (int)GameData.ICON_ID.UNLOCK_MODE + "\":true", Saved(SaveData.SAVE_DATA.ICON_NEW));
		Assert.True(Game.CharacterPath[GameData.CHAR_ID.CHAR_FOOTBALL].isActive);
		Do("tap UIMgr onCloseUnlockPopup");	// then hard mode
		Assert.True(UI.unlockPopupMode.activeSelf && UI.Popup.activeSelf);
		Assert.True(User.iconDictionary[GameData.ICON_ID.UNLOCK_MODE_HARD]);
		Do("tap UIMgr onCloseUnlockCharacterPopup");	// then each character, one a close
		Assert.True(User.charDictionary[GameData.CHAR_ID.CHAR_CHEERLEADER]);
		// The closes are capped at 30, so a popup that never closes fails the check instead of
		// looping.
		for (int i = 0; i < 30 && UI.Popup.activeSelf; i++) Do("tap UIMgr onCloseUnlockCharacterPopup");
		Assert.False(UI.Popup.activeSelf);
		// Every character unlocked by the chain is also written to the save data.
		Assert.Equal(User.getHaveCharacterAmount(), Count(Saved(SaveData.SAVE_DATA.USER_CHARACTER), "true"));
	}

	[Fact]
	public void ModesUnlockAtTenThousandStairsAndHardAtBest400 ()
	{
		Start();
		User.TotalScore = 9998;
		User.BestScore = 399;
		Run(1);
		// A total of 9999 is one short, so nothing unlocks and no popup shows.
		Assert.False(User.iconDictionary[GameData.ICON_ID.UNLOCK_MODE]);
		Assert.False(Game.isActiveUnlockPopup);
		Run(1);
		Assert.Equal(10000, User.TotalScore);
		Assert.True(User.iconDictionary[GameData.ICON_ID.UNLOCK_MODE]);
		Do("tap UIMgr onCloseUnlockPopup");
		// The best stays at 399 after runs of 1, so hard mode stays locked even though the modes
		// are now open.
		Assert.False(User.iconDictionary[GameData.ICON_ID.UNLOCK_MODE_HARD]);
	}

	[Fact]
	public void RewardedVideoPaysGems ()
	{
		Start();
		ResultPopupManager result = Find("OverUI").GetComponent<ResultPopupManager>();
		for (int i = 0; i < 4; i++) Run(1);
		Assert.False(result.unityAdsPanel.activeSelf);	// not offered before the fifth run
		Run(1);
		// The video panel appears after the fifth run, and watching the video pays 20 gems.
		Assert.True(result.unityAdsPanel.activeSelf);
		Do("tap GameMgr onShowUnityAdsButton");
		Assert.Contains("[UnityAds] Show", Output);
		Assert.Equal("20", Saved(SaveData.SAVE_DATA.GEM_COUNT));
		Assert.False(result.unityAdsPanel.activeSelf);
	}

	[Fact]
	public void InterstitialComesBeforeTheResultAndIsPaced ()
	{
		const string ad = "[Android] AndroidShowInterstitial";
		Start();
		for (int i = 0; i < 3; i++) Run(1);
		Assert.DoesNotContain(ad, Output);
		Run(1);	// fourth run
		// The interstitial is logged before the result sound of the fourth run, so the ad comes
		// first.
		Assert.True(Output.IndexOf(ad) < Output.LastIndexOf("play score_normal"));
		Assert.True(Find("OverUI").activeSelf);
		Assert.False(UI.waitPopup.activeSelf);
		for (int i = 0; i < 5; i++) Run(1);	// five more within 45 s: none
		Assert.Equal(1, Count(Output, ad));
		Do("wait 20");
		Run(1);
		Assert.Equal(1, Count(Output, ad));
		// After the wait, the next run shows the InMobi interstitial, not a second one from the
		// first network.
		Assert.Contains("[Android] AndroidShowInMobiInterstitial", Output);	// the networks take turns
	}

	[Fact]
	public void OfferwallsCreditTheirIncrease ()
	{
		Environment.SetEnvironmentVariable("DEVICE_LANGUAGE", "ko");	// Tnk serves Korean devices
		Start();
		// Points are reset in finally, so later tests start with no offerwall balance.
		TnkAd.Plugin.Points = 150;
		try { Do("tap GameMgr onGemBgButtonTouch", "tap GemShopManager showOfferwall1"); }
		finally { TnkAd.Plugin.Points = 0; }
		Assert.Contains("[TnkAd] popupAdList COIN", Output);
		Assert.Equal("150", Saved(SaveData.SAVE_DATA.GEM_COUNT));
		Assert.Equal("150", Saved(SaveData.SAVE_DATA.COIN_INCENTIVE));
		Do("tap Setup SetValuePotion id", "tap Setup SetTapjoy id", "tap GameMgr onGemBgButtonTouch", "tap GemShopManager showOfferwall2", "tap GemShopManager showOfferwall3");
		Assert.True(UI.CoinShopAndroidFree3.activeSelf);	// a free row for each of the three
		Assert.Contains("[Android] AndroidShowTapjoyOfferwall", Output);
		Assert.Contains("[Android] AndroidOpenValuepotionOfferwall", Output);
		Do("tap Setup UpdateTapjoyCoin 300", "tap Setup UpdateValuePotionGem 40", "tap Setup UpdateValuePotionGem 40");
		Assert.Equal(1300, User.coinCount);	// attendance 1000 + 300
		// ValuePotion sends the same total of 40 twice, and only the increase is credited: 150 +
		// 40 = 190 gems.
		Assert.Equal("190", Saved(SaveData.SAVE_DATA.GEM_COUNT));	// the repeated total adds nothing
		Assert.Equal("300", Saved(SaveData.SAVE_DATA.TAPJOY_INCENTIVE));
	}
}
