/*
 * Drives the mode-selection screen. The left and right buttons step GameData.SelectMode through
 * the modes with wrap-around, and each step redraws the screen for the new mode. The redraw first
 * puts every lock widget, name sprite and effect into a neutral state. It then turns on what the
 * mode needs: a lock overlay for hard mode until it is unlocked, a Korean or English name sprite,
 * the mode icon and effect, character icons lit or greyed by unlock state, the matching music, and
 * a header with best and total scores. The confirm button stores the chosen mode in UserData and
 * save data and asks for the start scene; the score header reads GameData.SelectMode directly, so
 * that field must hold the mode before any redraw.
 */
using UnityEngine;
using System;

public class SelectModeManager : MonoBehaviour {

	public GameObject ModeNameEnglish;
	public GameObject ModeName;
	public GameObject ModeSelect;
	/// <summary>
	/// Shown only while hard mode is locked; ModeSelect is hidden at the same moment, so exactly
	/// one of the two is visible after a redraw.
	/// </summary>
	public GameObject ModeSelectLock;
	public GameObject ModeSelectDown;
	public UISprite ModeSelectCondition;
	public UISprite ModeSelectUnlockText;
	/// <summary>
	/// While hard mode is locked, shows GameData.MODE_HARD_UNLOCK_COUNT as a plain number.
	/// </summary>
	public UILabel ModeSelectLabel;
	public GameObject ModeSelectColorPanel;

	/// <summary>
	/// Up to three character icons tied to the current mode, placed and filled by _selectedMode and
	/// _updateSelectModeCharacter.
	/// </summary>
	public GameObject modeCharacterIcon1;
	public GameObject modeCharacterIcon2;
	public GameObject modeCharacterIcon3;

	/// <summary>
	/// Header background whose sprite is swapped per mode in _updateShopScore.
	/// </summary>
	public GameObject ShopModeTop;

    public UILabel modeBestLabel;
    public UILabel modeTotalLabel;

    /// <summary>
    /// Enabled only while the thief mode is selected; every header refresh disables it first.
    /// </summary>
    public UISprite ModeThiefStageIcon;

	public GameObject modeHardPanel;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Redraws for the mode already stored in GameData.SelectMode. Nothing is drawn unless UIScene
	/// is already UI_SELECT_MODE, so this must run after the scene has switched.
	/// </summary>
	public void initSelectMode()
	{
		_selectedMode( Singleton<GameData>.Instance.SelectMode );
	}

