// Realtime PvP (jobs 13-15): lobby and matchmaking against the stand-in peer that returns the player's own
// messages and races as the player's previous race, the race to its result, rematch and leave, and the tickets.
using System;
using UnityEngine;
using Xunit;

public class PvpTests : GameTest
{
	static GPGSManager Gpgs => GPGSManager.getInstance();
	static T Panel<T> () where T : Component => Player.Find(typeof(T).Name).GetComponent<T>();
	StageMgr Stage => Find("GameMgr").GetComponent<GameMgr>().Stage.GetComponent<StageMgr>();

	// A fresh start of the app with this many tickets; the GPGS object is a process static, so it is reset
	// as a new process would have it.
	void Begin (int tickets)
	{
		Gpgs.initGPGS();
		Start();
		User.pvpTicketCount = tickets;
		Do("tap GameMgr onPlayRealTimeButtonTouch");
	}

	// Then one more frame, so what that frame made has started before the next tap (as in Unity).
	void Until (Func<bool> condition) { WaitFor(condition); Do("wait 0.02"); }
	void WaitState (GPGSManager.REQUEST_STATE state) => Until(() => Gpgs.requestState == state);
	void WaitResult () => Until(() => Gpgs.isUpdateResultPanel);

	[Fact]
	public void FriendRoomMatchesByTypedNameAndSpendsOneTicket ()
	{
		Begin(2);
		Assert.Equal("2", Panel<MatchPopup>().pvpTicketCountLabel.text);
		Do("tap MatchPopup onTapFriendPvp", "tap MatchPopup onStartPVP");	// no room name yet: nothing starts
		Assert.False(Find("matchGamePanel").activeSelf);
		Do("tap pvpFriendPopup onRoomNameButton", "type stairs");
		Assert.Equal("stairs", Panel<FriendPvpManager>().roomNameLabel.text);
		Do("tap MatchPopup onStartPVP");
		Assert.Equal("stairs", Panel<PvpInfoPopup>().pvpFriendRoomNameLabel.text);
		Assert.Equal(GPGSManager.MAX_DISCONNECT_FRIEND_TIME, Gpgs.maxDisconnectTime);
		WaitState(GPGSManager.REQUEST_STATE.COMPLETE_SHOW_MATCH_PANEL);
		Assert.Equal(Gpgs.playerInfo.name, Panel<PvpInfoPopup>().enemyNameLabel.text);	// the peer sent our own data back
		WaitState(GPGSManager.REQUEST_STATE.PLAY_GAME);
		Gpgs.sendCheckReady();	// a ready check sent twice: its late acknowledgement changes nothing
		Do("wait 3");
		Assert.Equal(GPGSManager.REQUEST_STATE.PLAY_GAME, Gpgs.requestState);
		Assert.Equal(GameData.UI_SCENE.UI_GAMEING, Game.UIScene);
		Assert.Equal(GameData.MODE_ID.REALTIME, Game.SelectMode);
		Assert.Equal(1, User.pvpTicketCount);
		Assert.Equal("1", Saved(SaveData.SAVE_DATA.PVP_TICKET));
		Gpgs.initGPGS();
	}

	[Fact]
	public void RacesAgainstThePreviousRaceDrawWinAndLoseThenLeave ()
	{
		Begin(3);
		Do("tap MatchPopup onStartPVP");
		WaitState(GPGSManager.REQUEST_STATE.PLAY_GAME);
		Climb(2);
		Climb(1, wrong: true);
		WaitResult();
		RealTimePlayResult result = Panel<RealTimePlayResult>();
		Assert.True(result.playerDrawSprite.activeSelf);	// the first race meets the echo: equal scores
		Assert.Equal("2", result.playerScoreLabel.text);
		Assert.Equal("2", result.enemyScoreLabel.text);
		Assert.Equal("0", Saved(SaveData.SAVE_DATA.WIN_COUNT));
		Assert.Equal("0", Saved(SaveData.SAVE_DATA.LOSE_COUNT));
		Assert.Equal("2", Saved(SaveData.SAVE_DATA.TOTAL_SCORE));
		Assert.Equal("2", Saved(SaveData.SAVE_DATA.PVP_TICKET));

		Do("tap RealTimePlayResult onReMatch", "wait 0.5");	// the peer asks back for a rematch
		Assert.Equal("Your opponent wants a rematch!", result.descriptionLabel.GetComponent<UILabel>().text);
		Do("tap RealTimePlayResult onReMatch");
		WaitState(GPGSManager.REQUEST_STATE.PLAY_GAME);
		int gems = User.gemCount;
		Climb(4);	// past the previous race: the peer falls at 2
		WaitResult();
		Assert.True(result.playerWinSprite.activeSelf);
		Assert.Equal("2", result.enemyScoreLabel.text);
		Assert.Equal((gems + 3).ToString(), Saved(SaveData.SAVE_DATA.GEM_COUNT));
		Assert.Equal("1", Saved(SaveData.SAVE_DATA.WIN_COUNT));
		Assert.Equal("1", Saved(SaveData.SAVE_DATA.DAILY_COUNT));

		Do("tap RealTimePlayResult onReMatch", "wait 0.5", "tap RealTimePlayResult onReMatch");
		WaitState(GPGSManager.REQUEST_STATE.PLAY_GAME);
		Assert.Equal("0", Saved(SaveData.SAVE_DATA.PVP_TICKET));
		Climb(1);
		Climb(1, wrong: true);	// short of the previous race: the peer climbs on to 4
		WaitResult();
		Assert.True(result.playerLoseSprite.activeSelf);
		Assert.Equal("4", result.enemyScoreLabel.text);
		Assert.Equal("1", Saved(SaveData.SAVE_DATA.LOSE_COUNT));
		Assert.True(result.rematchButtonOff.activeSelf);	// no ticket left for another

		Do("tap RealTimePlayResult onExit", "wait 1");
		Assert.Equal(GameData.UI_SCENE.UI_START, Game.UIScene);
		Assert.Equal(GameData.MODE_ID.NORMAL, Game.SelectMode);
		Assert.Null(Find("GameMgr").GetComponent<GameMgr>().PlayerEnemy);
	}

