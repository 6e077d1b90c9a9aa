// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms(.GameCenter)) with
// Google Play Games as the active platform: the local player is the account under GAME_CLOUD_DIR;
// scores and achievements are recorded there and the "show" calls print them.
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

public static class Social {
	public static ILocalUser localUser { get; } = new PlayGamesLocalUser();

	// leaderboards.txt: board id -> best (highest) score.
	public static void ReportScore (long score, string board, Action<bool> callback) {
		PlayGamesAccount.Keep("leaderboards.txt", board, score);
		FrameLoop.Post(() => callback(true));
	}

	// achievements.txt: achievement id -> progress (highest reported).
	public static void ReportProgress (string achievementID, double progress, Action<bool> callback) {
		PlayGamesAccount.Keep("achievements.txt", achievementID, progress);
		FrameLoop.Post(() => callback(true));
	}

	public static void ShowLeaderboardUI () { Show("Leaderboards", "leaderboards.txt"); }
	public static void ShowAchievementsUI () { Show("Achievements", "achievements.txt"); }

	static void Show (string title, string file) {
		var records = PlayGamesAccount.Read(file).Select(r => r.Key + " " + r.Value);
		Debug.Log("[Social] " + title + ": " + string.Join(", ", records));
	}

	// Sign-in always succeeds (next frame) as the account's player.
	class PlayGamesLocalUser : ILocalUser {
		public string id { get { return PlayGamesAccount.Player()[0]; } }
		public string userName { get { return PlayGamesAccount.Player()[1]; } }
		public void Authenticate (Action<bool> callback) { FrameLoop.Post(() => callback(true)); }
	}
}

}

namespace UnityEngine.SocialPlatforms {

public interface IUserProfile {
	string userName { get; }
	string id { get; }
}

public interface ILocalUser : IUserProfile {
	void Authenticate (Action<bool> callback);
}

}

namespace UnityEngine.SocialPlatforms.GameCenter {

public class GameCenterPlatform {
	// Clears the recorded achievements.
	public static void ResetAllAchievements (Action<bool> callback) {
		System.IO.File.Delete(PlayGamesAccount.File("achievements.txt"));
		FrameLoop.Post(() => callback(true));
	}
}

}