	/// <summary>
	/// Requests the switch to the start scene through ChangeUI and UIScene, then records the shown
	/// mode in UserData and in save data. The mode is stored as the enum's integer value written as
	/// a string, followed straight away by updateSaveData.
	/// </summary>
	public void onModeSelectButtonTouch()
	{
		Singleton<GameData>.Instance.ChangeUI = true;
		Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;

		Singleton<UserData>.Instance.selectedModeID = Singleton<GameData>.Instance.SelectMode;
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.SELECTED_MODE, Convert.ToInt32(Singleton<GameData>.Instance.SelectMode).ToString());
		Singleton<SaveData>.Instance.updateSaveData();
	}

	/// <summary>
	/// Steps to the previous mode. Decrementing an enum can go below zero, and that case wraps to
	/// HARD, so the left wrap lands on the same last mode at which the right button turns back.
	/// </summary>
	public void onSelectModeLeftButtonTouch()
	{
		GameData.MODE_ID id = Singleton<GameData>.Instance.SelectMode;

		id--;

		if (id < 0)
		{
			id = GameData.MODE_ID.HARD;
		}

		// SelectMode is written before the redraw because _updateShopScore reads this field rather
		// than the parameter passed to _selectedMode.
		Singleton<GameData>.Instance.SelectMode = id;

		_selectedMode( id );
	}

	/// <summary>
	/// Steps to the next mode by one enum value.
	/// </summary>
	public void onSelectModeRightButtonTouch()
	{
		GameData.MODE_ID id = Singleton<GameData>.Instance.SelectMode;

		id++;
		
		// Stepping past HARD, the last mode offered, wraps round to NORMAL. REALTIME follows HARD
		// in MODE_ID but is never offered here.
		if ( id > GameData.MODE_ID.HARD )
		{
			id = GameData.MODE_ID.NORMAL;
		}
		
		Singleton<GameData>.Instance.SelectMode = id;

		_selectedMode( id );
	}

	/// <summary>
	/// Rebuilds the whole screen for modeID. Every toggled widget is first forced to its unlocked,
	/// effect-free state so nothing from the previous mode stays visible; the later branches only
	/// switch things on. Outside UI_SELECT_MODE it returns at once, which also skips
	/// updateGameManager and the score header.
	/// </summary>
	void _selectedMode( GameData.MODE_ID modeID )
	{
		if ( Singleton<GameData>.Instance.UIScene != GameData.UI_SCENE.UI_SELECT_MODE )
			return;

		ModeName.SetActive( false );
		ModeNameEnglish.SetActive( false );
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectWave.SetActive( false );
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectHardMode.SetActive( false );

		ModeSelect.SetActive( true );
		ModeSelectLock.SetActive( false );
		ModeSelectDown.SetActive( false );
		ModeSelectCondition.enabled = false;
		ModeSelectUnlockText.enabled = false;
		ModeSelectLabel.enabled = false;
		ModeSelectColorPanel.SetActive( false );

		modeHardPanel.SetActive( false );
		
		// Default name height; moved up to y -302 when the lock overlay is shown.
		ModeName.transform.localPosition = new Vector3(0,-465,0);
		ModeNameEnglish.transform.localPosition = new Vector3(0,-465,0);

		// The unlock text sprite comes from LanguageMgr and is set on every redraw, even when the
		// text stays hidden.
		ModeSelectUnlockText.spriteName = Singleton<LanguageMgr>.Instance.LanguageLock();

		_updateSelectModeCharacter( modeID );

		// Icons stack upward at x 270, 100 units apart: slot 1 lowest at -400, slot 3 highest at
		// -200.
		modeCharacterIcon1.transform.localPosition = new Vector3(270,-400,0);
		modeCharacterIcon2.transform.localPosition = new Vector3(270,-300,0);
		modeCharacterIcon3.transform.localPosition = new Vector3(270,-200,0);

		// The hard panel shows for hard mode whether locked or not; the check below only adds the
		// lock overlay on top of it.
		if ( modeID == GameData.MODE_ID.HARD )
		{
			modeHardPanel.SetActive( true );
		}

		// Only hard mode can be locked here, and only while its UNLOCK_MODE_HARD entry in
		// iconDictionary is false.
		if ( modeID == GameData.MODE_ID.HARD && Singleton<UserData>.Instance.iconDictionary[ GameData.ICON_ID.UNLOCK_MODE_HARD ] == false )
		{
			ModeSelect.SetActive( false );
			ModeSelectLock.SetActive( true );
			ModeSelectDown.SetActive( true );
			ModeSelectCondition.enabled = true;
			ModeSelectUnlockText.enabled = true;
			ModeSelectLabel.enabled = true;
			ModeSelectColorPanel.SetActive( true );

			ModeName.transform.localPosition = new Vector3(0,-302,0);
			ModeNameEnglish.transform.localPosition = new Vector3(0,-302,0);
			
			ModeSelectLabel.text = Singleton<GameData>.Instance.MODE_HARD_UNLOCK_COUNT.ToString();
		}

		// playBGM is called only when bgmType does not already match the mode, HARD for hard mode
		// and MAIN for the rest, so moving between two non-hard modes makes no call.
		if ( modeID == GameData.MODE_ID.HARD )
		{
			if ( Singleton<GameData>.Instance.bgmType != GameData.BGM_TYPE.HARD )
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().playBGM();
		}
		else
		{
			if ( Singleton<GameData>.Instance.bgmType != GameData.BGM_TYPE.MAIN )
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().playBGM();
		}

        // Korean uses the "_ko" name sprites; every other language falls back to the "_en"
        // sprites.
        if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
		{
			ModeName.SetActive( true );

			// Each case sets the name sprite and the shared selectModeIcon. NORMAL hides the icon,
			// wave also plays the effect_wave animation, and hard shows the effect switched off
			// above. A mode without a case leaves the name sprite and the icon as they were.
			switch(modeID)
			{
			case GameData.MODE_ID.NORMAL:
				ModeName.GetComponent<tk2dSprite>().SetSprite("name_normalmode_ko");
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.SetActive( false );
				break;
			case GameData.MODE_ID.TIME_ATTACK:
				ModeName.GetComponent<tk2dSprite>().SetSprite("name_timemode_ko");
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.SetActive( true );
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_time";
				break;
			case GameData.MODE_ID.WAVE:
				ModeName.GetComponent<tk2dSprite>().SetSprite("name_wavemode_ko");
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.SetActive( true );
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_wave";
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectWave.SetActive( true );
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectWave.GetComponent<tk2dSpriteAnimator>().Play( "effect_wave" );
				break;
			case GameData.MODE_ID.MEGAVOLT:
				ModeName.GetComponent<tk2dSprite>().SetSprite("name_megavoltmode_ko");
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.SetActive( true );
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_megavolt";
				break;
			case GameData.MODE_ID.HARD:
				ModeName.GetComponent<tk2dSprite>().SetSprite("name_hardmode_ko");
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.SetActive( true );
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_hard";
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectHardMode.SetActive( true );
				break;
			case GameData.MODE_ID.THIEF:
				ModeName.GetComponent<tk2dSprite>().SetSprite("name_thiefmode_ko");
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.SetActive( true );
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_thief";
				break;
			}
		}
		else
		{
			// Every language but Korean uses ModeNameEnglish; since both name objects were hidden
			// above, only one is active after the redraw.
			ModeNameEnglish.SetActive( true );
			
			switch(modeID)
			{
			case GameData.MODE_ID.NORMAL:
				ModeNameEnglish.GetComponent<tk2dSprite>().SetSprite("name_normalmode_en");
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.SetActive( false );
				break;
			case GameData.MODE_ID.TIME_ATTACK:
				ModeNameEnglish.GetComponent<tk2dSprite>().SetSprite("name_timemode_en");
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.SetActive( true );
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_time";
				break;
			case GameData.MODE_ID.WAVE:
				ModeNameEnglish.GetComponent<tk2dSprite>().SetSprite("name_wavemode_en");
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.SetActive( true );
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_wave";
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectWave.SetActive( true );
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectWave.GetComponent<tk2dSpriteAnimator>().Play( "effect_wave" );
				break;
			case GameData.MODE_ID.MEGAVOLT:
				ModeNameEnglish.GetComponent<tk2dSprite>().SetSprite("name_megavoltmode_en");
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.SetActive( true );
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_megavolt";
				break;
			case GameData.MODE_ID.HARD:
				ModeNameEnglish.GetComponent<tk2dSprite>().SetSprite("name_hardmode_en");
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.SetActive( true );
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_hard";
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectHardMode.SetActive( true );
				break;
			case GameData.MODE_ID.THIEF:
				ModeNameEnglish.GetComponent<tk2dSprite>().SetSprite("name_thiefmode_en");
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.SetActive( true );
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_thief";
				break;
			}
		}

		// GameMgr is refreshed on every full redraw, so each left or right step triggers
		// updateGameManager.
		Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().updateGameManager();

		_updateShopScore( ShopModeTop, modeBestLabel, modeTotalLabel );
	}

	/// <summary>
	/// Hides all three icons, then shows one per character tied to the mode: three for time attack,
	/// two for wave, one each for thief and megavolt, and none for normal, hard or any other mode.
	/// Each shown icon takes its lit sprite when getIsUnlockCharacter is true and the matching
	/// "ui_icon_off_" sprite otherwise.
	/// </summary>
	void _updateSelectModeCharacter( GameData.MODE_ID modeID )
	{
		modeCharacterIcon1.SetActive( false );
		modeCharacterIcon2.SetActive( false );
		modeCharacterIcon3.SetActive( false );

		switch(modeID)
		{
		case GameData.MODE_ID.TIME_ATTACK:
			modeCharacterIcon1.SetActive( true );
			modeCharacterIcon2.SetActive( true );
			modeCharacterIcon3.SetActive( true );
			
			if ( Singleton<GameData>.Instance.getIsUnlockCharacter( GameData.CHAR_ID.CHAR_FOOTBALL ) )
				modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_americanfootball";
			else
				modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_americanfootball";
			
			if ( Singleton<GameData>.Instance.getIsUnlockCharacter( GameData.CHAR_ID.CHAR_MUAYTHAI ) )
				modeCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_muaythai";
			else
				modeCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_muaythai";
			
			if ( Singleton<GameData>.Instance.getIsUnlockCharacter( GameData.CHAR_ID.CHAR_RHYTHMIC ) )
				modeCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_rhythmicgymnast";
			else
				modeCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_off_rhythmicgymnast";
			break;
		case GameData.MODE_ID.WAVE:
			modeCharacterIcon1.SetActive( true );
			modeCharacterIcon2.SetActive( true );
			
			if ( Singleton<GameData>.Instance.getIsUnlockCharacter( GameData.CHAR_ID.CHAR_SURFER ) )
				modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_surfer";
			else
				modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_surfer";
			
			if ( Singleton<GameData>.Instance.getIsUnlockCharacter( GameData.CHAR_ID.CHAR_VOLLEYBALL ) )
				modeCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_volleyball";
			else
				modeCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_volleyball";
			break;
		case GameData.MODE_ID.THIEF:
			modeCharacterIcon1.SetActive( true );
			
			if ( Singleton<GameData>.Instance.getIsUnlockCharacter( GameData.CHAR_ID.CHAR_SECRETAGENT ) )
				modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_secretagent";
			else
				modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_secretagent";
			break;
		case GameData.MODE_ID.MEGAVOLT:
			modeCharacterIcon1.SetActive( true );
			
			if ( Singleton<GameData>.Instance.getIsUnlockCharacter( GameData.CHAR_ID.CHAR_FRANKENSTEIN ) )
				modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_frankenstein";
			else
				modeCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_frankenstein";
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Chooses the header sprite and the best-score source from GameData.SelectMode. NORMAL and any
	/// mode not listed fall to the last branch. Every branch writes the same TotalScore to
	/// totalLabel; only the best score differs.
	/// </summary>
	void _updateShopScore( GameObject topBg, UILabel bestLabel, UILabel totalLabel )
	{
        ModeThiefStageIcon.enabled = false;

		if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK )
		{
			topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_timemode";
			_updateTimeModeScore( bestLabel, totalLabel );
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.WAVE )
		{
			topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_wavemode";
			_updateWaveModeScore( bestLabel, totalLabel );
		}
        else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.THIEF)
		{
			topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_thiefmode";
            ModeThiefStageIcon.enabled = true;			
			_updateThiefModeScore( bestLabel, totalLabel );
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT )
		{
			topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_megavoltmode";
			_updateMegavoltModeScore( bestLabel, totalLabel );
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD )
		{
			topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_hardmode";
			_updateHardModeScore( bestLabel, totalLabel );
		}
		else
		{
			topBg.GetComponent<UISprite>().spriteName = "ui_stop_top_normal";
			_updateNormalModeScore( bestLabel, totalLabel );
		}
	}

	void _updateMegavoltModeScore( UILabel bestLabel, UILabel totalLabel )
	{
		bestLabel.text = Singleton<UserData>.Instance.VoltScore.ToString();
		totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
	}

	void _updateHardModeScore( UILabel bestLabel, UILabel totalLabel )
	{
		bestLabel.text = Singleton<UserData>.Instance.HardScore.ToString();
		totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
	}

	void _updateNormalModeScore( UILabel bestLabel, UILabel totalLabel )
	{
		bestLabel.text = Singleton<UserData>.Instance.BestScore.ToString();
		totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
	}

	void _updateWaveModeScore( UILabel bestLabel, UILabel totalLabel )
	{
		bestLabel.text = Singleton<UserData>.Instance.WaveScore.ToString();
		totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
	}

	void _updateThiefModeScore( UILabel bestLabel, UILabel totalLabel )
	{
		bestLabel.text = Singleton<UserData>.Instance.ThiefScore.ToString();
		totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
	}

	/// <summary>
	/// TimeScore is read as hundredths of a second: the last two digits are the fraction, and the
	/// rest is whole seconds split into minutes and seconds. For example 12345 gives 45, then 123 %
	/// 60 = 3 and 123 / 60 = 2, shown as 2:03.45. Minutes are neither padded nor capped.
	/// </summary>
	void _updateTimeModeScore( UILabel bestLabel, UILabel totalLabel ) 
	{
		int score = Singleton<UserData>.Instance.TimeScore;

		// A score of zero shows a placeholder instead of 0:00.00.
		if ( score == 0 ) 
		{
			bestLabel.text = "-:--.--";
		} 
		else 
		{
			int millisecond = score % 100;
			int second = (score / 100) % 60;
			int minute = (score / 100) / 60;

			string s_second = second.ToString();
			// Seconds and the fraction are padded to two digits, so 3 becomes 03; minutes get no
			// padding.
			if ( second < 10 ) 
			{
				s_second = "0" + second;
			}

			string s_milliSecond = millisecond.ToString();
			if ( millisecond < 10) 
			{
				s_milliSecond = "0" + s_milliSecond;
			}

			string str = minute.ToString() + ":" + s_second + "." + s_milliSecond;			
			bestLabel.text = str;
		}

		totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
	}
}
