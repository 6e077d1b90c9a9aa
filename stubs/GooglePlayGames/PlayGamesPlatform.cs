// Stand-in for the Google Play Games plugin's platform (GooglePlayGames.PlayGamesPlatform) and the
// player's account: the folder GAME_CLOUD_DIR (read at use) holds the player's id and name, scores,
// achievements and saved games, apart from the device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames {

public class PlayGamesPlatform {
	static PlayGamesPlatform instance;

	public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

	// A new start: a fresh client (no room left over from an earlier run).
	public static void InitializeInstance (PlayGamesClientConfiguration configuration) { instance = new PlayGamesPlatform(); }
	public static PlayGamesPlatform Activate () { return Instance; }

	public IRealTimeMultiplayerClient RealTime { get; } = new RealTimeClient();
	public ISavedGameClient SavedGame { get; } = new SavedGameClient();
}

internal static class PlayGamesAccount {
	internal static string File (string name) {
		string dir = Environment.GetEnvironmentVariable("GAME_CLOUD_DIR");
		dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "./cloud" : dir);
		Directory.CreateDirectory(dir);
		return Path.Combine(dir, name);
	}

	// account.txt: line 1 the player's id (made once), line 2 the player's name.
	internal static string[] Player () {
		string file = File("account.txt");
		if (!System.IO.File.Exists(file)) {
			string id = Guid.NewGuid().ToString("N");
			System.IO.File.WriteAllLines(file, new[] { id, "Player " + id.Substring(0, 4) });
		}
		return System.IO.File.ReadAllLines(file);
	}

	// Records: one "key<TAB>value" a line.
	internal static SortedDictionary<string, double> Read (string name) {
		var records = new SortedDictionary<string, double>(StringComparer.Ordinal);
		string file = File(name);
		if (System.IO.File.Exists(file))
			foreach (string line in System.IO.File.ReadAllLines(file)) {
				int tab = line.LastIndexOf('\t');
				if (tab >= 0) records[line.Substring(0, tab)] = double.Parse(line.Substring(tab + 1), CultureInfo.InvariantCulture);
			}
		return records;
	}

	// Keeps the highest value recorded for the key.
	internal static void Keep (string name, string key, double value) {
		var records = Read(name);
		double old;
		if (records.TryGetValue(key, out old) && old >= value) return;
		records[key] = value;
		var lines = new List<string>();
		foreach (var r in records) lines.Add(r.Key + "\t" + r.Value.ToString("R", CultureInfo.InvariantCulture));
		System.IO.File.WriteAllLines(File(name), lines);
	}
}

}
