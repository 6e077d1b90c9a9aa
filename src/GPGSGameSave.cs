/*
 * Wraps the Google Play Games saved-game client around one cached save, shared as a lazily created
 * single instance. openSaveGame opens a named save, and its callback stores the returned metadata
 * in _metaData. deleteSaveGame, saveGame and loadGameData all reuse that metadata, so a successful
 * open has to come first. The save's description holds a six-character type tag followed by a user
 * id. The open callback compares that id with the locally stored one to decide whether to show the
 * restore popup or record the current player's id locally. A finished write quits the application,
 * and a finished read replaces the local save data.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class GPGSGameSave
{
	/// <summary>
	/// Created on the first getInstance call and returned by every later call.
	/// </summary>
	private static GPGSGameSave _gameSave = null;

	/// <summary>
	/// Set to true only after a successful open and never set back to false in this class.
	/// </summary>
	private bool _isCheckSaveVersion;
	private ISavedGameMetadata _metaData;

	public bool isCheckSaveVersion
	{
		get{ return this._isCheckSaveVersion; }
	}

	public static GPGSGameSave getInstance()
	{
		if(_gameSave == null)
		{
			_gameSave = new GPGSGameSave();
		}

		return _gameSave;
	}

	public void openSaveGame(string fileName)
	{
		Debug.Log("GPGS SAVE OPEN FILENAME = " + fileName);

		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		
		// When the device and cloud copies conflict, the copy with the longest play time is kept.
		// OnSavedGameOpened then receives the outcome.
		savedGameClient.OpenWithAutomaticConflictResolution (fileName, DataSource.ReadCacheOrNetwork,
		                                                     ConflictResolutionStrategy.UseLongestPlaytime, 
		                                                     OnSavedGameOpened);

	}
	
	public void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game){

		if (status == SavedGameRequestStatus.Success)
		{
			Debug.Log("GPGS SAVE OPEN SUCCESS DESC = " + game.Description + "   FILENAME = " + game.Filename);

			string desc = game.Description;

			_metaData = game;

			string saveType = string.Empty;
			string saveUserid = string.Empty;

			// A description of "userid42" splits into the type "userid" and the id "42". A
			// description of six characters or fewer leaves both empty, so the else branch below
			// runs.
			if(desc.Length > 6)
			{
				saveType = desc.Substring(0, 6);
				saveUserid = desc.Substring(6);
			}

			string userid = Singleton<SaveData>.Instance.getData(SaveData.SAVE_DATA.GPGS_USER_ID);

			Debug.Log("GPGS SAVE DATA   TYPE = " + saveType + "   LOAD USERID = " + saveUserid + "   USERID = " + userid);

			// A tagged save with no locally stored id shows the restore popup. Any other
			// description is treated as untagged, and the local save is stamped with the current
			// player's id and saved.
			if(saveType == "userid")
			{
				if(userid == string.Empty)
				{
					Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().RestorePopupUI.SetActive(true);

					Debug.Log("GPGS SAVE OPEN UPDATE DATA");
				}
			}
			else
			{
				Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.GPGS_USER_ID, GPGSManager.getInstance().playerInfo.userID);
				Singleton<SaveData>.Instance.updateSaveData();
			}

			_isCheckSaveVersion = true;
		}
		else
		{
			Debug.Log("GPGS SAVE OPEN FAILED");
		}
	}

	public void deleteSaveGame()
	{
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

		savedGameClient.Delete(_metaData);
	}

	public void saveGame(string savedData, System.TimeSpan totalPlayTime, int saveVersion)
	{
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

		SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
		// Writes the same "userid" prefix plus the player id that OnSavedGameOpened splits apart
		// on the next open.
		builder = builder.WithUpdatedPlayedTime(totalPlayTime).WithUpdatedDescription("userid" + GPGSManager.getInstance().playerInfo.userID);

		SavedGameMetadataUpdate updatedMetadata = builder.Build();

		savedGameClient.CommitUpdate (_metaData, updatedMetadata, this._stringToByte(savedData), OnSavedGameWritten);
	}

	public void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if (status == SavedGameRequestStatus.Success)
		{
			Debug.Log("GPGS SAVE WRITTEN SUCCESS");
		}
		else
		{
			Debug.Log("GPGS SAVE WRITTEN FAILED");
		}

		// Runs whether or not the write succeeded, so every call to saveGame ends with the
		// application quitting.
		Application.Quit();
	}

	public Texture2D getScreenshot()
	{
		Texture2D texture = new Texture2D (720, 1280);
		// The height is 700/1024 of the width: 720 gives 492.1875, 1080 gives 738.28125.
		texture.ReadPixels (new Rect(0, 0, Screen.width, Screen.width / 1024f * 700), 0, 0);

		return texture;
	}

	public void loadGameData()
	{
		// Returns without showing any UI when no save has been opened yet.
		if(_metaData == null)
		{
			return;
		}

		// The restore UI is shown before the asynchronous read starts. The failure branch of
		// OnSavedGameDataRead hides it again and clears isActiveRestorePopup.
		Singleton<GameData>.Instance.isActiveRestorePopup = true;
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().RestoreUI.SetActive(true);
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().RestoreUI.GetComponent<RestoreManager>().runRestoreText();

		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

		savedGameClient.ReadBinaryData(_metaData, OnSavedGameDataRead);
	}

	private string _byteToString(byte[] strByte)
	{
		// Must use the same encoding as _stringToByte, or text written by saveGame would not read
		// back unchanged in loadGameData.
		return Encoding.Default.GetString(strByte);
	}

	private byte[] _stringToByte(string str)
	{
		return Encoding.Default.GetBytes (str);
	}

	public void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] data)
	{
		if (status == SavedGameRequestStatus.Success)
		{
			string _loadedData = _byteToString(data);

			Singleton<SaveData>.Instance.replaceSaveData(_loadedData);
			
			Debug.Log("GPGS SAVE READ SUCCESS = " + _loadedData);

			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().RestoreUI.GetComponent<RestoreManager>().showRestorePopup();
		}
		else
		{
			Singleton<GameData>.Instance.isActiveRestorePopup = false;
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().RestoreUI.SetActive(false);
			Debug.Log("GPGS SAVE READ FAILED");
		}
	}
}
