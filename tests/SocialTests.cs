// Jobs 31-35: leaderboards & achievements, cloud save, coupons, invites, review / share / Facebook post.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class SocialTests : GameTest
{
	// The game server's stand-in, in-process on a free port; GAME_SERVER_URL points at it.
	static GameServer Server ()
	{
		// Port 0 makes the OS pick a free loopback port. The probe reads it and releases it so
		// GameServer can bind it.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var server = new GameServer(port, Path.Combine(AppContext.BaseDirectory, "coupons.tsv"));
		server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
		return server;
	}

	// Another device of the same player: a fresh device storage, the same account.
	static void NewDevice () => Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"))).FullName);

	// Frames until the condition holds, with room for a busy machine's server replies.
	void Until (Func<bool> condition) => WaitFor(condition, 100);

	/// <summary>
	/// Counts every message box the game has logged so far.
	/// </summary>
	int Boxes => Output.Split('\n').Count(l => l.StartsWith("[Android] AndroidMessageBox "));

	// Runs the command, then frames until the game shows its next message box; returns its type.
	int Box (params string[] lines)
	{
		// The count is taken before the commands so that only a new box ends the wait.
		int n = Boxes;
		Do(lines);
		Until(() => Boxes > n);
		// The type is the third space-separated token of the newest box line: "[Android]
		// AndroidMessageBox 5 …" gives 5.
		return int.Parse(Output.Split('\n').Last(l => l.StartsWith("[Android] AndroidMessageBox ")).Split(' ')[2]);
	}

	/// <summary>
	/// Reads a file the game wrote to the cloud directory.
	/// </summary>
	string Cloud (string file) => File.ReadAllText(Path.Combine(CloudDir, file));

	[Fact]
	public void ResultReportsScoreAndAchievementsAndShowsThem ()
	{
		Start();
		// A 50-stair run posts 50 to the normal leaderboard and completes the best-50 and start
		// achievements.
		Run(50);
		Assert.Contains("YOUR_LEADERBOARD_ID_NORMAL\t50", Cloud("leaderboards.txt"));
		Assert.Equal("ACHIEVEMENT_ID_BEST_50\t100\nACHIEVEMENT_ID_START\t100\n", Cloud("achievements.txt"));
		Do("tap GameMgr onRankingButtonTouch", "tap GameMgr onAchievementButtonTouch");
		Assert.Contains("[Social] Leaderboards: YOUR_LEADERBOARD_ID_NORMAL 50", Output);
		Assert.Contains("[Social] Achievements: ACHIEVEMENT_ID_BEST_50 100, ACHIEVEMENT_ID_START 100", Output);
	}

	[Fact]
	public void ExitSavesToTheCloudAndANewDeviceRestoresIt ()
	{
		Start();
		Run(3);
		Do("tap GameMgr onExitButtonTouch", "back");
		Assert.Equal(GameData.UI_SCENE.UI_EXIT, Game.UIScene);
		// The save is read before Yes so it can be compared with the copy the exit writes to the
		// cloud.
		string save = Singleton<SaveData>.Instance.getSaveData();
		Do("tap ExitManager onSelectYesButton");
		WaitFor(() => FrameLoop.QuitRequested);
		Assert.Equal(save, Cloud("saves/infinitestairs_savedata"));

		// The new device starts with empty storage, so the best score is 0 until the cloud save is
		// restored.
		NewDevice();
		Start();
		Assert.Equal(0, User.BestScore);
		WaitFor(() => Find("RestorePopupUI").activeInHierarchy);
		Do("wait 1", "tap RestorePopupManager onSelectYesButton");
		WaitFor(() => Find("restoreText").GetComponent<UISprite>().spriteName == "ui_restore_en_complete");
		// Restoring ends with a quit; the next Start loads the restored data and does not offer
		// the restore again.
		Do("tap RestoreManager onOkButton");
		Assert.True(FrameLoop.QuitRequested);

		Start();
		Assert.Equal(3, User.BestScore);
		Assert.False(Find("RestorePopupUI").activeInHierarchy);
	}

	[Fact]
	public void CouponGivesItsRewardOnce ()
	{
		GameServer server = Server();
		try {
			Start();
			int gems = User.gemCount;
			// The first use of GEMS0100 adds 100 gems and saves them.
			Assert.Equal((int)GameData.MESSAGE_TYPE.COUPON_COMPLETE, Box("tap GameMgr onCouponButtonTouch", "type GEMS0100"));
			Assert.Equal(gems + 100, User.gemCount);
			Assert.Equal((gems + 100).ToString(), Saved(SaveData.SAVE_DATA.GEM_COUNT));
			// Touch is back on once the coupon reply has been handled.
			Assert.True(Find("Camera").GetComponent<UICamera>().useTouch);
			Assert.Equal((int)GameData.MESSAGE_TYPE.COUPON_USED, Box("tap GameMgr onCouponButtonTouch", "type GEMS0100"));
			Assert.Equal((int)GameData.MESSAGE_TYPE.COUPON_NOT_USE, Box("tap GameMgr onCouponButtonTouch", "type NOPE1234"));
			Assert.Equal(gems + 100, User.gemCount);
			// An invite reply reaches the invite handler only, not the coupon handler (which ignores ids).
			Do("tap GameMgr onOpenInvitePopupButtonTouch");
			Until(() => User.inviteCode?.Length == 8);
		} finally { server.Stop(); }
		// With the server stopped, a coupon attempt ends in NETWORK_ERROR.
		Assert.Equal((int)GameData.MESSAGE_TYPE.NETWORK_ERROR, Box("tap GameMgr onCouponButtonTouch", "type COIN5000"));
		Do("wait 1");
		// Four boxes in all: the three coupon replies and the network error. The invite reply and
		// the extra wait add none.
		Assert.Equal(4, Boxes);
	}

	[Fact]
	public void AnInviteCodeEnteredOnAnotherDeviceCounts ()
	{
		GameServer server = Server();
		try {
			Start();
			Do("tap GameMgr onOpenInvitePopupButtonTouch");
			Until(() => User.inviteCode?.Length == 8);
			string code = User.inviteCode, first = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
			Assert.Equal(code, Saved(SaveData.SAVE_DATA.INVITE_CODE));
			Assert.Equal("ui_invite_count_1", Find("inviteCountSprite").GetComponent<UISprite>().spriteName);
			Do("tap InviteManager onInviteUserButton");
			Assert.Contains("[Android] AndroidInviteUser " + code, Output);
			// The player's own code is refused even in lower case.
			Assert.Equal((int)GameData.MESSAGE_TYPE.INVITE_ERROR_MY_CODE, Box("tap InviteManager onInsertCodeButton", "type " + code.ToLower()));

			NewDevice();
			Start();
			// On another device the lower-case code succeeds, and entering it again gives
			// INVITE_ERROR.
			Assert.Equal((int)GameData.MESSAGE_TYPE.INVITE_SUCCESS, Box("tap GameMgr onOpenInviteInsertCodeButtonTouch", "type " + code.ToLower()));
			Assert.Equal((int)GameData.MESSAGE_TYPE.INVITE_ERROR, Box("tap GameMgr onOpenInviteInsertCodeButtonTouch", "type " + code));
			Assert.False(Find("GameMgr").GetComponent<GameMgr>().ConnectPanel.activeSelf);

			// Back on the first device's storage, the invite count sprite moves from 1 to 2.
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", first);
			Start();
			Do("tap GameMgr onOpenInvitePopupButtonTouch");
			Until(() => Find("inviteCountSprite").GetComponent<UISprite>().spriteName == "ui_invite_count_2");
			Assert.Equal(code, Find("inviteCodeLabel").GetComponent<UILabel>().text);
		} finally { server.Stop(); }
		// Looked up before the server calls so the popups can be checked after each error.
		GameMgr mgr = Find("GameMgr").GetComponent<GameMgr>();
		Assert.Equal((int)GameData.MESSAGE_TYPE.NETWORK_ERROR, Box("tap GameMgr onOpenInvitePopupButtonTouch"));
		// A network error leaves the invite popup and the connect panel closed.
		Assert.False(mgr.invitePopup.activeSelf);
		Assert.Equal((int)GameData.MESSAGE_TYPE.NETWORK_ERROR, Box("tap GameMgr onOpenInviteInsertCodeButtonTouch", "type ABCD1234"));
		Assert.False(mgr.ConnectPanel.activeSelf);
	}

	[Fact]
	public void RecordsAskForAReviewThenPostTheScore ()
	{
		Start();
		User.PlayCount = 9;		// a player with nine runs behind them
		// A 100-stair record on the tenth run shows the review popup, and no Facebook post is made
		// at that point.
		Run(100);
		Assert.True(Find("ReviewPopup").activeInHierarchy);
		Assert.DoesNotContain("AndroidFaceBook", Output);
		Do("tap GameMgr onReviewYesTouch");
		Assert.Contains("[Android] AndroidReview", Output);
		// Answering yes logs the review and sets entry "2" of the new-icon flags.
		Assert.Contains("\"2\":true", Saved(SaveData.SAVE_DATA.ICON_NEW));
		// The next record, 101, is posted to Facebook, and sharing uses the same score.
		Run(101);
		Assert.Contains("[Android] AndroidFaceBook https://", Output);
		Assert.Contains(" I reached 101 stairs", Output);
		Do("tap GameMgr onShareButtonTouch");
		Assert.Contains("[Android] AndroidShare My record is 101 stairs. Can you beat it? 0", Output);
	}
}
