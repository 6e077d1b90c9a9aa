// Shell jobs: mode choice, settings and language, pause, back key, exit, Android callbacks; save/load rules.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// These tests cover the shell around a run. Most of them check a setting or a saved value again
/// after a second Start(), or after an Android callback sent through the Setup object.
/// </summary>
public class ShellTests : GameTest
{
	static GameMgr Mgr => Game.GameMgr.GetComponent<GameMgr>();
	static UISpriteMgr UI => Game.UIMgr.GetComponent<UISpriteMgr>();
	/// <summary>
	/// The title sprite carries a language suffix, so it shows which language the last start chose.
	/// </summary>
	static string TitleSprite => UI.mainTitle.spriteName;

	[Fact]
	public void ChoosingAModeSavesIt ()
	{
		Start();
		Do("tap GameMgr onSelectModeButtonLockTouch");
		PopupLockManager popup = Mgr.UIPopupLockPanel.GetComponent<PopupLockManager>();
		Assert.True(popup.gameObject.activeInHierarchy);
		// A new player has 0 of the 10000 stairs needed to unlock the modes.
		Assert.Equal("0/10000", popup.popupLockGaugeLabel.text);
		Do("tap PopupLockManager onExitPopup");
		Assert.False(Game.isActiveLockPopup);
		Do("tap GameMgr onSelectModeButtonTouch", "tap SelectModeManager onSelectModeLeftButtonTouch");
		SelectModeManager select = UI.SelectModeUI.GetComponent<SelectModeManager>();
		// Going left from NORMAL wraps round to HARD, which is locked: its select button is hidden
		// and the label shows a best of 400.
		Assert.Equal(GameData.MODE_ID.HARD, Game.SelectMode);
		Assert.False(select.ModeSelect.activeSelf);
		Assert.Equal("400", select.ModeSelectLabel.text);
		// Three right taps from HARD reach WAVE, and WAVE is saved as "2".
		Do("tap SelectModeManager onSelectModeRightButtonTouch", "tap SelectModeManager onSelectModeRightButtonTouch", "tap SelectModeManager onSelectModeRightButtonTouch");
		Assert.Equal("ui_mode_wave", UI.selectModeIcon.GetComponent<UISprite>().spriteName);
		Do("tap SelectModeManager onModeSelectButtonTouch");
		Assert.Equal(GameData.UI_SCENE.UI_START, Game.UIScene);
		Assert.Equal(GameData.MODE_ID.WAVE, User.selectedModeID);
		Assert.Equal("2", Saved(SaveData.SAVE_DATA.SELECTED_MODE));
	}

	[Fact]
	public void SettingsOutliveARestartAndTheDeviceLanguagePicksTheTitle ()
	{
		Start();
		Assert.Equal("ui_main_title_en", TitleSprite);
		Do("tap GameMgr onSettingButtonTouch");
		// Each toggle is tapped once, so music, sound and vibration are off and swap is on. These
		// values must still hold after the restart below.
		foreach (string button in new[] { "Music", "Sound", "Vibration", "Swap" })
			Do("tap SettingManager on" + button + "ButtonTouch");
		Assert.False(UI.BgmSound.audio.isPlaying);
		Do("tap SettingManager onSendEmailTouch", "tap SettingManager onExitButtonTouch");
		Assert.Contains("[Android] AndroidSendEmail", Output);
		Assert.Equal(GameData.UI_SCENE.UI_START, Game.UIScene);
		Environment.SetEnvironmentVariable("DEVICE_LANGUAGE", "ko");
		Start();
		Assert.False(Game.Music || Game.Sound || Game.Vibration);
		Assert.True(User.bSwap);
		Assert.Equal("ui_main_title_ko", TitleSprite);
		Do("tap GameMgr onSelectModeButtonTouch");
		Assert.Equal("name_normalmode_ko", UI.SelectModeUI.GetComponent<SelectModeManager>().ModeName.GetComponent<tk2dSprite>().spriteName);
	}

