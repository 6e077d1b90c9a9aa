/*
 * Keeps the settings screen's on/off button pairs in step with the music, sound, vibration and
 * swap flags, and flips a flag when its button is touched. Each toggle changes the flag in
 * GameData or UserData and swaps which button of its pair is active. It then passes the new value
 * to SaveData.setData as "True" or "False"; updateSaveData is called only from the exit handler.
 * Other handlers call the Android plugin, the platform achievements view and the leaderboard.
 */
using UnityEngine;

public class SettingManager : MonoBehaviour {

	public GameObject ButtonMusicOn;
	public GameObject ButtonMusicOff;
	
	public GameObject ButtonSoundOn;
	public GameObject ButtonSoundOff;
	
	public GameObject ButtonVibratorOn;
	public GameObject ButtonVibratorOff;

	public GameObject ButtonSwap1;
	public GameObject ButtonSwap2;

	// Use this for initialization
	void Start () {
		updateSetting();
	}

	/// <summary>
	/// Redraws all four pairs from current state. It is called from Start and is public, so it can
	/// also run after the flags change elsewhere.
	/// </summary>
	public void updateSetting()
	{
		_updateSettingMusic();
		_updateSettingSound();
		_updateSettingVibrator();
		_updateSettingSwap();
	}

	void _updateSettingMusic()
	{
		if ( Singleton<GameData>.Instance.Music == true )
		{
			ButtonMusicOn.SetActive(true);
			ButtonMusicOff.SetActive(false);
		}
		else
		{
			ButtonMusicOn.SetActive(false);
			ButtonMusicOff.SetActive(true);
		}
	}
	
	void _updateSettingSound()
	{
		if ( Singleton<GameData>.Instance.Sound == true )
		{
			ButtonSoundOn.SetActive(true);
			ButtonSoundOff.SetActive(false);
		}
		else
		{
			ButtonSoundOn.SetActive(false);
			ButtonSoundOff.SetActive(true);
		}
	}
	
	void _updateSettingVibrator()
	{
		if ( Singleton<GameData>.Instance.Vibration == true )
		{
			ButtonVibratorOn.SetActive(true);
			ButtonVibratorOff.SetActive(false);
		}
		else
		{
			ButtonVibratorOn.SetActive(false);
			ButtonVibratorOff.SetActive(true);
		}
	}
	
	/// <summary>
	/// Swap is shown the other way round from the rest: true activates ButtonSwap2 and false
	/// ButtonSwap1.
	/// </summary>
	void _updateSettingSwap()
	{
		if ( Singleton<UserData>.Instance.bSwap == true )
		{
			ButtonSwap1.SetActive(false);
			ButtonSwap2.SetActive(true);
		}
		else
		{
			ButtonSwap1.SetActive(true);
			ButtonSwap2.SetActive(false);
		}
	}

	/// <summary>
	/// Music is the only toggle that also acts at once: turning it on calls playBGM, turning it off
	/// stopBGM, after the new value has been passed to setData.
	/// </summary>
	public void onMusicButtonTouch( GameObject gameObj )
	{
		if ( Singleton<GameData>.Instance.Music == true )
		{
			Singleton<GameData>.Instance.Music = false;
		}
		else
		{
			Singleton<GameData>.Instance.Music = true;
		}

		_updateSettingMusic();
		
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.IS_ON_BGM, Singleton<GameData>.Instance.Music.ToString());

		if ( Singleton<GameData>.Instance.Music == true )
		{
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().playBGM();
		}
		else
		{
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().stopBGM();
		}
	}

	public void onSwapButtonTouch( GameObject gameObj )
	{
		if ( Singleton<UserData>.Instance.bSwap == true )
		{
			Singleton<UserData>.Instance.bSwap = false;
		}
		else
		{
			Singleton<UserData>.Instance.bSwap = true;
		}
		
		_updateSettingSwap();
		
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.IS_ON_SWAP, Singleton<UserData>.Instance.bSwap.ToString());
	}

	/// <summary>
	/// Sound and vibration change only the flag, its buttons and the saved value; nothing plays or
	/// stops here.
	/// </summary>
	public void onSoundButtonTouch( GameObject gameObj )
	{
		if ( Singleton<GameData>.Instance.Sound == true )
		{
			Singleton<GameData>.Instance.Sound = false;
		}
		else
		{
			Singleton<GameData>.Instance.Sound = true;
		}
		
		_updateSettingSound();

		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.IS_ON_EFFECT, Singleton<GameData>.Instance.Sound.ToString());
	}

	public void onVibrationButtonTouch( GameObject gameObj )
	{
		if ( Singleton<GameData>.Instance.Vibration == true )
		{
			Singleton<GameData>.Instance.Vibration = false;
		}
		else
		{
			Singleton<GameData>.Instance.Vibration = true;
		}
		
		_updateSettingVibrator();
        
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.IS_ON_VIBRATOR, Singleton<GameData>.Instance.Vibration.ToString());
	}

	public void onRemoveAdsButtonTouch( GameObject gameObj )
	{
        
	}

	public void onRestoreButtonTouch( GameObject gameObj )
	{
		Debug.Log("onRestoreButtonTouch");
		AndroidPluginManager.GetInstance().AndroidPluginRestore();
	}

	/// <summary>
	/// The only handler here that calls updateSaveData; it runs before the start scene is
	/// requested.
	/// </summary>
	public void onExitButtonTouch( GameObject gameObj )
	{
		Singleton<SaveData>.Instance.updateSaveData();

		Singleton<GameData>.Instance.ChangeUI = true;
		Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;
	}

	public void onSendEmailTouch( GameObject gameObj )
	{
		AndroidPluginManager.GetInstance().AndroidSendEmail();
	}

	/// <summary>
	/// Social.ShowAchievementsUI is Unity's call that opens the active social platform's
	/// achievements view.
	/// </summary>
	public void onAchievementTouch( GameObject gameObj )
	{
		Social.ShowAchievementsUI();
	}

	public void onRankingTouch( GameObject gameObj )
	{
		GameCenter.ShowLeaderboardUI();
	}
}