	[Fact]
	public void LeavingTheAppMidMatchLoses ()
	{
		Begin(1);
		Do("tap MatchPopup onStartPVP");
		WaitState(GPGSManager.REQUEST_STATE.PLAY_GAME);
		Climb(2);
		FrameLoop.ApplicationPause(true);
		FrameLoop.ApplicationPause(false);
		WaitResult();
		Assert.True(Panel<RealTimePlayResult>().playerFailedSprite.activeSelf);
		Assert.Equal("1", Saved(SaveData.SAVE_DATA.LOSE_COUNT));
		Assert.Contains("[Android] AndroidMessageBoxWithLanguage", Output);
		Do("tap RealTimePlayResult onExit");
	}

	[Fact]
	public void NoTicketNoMatch ()
	{
		Begin(0);
		MatchPopup popup = Panel<MatchPopup>();
		Assert.Equal("ui_pvp_start_button_off", popup.pvpStartButton.GetComponent<UISprite>().spriteName);
		Do("tap MatchPopup onStartPVP", "wait 2");
		Assert.True(popup.gameObject.activeSelf);
		Assert.False(Gpgs.isStartQuickMatch);
		Assert.Equal(GameData.UI_SCENE.UI_START, Game.UIScene);
	}

	[Fact]
	public void CancelMatchingKeepsTheTicket ()
	{
		Begin(1);
		Find("matchPanel").SendMessage("onStartPVP");	// the start button, then back before a peer is found
		Do("back", "wait 2");
		Assert.False(Find("matchGamePanel").activeSelf);
		Assert.Equal(GPGSManager.REQUEST_STATE.INSERT_ROOM, Gpgs.requestState);
		Assert.DoesNotContain("GPGS ON ROOM CONNECTED", Output);
		Assert.Equal(1, User.pvpTicketCount);
		Do("tap GameMgr onPlayRealTimeButtonTouch", "tap MatchPopup onStartPVP", "back");	// once joined, back is refused
		WaitState(GPGSManager.REQUEST_STATE.PLAY_GAME);
		Assert.Equal(0, User.pvpTicketCount);
		Gpgs.initGPGS();
	}

	[Fact]
	public void TicketPickedUpInANormalRunIsKept ()
	{
		Begin(0);
		Do("tap MatchPopup onExit", "tap GameMgr onPlayButtonTouch");
		for (int i = 0; i < 300 && User.pvpTicketCount == 0; i++) Climb(1);
		Assert.Equal(1, User.pvpTicketCount);
		Assert.True(Game.StaircaseCount >= 20);
		Climb(1, wrong: true);
		Until(() => Game.UIScene == GameData.UI_SCENE.UI_OVER);
		Do("wait 0.1");
		Assert.Equal("1", Saved(SaveData.SAVE_DATA.PVP_TICKET));
	}

	[Fact]
	public void KoreanVideoAndDailyWinsPay ()
	{
		Environment.SetEnvironmentVariable("DEVICE_LANGUAGE", "ko");
		Begin(0);
		MatchPopup popup = Panel<MatchPopup>();
		Assert.True(popup.tnkVideoButton.activeSelf);
		Do("tap MatchPopup showTnkVideo", "wait 0.5");
		Assert.Equal(10, User.pvpTicketCount);
		Assert.Equal("10", Saved(SaveData.SAVE_DATA.PVP_TICKET));
		Assert.Equal(Game.getNowDay().ToString(), Saved(SaveData.SAVE_DATA.VIDEO_REWARD_DATE));
		Assert.False(popup.tnkVideoButton.activeSelf);	// once a day
		Assert.Equal("ui_pvp_start_button", popup.pvpStartButton.GetComponent<UISprite>().spriteName);

		User.dailyCount = 9;	// PvP wins of the day
		Do("tap MatchPopup onExit", "tap GameMgr onPlayRealTimeButtonTouch");
		Assert.False(popup.dailyCompleteButton.activeSelf);
		User.dailyCount = 10;
		Do("tap MatchPopup onExit", "tap GameMgr onPlayRealTimeButtonTouch");
		Assert.True(popup.dailyCompleteButton.activeSelf);
		int coins = User.coinCount;
		Do("tap MatchPopup onDailyMissionButton");
		Assert.Equal(coins + 1000, User.coinCount);
		Assert.Equal("True", Saved(SaveData.SAVE_DATA.IS_DAILY_COMPLETE));
		Assert.Equal(Game.getNowDay().ToString(), Saved(SaveData.SAVE_DATA.DAILY_COMPLETE_DATE));
	}
}
