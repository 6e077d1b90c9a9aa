/*
 * Keeps the pause screen's music, sound and vibration buttons in step with the matching GameData
 * flags. Each setting has an on object and an off object, and exactly one of each pair is shown. A
 * touch handler flips its flag, redraws its pair and writes the new value to SaveData. The music
 * handler also starts or stops background music. The resume and home handlers leave the pause
 * state by setting GameData flags and the UI scene.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour {

	/// <summary>
	/// The _updatePause methods show one object of each On/Off pair at a time, following the
	/// GameData flag.
	/// </summary>
	public GameObject ButtonMusicOn;
	public GameObject ButtonMusicOff;
	public GameObject ButtonSoundOn;
	public GameObject ButtonSoundOff;
	
	public GameObject ButtonVibratorOn;
	public GameObject ButtonVibratorOff;
	
	// Use this for initialization
	void Start () {
		updatePause();
	}
	
	/// <summary>
	/// Redraws all three pairs from the current flags. Start calls it once so the screen opens in
	/// step with them.
	/// </summary>
	public void updatePause()
	{
		_updatePauseMusic();
		_updatePauseSound();
		_updatePauseVibrator();
	}
	
	void _updatePauseMusic()
	{
		if( Singleton<GameData>.Instance.Music == true )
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
	
	void _updatePauseSound()
	{
		if( Singleton<GameData>.Instance.Sound == true )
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
	
	void _updatePauseVibrator()
	{
		if( Singleton<GameData>.Instance.Vibration == true )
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
	
	public void onMusicButtonTouch( GameObject gameObj )
	{
		if( Singleton<GameData>.Instance.Music == true )
		{
			Singleton<GameData>.Instance.Music = false;
		}
		else
		{
			Singleton<GameData>.Instance.Music = true;
		}
	
		_updatePauseMusic();
		
		// The flag is stored as bool text, "True" or "False". Background music is started or
		// stopped only after the save, following the new value.
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.IS_ON_BGM, Singleton<GameData>.Instance.Music.ToString() );
		
		if( Singleton<GameData>.Instance.Music == true )
		{
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().playBGM();
		}
		else 
		{
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().stopBGM();
		}
	}
	
	public void onSoundButtonTouch( GameObject gameObj )
	{
		if( Singleton<GameData>.Instance.Sound == true  )
		{
			Singleton<GameData>.Instance.Sound = false;
		}
		else
		{
			Singleton<GameData>.Instance.Sound = true;
		}
		
		_updatePauseSound();
		
		// Only the flag and the save change here. Effect clips read GameData.Sound when they are
		// played, as PetShopManager does.
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.IS_ON_EFFECT, Singleton<GameData>.Instance.Sound.ToString() );
	}
	
	public void onVibrationButtonTouch( GameObject gameObj )
	{
		if( Singleton<GameData>.Instance.Vibration == true )
		{
			Singleton<GameData>.Instance.Vibration = false;
		}
		else
		{
			Singleton<GameData>.Instance.Vibration = true;
		}
		_updatePauseVibrator();
		
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.IS_ON_VIBRATOR, Singleton<GameData>.Instance.Vibration.ToString() );
	}
	
	public void onResumeButtonTouch ()
	{
		// A timeScale of 1 lets time-scaled updates run at normal speed again.
		Time.timeScale = 1;
		Singleton<GameData>.Instance.Pause = false;
		Singleton<GameData>.Instance.ChangeUI = true;
		Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_GAMEING;
	}
	
	public void onHomeButtonTouch()
	{
		// In REALTIME mode, leaving goes through GameMgr.onHomeButtonTouch. Every other mode
		// resets the game through onResetButtonTouch, clears Pause and GamePlay, and asks for the
		// start UI.
		if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME )
		{
			Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onHomeButtonTouch();
		}
		else
		{		
			Time.timeScale = 1;
			Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onResetButtonTouch();
			Singleton<GameData>.Instance.Pause = false;			
			Singleton<GameData>.Instance.GamePlay = false;
			Singleton<GameData>.Instance.ChangeUI = true;
			Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;
		}
	}
}
