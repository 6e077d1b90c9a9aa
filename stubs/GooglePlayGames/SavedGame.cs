// Stand-in for the Google Play Games plugin's saved games (GooglePlayGames.BasicApi.SavedGame): a save
// is the account's file saves/<name> (its bytes) with saves/<name>.desc (its description); callbacks
// come on the next frame.
using System;
using System.IO;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame {

/// <summary>
/// Opening a save creates its empty pair of files when missing, and the metadata it returns carries
/// the Filename that the later calls use to find them; CommitUpdate rewrites both files and keeps
/// the old description when the update sets none, and Delete removes both at once.
/// </summary>
public enum SavedGameRequestStatus { Success }
public enum ConflictResolutionStrategy { UseLongestPlaytime }

public interface ISavedGameMetadata {
	string Filename { get; }
	string Description { get; }
}

public struct SavedGameMetadataUpdate {
	internal string description;

	public struct Builder {
		string description;
		/// <summary>
		/// The played time is dropped here, while the plugin's builder stores it in the update.
		/// </summary>
		public Builder WithUpdatedPlayedTime (TimeSpan playedTime) { return this; }
		public Builder WithUpdatedDescription (string description) { this.description = description; return this; }
		public SavedGameMetadataUpdate Build () { return new SavedGameMetadataUpdate { description = description }; }
	}
}

public interface ISavedGameClient {
	void OpenWithAutomaticConflictResolution (string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
	void ReadBinaryData (ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	void CommitUpdate (ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
	void Delete (ISavedGameMetadata metadata);
}

internal class SavedGameClient : ISavedGameClient {
	class Metadata : ISavedGameMetadata {
		public string Filename { get; set; }
		public string Description { get; set; }
	}

	static string Data (string filename) {
		string dir = PlayGamesAccount.File("saves");
		Directory.CreateDirectory(dir);
		return Path.Combine(dir, filename);
	}

	// Opens the save, making an empty one (empty description) if there is none.
	public void OpenWithAutomaticConflictResolution (string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback) {
		string data = Data(filename);
		if (!File.Exists(data)) {
			File.WriteAllBytes(data, new byte[0]);
			File.WriteAllText(data + ".desc", "");
		}
		var metadata = new Metadata { Filename = filename, Description = File.ReadAllText(data + ".desc") };
		FrameLoop.Post(() => callback(SavedGameRequestStatus.Success, metadata));
	}

	public void ReadBinaryData (ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback) {
		byte[] bytes = File.ReadAllBytes(Data(metadata.Filename));
		FrameLoop.Post(() => completedCallback(SavedGameRequestStatus.Success, bytes));
	}

	public void CommitUpdate (ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback) {
		string data = Data(metadata.Filename);
		var updated = new Metadata { Filename = metadata.Filename, Description = updateForMetadata.description ?? metadata.Description };
		File.WriteAllBytes(data, updatedBinaryData);
		File.WriteAllText(data + ".desc", updated.Description);
		FrameLoop.Post(() => callback(SavedGameRequestStatus.Success, updated));
	}

	public void Delete (ISavedGameMetadata metadata) {
		string data = Data(metadata.Filename);
		File.Delete(data);
		File.Delete(data + ".desc");
	}
}

}