	[Fact]
	public void PauseFreezesTheRunAndHomeDiscardsIt ()
	{
		Start();
		Do("tap GameMgr onPlayButtonTouch");
		Climb(5);
		// With time stopped (timeScale 0), a wait of 10 during the pause does not end the run.
		Do("tap GameMgr onPauseButtonTouch", "wait 10");
		Assert.Equal(GameData.UI_SCENE.UI_PAUSE, Game.UIScene);
		Assert.True(UI.PauseUI.activeInHierarchy);
		Assert.Equal(0f, Time.timeScale);
		Do("tap PauseManager onResumeButtonTouch");
		Assert.Equal(GameData.UI_SCENE.UI_GAMEING, Game.UIScene);
		Climb(2);
		Assert.Equal(7, Game.StaircaseCount);
		// Putting the app in the background also pauses the run. Home then throws the run away:
		// the stairs go to 0, the best is not saved and time runs again.
		FrameLoop.ApplicationPause(true);
		Do("wait 1");
		Assert.Equal(GameData.UI_SCENE.UI_PAUSE, Game.UIScene);
		Do("tap PauseManager onHomeButtonTouch");
		Assert.Equal(GameData.UI_SCENE.UI_START, Game.UIScene);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, Game.StaircaseCount);
		Assert.Equal(0, User.BestScore);
	}

	[Fact]
	public void BackKeyGoesBackOneStep ()
	{
		Start();
		Do("tap GameMgr onSelectModeButtonLockTouch", "back");
		Assert.False(Mgr.UIPopupLockPanel.activeSelf);
		Do("tap GameMgr onShopButtonTouch", "back");
		Assert.Equal(GameData.UI_SCENE.UI_START, Game.UIScene);
		Do("tap GameMgr onSelectModeButtonTouch", "tap SelectModeManager onSelectModeRightButtonTouch", "back");
		Assert.Equal(GameData.UI_SCENE.UI_START, Game.UIScene);
		Assert.Equal(GameData.MODE_ID.NORMAL, Game.SelectMode);
		Do("back");
		Assert.Equal(GameData.UI_SCENE.UI_EXIT, Game.UIScene);
		Do("back");
		Assert.Equal(GameData.UI_SCENE.UI_START, Game.UIScene);
		User.BestScore = 100;	// the cheerleader's unlock: its popup comes with the next result
		Do("tap GameMgr onPlayButtonTouch");
		Climb(1);
		Do("back");
		Assert.Equal(GameData.UI_SCENE.UI_PAUSE, Game.UIScene);
		Do("back");
		Assert.Equal(GameData.UI_SCENE.UI_GAMEING, Game.UIScene);
		Assert.Equal(1f, Time.timeScale);
		// The run fails while idle. Back on the result screen first closes the cheerleader unlock
		// popup, and the scene stays UI_OVER.
		Do("wait 10", "back");
		Assert.Equal(GameData.UI_SCENE.UI_OVER, Game.UIScene);
		Assert.True(User.charDictionary[GameData.CHAR_ID.CHAR_CHEERLEADER]);
		Assert.False(UI.Popup.activeSelf);
		Do("back");
		Assert.Equal(GameData.UI_SCENE.UI_START, Game.UIScene);
	}

	[Fact]
	public void ExitAsksFirstThenQuits ()
	{
		Start();
		Do("back");
		Assert.True(UI.ExitUI.activeInHierarchy);
		Do("tap ExitManager onSelectNoButton");
		Assert.Equal(GameData.UI_SCENE.UI_START, Game.UIScene);
		Assert.False(FrameLoop.QuitRequested);
		// "No" prepares the closing ad, so the next back shows it; the Android host may ask too.
		Do("back");
		Assert.Contains("[TnkAd] showInterstitialAd infinitestairs_close", Output);
		Do("tap Setup showExitPopup x", "tap ExitManager onSelectYesButton", "wait 1");
		Assert.True(FrameLoop.QuitRequested);
		// Signed in, so the progress went to the cloud save first.
		Assert.StartsWith("userid", File.ReadAllText(Path.Combine(CloudDir, "saves", "infinitestairs_savedata.desc")));
	}

	[Fact]
	public void AndroidCallbacksReachTheGame ()
	{
		Start();
		Assert.Contains("[Android] AndroidPublicKey YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY", Output);
		Assert.Contains("[GoogleAnalytics] StartSession", Output);
		Do("tap Setup SetDeviceID device-7", "tap Setup completeBuyCoin 2", "tap Setup completeBuyCoin 9");
		Assert.Equal("device-7", User.uuid);
		// The start already paid 1000 coins for attendance, so the two coin callbacks add 6000
		// between them to reach 7000.
		Assert.Equal(7000, User.coinCount);
		Assert.Equal("7000", Saved(SaveData.SAVE_DATA.COIN_COUNT));
		Do("tap Setup StopSound x");
		Assert.False(UI.BgmSound.audio.isPlaying);
		Do("tap Setup ResumeSound x");
		Assert.True(UI.BgmSound.audio.isPlaying);
		Do("tap Setup SetDifferentTime true", "tap Setup networkConnect false");
		// SetDifferentTime true writes today as the daily mission date. networkConnect false
		// clears the connection flag.
		Assert.Equal(Game.getNowDay().ToString(), Saved(SaveData.SAVE_DATA.MISSION_DAILY_COMPLETE_DATE));
		Assert.False(Game.isConnectedNetwork);
		FrameLoop.ApplicationPause(false);
		Assert.Contains("[Android] AndroidUpdateProvidedPet", Output);
		Do("tap Setup UnlockPet 0");
		Assert.Equal("1/0", User.petDictionary[GameData.PET_ID.PET_RAIKY]);
	}

	[Fact]
	public void ProgressSurvivesARestart ()
	{
		Start();
		Do("tap GameMgr onPlayButtonTouch");
		Climb(30);
		// The side tapped depends on the turn flag of the next block. The best stays at 30, so
		// this tap ends the run rather than climbing.
		Do("tap GameMgr " + (Mgr.Stage.GetComponent<StageMgr>().listStageBlock[Game.StaircaseCount].turn ? "onRightButtonTouch" : "onLeftButtonTouch"), "wait 3");
		int coins = User.coinCount;
		Assert.True(coins > 0);
		User.updateCharUnlock(GameData.CHAR_ID.CHAR_FOOTBALL);
		Start();
		Assert.Equal(coins, User.coinCount);
		Assert.Equal(30, User.BestScore);
		Assert.True(User.charDictionary[GameData.CHAR_ID.CHAR_FOOTBALL]);
	}

	[Fact]
	public void ANewPlayerStartsWithTheDefaults ()
	{
		Start();
		Assert.Equal(new[] { GameData.CHAR_ID.CHAR_SALESMAN }, User.charDictionary.Where(c => c.Value).Select(c => c.Key));
		Assert.Equal(1, User.ThiefScore);
		// A new player has only the salesman, a thief stage of 1, every pet at "0/0" and an invite
		// code of "-1".
		Assert.All(Enum.GetValues<GameData.PET_ID>(), p => Assert.Equal("0/0", User.petDictionary[p]));
		Assert.Equal("-1", User.inviteCode);
		Assert.NotEqual("", GPGSManager.getInstance().playerInfo.userID);
		// The sign-in user ID is not empty and is written to the save data.
		Assert.Equal(GPGSManager.getInstance().playerInfo.userID, Saved(SaveData.SAVE_DATA.GPGS_USER_ID));
	}

	[Fact]
	public void TheDeviceLanguageSetsTheAppLanguage ()
	{
		Start();
		foreach (var (device, expected) in new[] { ("ko-KR", LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN), ("ja", LanguageMgr.LANGUAGE_TYPE.LANGUAGE_JAPANESE),
			("zh-Hans", LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_SCH), ("zh-Hant", LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_TCH), ("fr", LanguageMgr.LANGUAGE_TYPE.LANGUAGE_ENGLISH) })
		{
			Do("tap Setup DeviceLanguages " + device);
			Assert.Equal(expected, Singleton<LanguageMgr>.Instance.LanguageType);
			// Only Korean sets isLoadTnk. "fr" falls back to English.
			Assert.Equal(expected == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN, User.isLoadTnk);
		}
		// Changing the language this way does not change the title, which was chosen at start.
		Assert.Equal("ui_main_title_en", TitleSprite);
	}
}
