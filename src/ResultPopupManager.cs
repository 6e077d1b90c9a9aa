/*
 * Builds and drives the end-of-run result popup in a Unity scene. showResultPopup is the main
 * entry: it resets the popup, copies the staircase count into Score, updates missions, pet and
 * condition counters, and writes them through SaveData. _updateAccordingToMode picks the layout,
 * sound and labels for the bonus map or the selected mode. Whenever a run sets a record it calls
 * _showPostToWall, which stores that record and may open the review popup or a share call. Update
 * then reveals the bottom panel after a short delay. showInterstitialAd is a separate public entry
 * that picks either a featured popup or an interstitial ad, using counters in the GameData and
 * UserData singletons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ResultPopupManager : MonoBehaviour 
{
	/// <summary>
	/// Hidden by _initResultPopup and shown by _showBottomPanel once Update has counted
	/// BOTTOM_PANEL_SHOW_TIME.
	/// </summary>
	public GameObject bottomPanel;
	public GameObject nowScorePanel;
	public GameObject medalPanel;

	public UISprite scoreSprite;
	public UISprite bestSprite;
	public GameObject bestSpriteOn;
	public UISprite rewardSprite;
	public UISprite bonusSprite;
	public UISprite bonusStageSprite;

	public UILabel ScoreLabel;
	
	public GameObject medalBg;
	public GameObject medal;
	public GameObject medalHard;

	// THIEF
	public GameObject thiefOverPanel;
	public UISprite thiefModeOverClear;
	public UISprite thiefModeOverFailed;
	public UILabel thiefModeOverStageLabel;
	public UILabel thiefModeOverRewardLabel;

	// REVIEW
	public GameObject ReviewPopup;
	public GameObject ReviewPanel;
	public GameObject ReviewPopupButton;
	public GameObject ReviewPopupText;

	// MODE
	public GameObject OverModeButton;
	public GameObject OverModeButtonLock;
	public GameObject OverMapButton;
	public GameObject OverMapButtonLock;

	// BG
	public GameObject OverBg;
	public GameObject OverUI;

	// BEST SCORE
	public UILabel BestScoreLabel;

	// TIME MODE
	public GameObject timeModeFailed;

	// SOUND
	public GameObject GameOverSound;
	public GameObject TimeFinishSound;

	// NEW
	public GameObject newScore;

	// UNITY ADS
	public GameObject unityAdsPanel;

	// BONUS STAGE
	public GameObject bonusStageButton;

	// WAIT
	public GameObject waitPopup;

	/// <summary>
	/// Delay in seconds between _initResultPopup zeroing _nowTime and Update activating
	/// bottomPanel.
	/// </summary>
	private readonly float BOTTOM_PANEL_SHOW_TIME = 0.2f;

	/// <summary>
	/// Set by _showBottomPanel and cleared by _initResultPopup; while it is false, Update keeps
	/// adding frame time to _nowTime.
	/// </summary>
	private bool _isShowBottom;
	/// <summary>
	/// _isShowNowScore and _isShowMedal let their show methods act at most once per popup;
	/// _initResultPopup clears both.
	/// </summary>
	private bool _isShowNowScore;
	private bool _isShowMedal;
	
	/// <summary>
	/// Seconds added up by Update since the last reset; it stops growing once the bottom panel is
	/// shown.
	/// </summary>
	private float _nowTime;

	/// <summary>
	/// Set by _showPostToWall when a record is beaten, so that _showNowScorePanel runs the
	/// best-score effect.
	/// </summary>
	private bool _isBestScore;
	
	/// <summary>
	/// Lets other code check whether the delayed bottom panel is already up.
	/// </summary>
	public bool isShowButtom
	{
		get{
			return _isShowBottom;
		}
	}
	
	void Start () 
	{
	}
	
	/// <summary>
	/// Both map branches use the same delay. The check runs before the add, so with 0.1 s frames
	/// _nowTime reads 0, then 0.1, then 0.2, and the panel appears on the third frame. The fields
	/// start at false and 0, so this timer also runs before the first showResultPopup.
	/// </summary>
	void Update () 
	{
		if( !_isShowBottom)
		{
			if( Singleton<GameData>.Instance.SelectMap == GameData.MAP_ID.MAP_BONUS)
			{
				if( _nowTime >= BOTTOM_PANEL_SHOW_TIME)
				{
					_showBottomPanel();
				}
			}
			else
			{
				if( _nowTime >= BOTTOM_PANEL_SHOW_TIME)
				{
					_showBottomPanel();
				}
			}
			
			_nowTime += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Called first in showResultPopup, so every popup starts with the bottom panel hidden, the ad
	/// and bonus buttons hidden with the reward text moved back to x = 0, the timer at zero and all
	/// flags cleared.
	/// </summary>
	private void _initResultPopup()
	{
		hideUnityAdsButton();
		_hideBonusStageButton();
		bottomPanel.SetActive( false);

		_isShowBottom = false;
		_isShowNowScore = false;
		_isShowMedal = false;

		_nowTime = 0f;
		
		_isBestScore = false;
	}
	
	/// <summary>
	/// A repeat call returns early. When a record was set, the best-score effect runs before the
	/// panel is activated.
	/// </summary>
	private void _showNowScorePanel()
	{
		if( _isShowNowScore)
			return;
		if( _isBestScore)
			_showBestScoreEffect();
		nowScorePanel.SetActive( true);
		
		_isShowNowScore = true;
	}
	
	private void _showMedalPanel()
	{
		if( _isShowMedal)
			return;
		medalPanel.SetActive( true);
		
		_isShowMedal = true;
	}
	
	private void _showBestScoreEffect()
	{
	}
	
	private void _showBottomPanel()
	{
		bottomPanel.SetActive( true);
		
		_isShowBottom = true;
	}
	
	/// <summary>
	/// Acts only on non-bonus maps. It first resets to the hidden bonus-stage layout. It then shows
	/// the bonus-stage button if every bonus is collected; otherwise the ad button if
	/// _isActiveUnityAds allows it, or else hides the ad button. The bonus-stage button takes
	/// priority, and in that case the ad panel stays hidden from showResultPopup. Last, this run's
	/// score is added to the map's condition counter.
	/// </summary>
	private void _updateBonusPanel()
	{
		if( Singleton<GameData>.Instance.SelectMap != GameData.MAP_ID.MAP_BONUS)
		{
			_hideBonusStageButton();
			
			if( _isActiveBonusStage())
			{
				_showBonusStageButton();
			}
			else if( _isActiveUnityAds())
			{
				showUnityAdsButton();
			}
			else
			{
				hideUnityAdsButton();
			}
			
			_updateMapStairsCount();
		}
	}
	
	/// <summary>
	/// Must run after Score has been set from StaircaseCount, because every branch reads Score. It
	/// first restores the shared widgets that an earlier THIEF or HARD result may have hidden or
	/// swapped. The bonus map then overrides the layout. Other maps choose sprites, positions,
	/// sound and the best label by SelectMode, and NORMAL or any unlisted mode falls through to the
	/// last branch.
	/// </summary>
	private void _updateAccordingToMode()
	{
		scoreSprite.enabled = true;
		bestSprite.enabled = true;
		ScoreLabel.enabled = true;

		medal.SetActive(true);
		medalHard.SetActive(false);

		// On the bonus map no record is compared or reported, and the score label shows the
		// collected coin count instead of Score.
		if( Singleton<GameData>.Instance.SelectMap == GameData.MAP_ID.MAP_BONUS)
		{
			OverUI.SetActive( false);
			rewardSprite.enabled = false;
			OverBg.GetComponent<UISprite>().spriteName = "ui_gameover_layer_bonus";
			medalBg.SetActive(false);
			ScoreLabel.transform.localPosition = new Vector3( 1, -180f, 0);
			BestScoreLabel.enabled = false;
			
			// SOUND
			if( Singleton<GameData>.Instance.Music)
				GameOverSound.audio.Play();

			ScoreLabel.text = Singleton<GameData>.Instance.bonusInfo.coinCount.ToString();
		}
		else
		{
			OverBg.GetComponent<UISprite>().spriteName = "ui_result_bg";
			
			medalBg.SetActive(true);
			ScoreLabel.transform.localPosition = new Vector3( 1, -65f, 0);
			BestScoreLabel.enabled = true;

			rewardSprite.enabled = true;
			
			if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK)
			{
				scoreSprite.spriteName = "ui_gameover_time";
				bestSprite.spriteName = "ui_gameover_besttime";
				bestSprite.transform.localPosition = new Vector3( 25f, 56f, 0f);
				BestScoreLabel.transform.localPosition = new Vector3( 145, -22f, 0);

				// Times are kept as whole hundredths of a second. A stored best of 0 is treated as
				// having no best time yet.
				int nBestTime = Singleton<UserData>.Instance.TimeScore;
				int nNowTime = (int)(Singleton<GameData>.Instance.timeModeStartTime*100);

				// A positive timeModeCount takes the failed path: only the failed marker shows,
				// and no time is stored or reported.
				if(Singleton<GameData>.Instance.timeModeCount > 0)
				{
					// SOUND
					if( Singleton<GameData>.Instance.Music)
						GameOverSound.audio.Play();

					ScoreLabel.enabled = false;
					timeModeFailed.SetActive( true);
				}
				else
				{
					// SOUND
					if( Singleton<GameData>.Instance.Music)
						TimeFinishSound.audio.Play();

					// Splits hundredths into parts. For example, 7523 gives ms 23, sec 75 % 60 =
					// 15 and min 75 / 60 = 1, shown as 1:15.23. Seconds below 10 get a leading
					// zero.
					int ms = nNowTime%100;
					int sec = (nNowTime/100)%60;
					int min = (nNowTime/100)/60;

					string szSec = sec.ToString();
					if( sec < 10)
						szSec = "0" + sec;

					string szScore = min.ToString() + ":" + szSec + "." + ms.ToString("00");
					ScoreLabel.text = szScore;

					// A lower time is better. The new best is saved here, so _showPostToWall only
					// swaps the sprite for this mode. nBestTime is reloaded so that the best label
					// below shows the new time.
					if( nBestTime == 0 || nNowTime < nBestTime)
					{
						Singleton<UserData>.Instance.TimeScore = nNowTime;
						Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.TIME_SCORE, nNowTime.ToString());
						nBestTime = Singleton<UserData>.Instance.TimeScore;
						_showPostToWall();
					}
					
					// GAME CENTER TIME SCORE
					GameCenter.ReportScore( nNowTime);
				}
			
				// The best label is filled on both the failed and the finished path, using the
				// same split as the current time.
				int bestMs = nBestTime%100;
				int bestSec = (nBestTime/100)%60;
				int minute = (nBestTime/100)/60;
				
				string szBestSec = bestSec.ToString();
				if( bestSec < 10)
					szBestSec = "0" + bestSec;

				string szBestTime = minute.ToString() + ":" + szBestSec + "." + bestMs.ToString("00");
				BestScoreLabel.text = szBestTime;
			}
			else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.WAVE)
			{
				scoreSprite.spriteName = "ui_gameover_wavescore";
				bestSprite.spriteName = "ui_gameover_wavebest";
				bestSprite.transform.localPosition = new Vector3( 90f, 56f, 0f);
				BestScoreLabel.transform.localPosition = new Vector3( 175f, -22f, 0);

				// SOUND
				if( Singleton<GameData>.Instance.Music)
					GameOverSound.audio.Play();

				// The comparison is strictly greater, so a tie is not a record. _showPostToWall
				// writes the new WaveScore before the best label is filled, so the label already
				// shows the new value; the MEGAVOLT, HARD and default branches follow the same
				// order.
				if( Singleton<GameData>.Instance.Score > Singleton<UserData>.Instance.WaveScore)
				{
					_showPostToWall();
				}


				ScoreLabel.text = Singleton<GameData>.Instance.Score.ToString();	
				BestScoreLabel.text = Singleton<UserData>.Instance.WaveScore.ToString();
				
				// GAME CENTER WAVE SCORE
				GameCenter.ReportScore( Singleton<GameData>.Instance.Score);
			}
			else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.THIEF)
			{
				scoreSprite.enabled = false;
				bestSprite.enabled = false;
				ScoreLabel.enabled = false;
				BestScoreLabel.enabled = false;

				medalBg.SetActive(false);

				thiefOverPanel.SetActive(true);

				thiefModeOverClear.enabled = false;
				thiefModeOverFailed.enabled = false;

				// The stage label shows ThiefScore before this run's increment, and the reward is
				// also looked up from that earlier value.
				thiefModeOverStageLabel.text = Singleton<UserData>.Instance.ThiefScore.ToString();

				if( Singleton<GameData>.Instance.isCatchThief)
				{
					// SOUND
					if( Singleton<GameData>.Instance.Music)
						TimeFinishSound.audio.Play();

					thiefModeOverClear.enabled = true;
					
					int nReward = Singleton<GameData>.Instance.getThiefModeReward( Singleton<UserData>.Instance.ThiefScore);
					thiefModeOverRewardLabel.text = "cx" + nReward.ToString();
					
					// Incremented before the report and before _showPostToWall, so both the saved
					// THIEF_SCORE and the review rule use the new value. The coins added just
					// below are written by the COIN_COUNT save in showResultPopup, which runs
					// after this method.
					Singleton<UserData>.Instance.ThiefScore = Singleton<UserData>.Instance.ThiefScore+1;
					
					Singleton<UserData>.Instance.coinCount += nReward;
					Singleton<UserData>.Instance.updateCoinCount();
					
					// GAME CENTER THIEF SCORE
					GameCenter.ReportScore( Singleton<UserData>.Instance.ThiefScore);
					
					_showPostToWall();
				}
				else
				{
					// SOUND
					if( Singleton<GameData>.Instance.Music)
						GameOverSound.audio.Play();

					thiefModeOverFailed.enabled = true;

					thiefModeOverRewardLabel.text = "cx" + 0;
				}
			}
			else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT)
			{
				scoreSprite.spriteName = "ui_gameover_megavoltscore";
				bestSprite.spriteName = "ui_gameover_megavoltbest";
				bestSprite.transform.localPosition = new Vector3( 90f, 56f, 0f);
				BestScoreLabel.transform.localPosition = new Vector3( 175f, -22f, 0);

				// SOUND
				if( Singleton<GameData>.Instance.Music)
					GameOverSound.audio.Play();

				if( Singleton<GameData>.Instance.Score > Singleton<UserData>.Instance.VoltScore)
				{
					_showPostToWall();
				}


				ScoreLabel.text = Singleton<GameData>.Instance.Score.ToString();	
				BestScoreLabel.text = Singleton<UserData>.Instance.VoltScore.ToString();
				
				// GAME CENTER MEGAVOLT SCORE
				GameCenter.ReportScore( Singleton<GameData>.Instance.Score);
			}
			else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD)
			{
				// HARD swaps the normal medal for medalHard.
				scoreSprite.spriteName = "ui_gameover_hardscore";
				bestSprite.spriteName = "ui_gameover_hardbest";

				medal.SetActive(false);
				medalHard.SetActive(true);

				// SOUND
				if( Singleton<GameData>.Instance.Music)
					GameOverSound.audio.Play();

				if( Singleton<GameData>.Instance.Score > Singleton<UserData>.Instance.HardScore)
				{
					_showPostToWall();
				}
				
				ScoreLabel.text = Singleton<GameData>.Instance.Score.ToString();	
				BestScoreLabel.text = Singleton<UserData>.Instance.HardScore.ToString();
				
				// GAME CENTER HARD SCORE
				GameCenter.ReportScore( Singleton<GameData>.Instance.Score);
			}
			else
			{
				scoreSprite.spriteName = "ui_gameover_score";
				bestSprite.spriteName = "ui_gameover_best";
				bestSprite.transform.localPosition = new Vector3( 15f, 56f, 0f);
				BestScoreLabel.transform.localPosition = new Vector3( 110, -22f, 0);

				// SOUND
				if( Singleton<GameData>.Instance.Music)
					GameOverSound.audio.Play();

				if( Singleton<GameData>.Instance.Score > Singleton<UserData>.Instance.BestScore)
				{
					_showPostToWall();
				}
				
				ScoreLabel.text = Singleton<GameData>.Instance.Score.ToString();	
				BestScoreLabel.text = Singleton<UserData>.Instance.BestScore.ToString();
				
				// GAME CENTER MAP SCORE				
				GameCenter.ReportScore( Singleton<GameData>.Instance.Score);
			}
		}
	}

	/// <summary>
	/// The order of steps matters here. Score is overwritten with StaircaseCount before anything
	/// reads it. _updateAccordingToMode runs before the COIN_COUNT save so that thief rewards are
	/// stored. CONDITION is saved a second time because CONDITION_SPECIAL and the map counter
	/// change after the first save. updateSaveData and the GameMgr reset are the final steps.
	/// </summary>
	public void showResultPopup()
	{
		_initResultPopup();

		OverBg.SetActive( true);
		OverUI.SetActive( true);
		bestSpriteOn.SetActive(false);

		// Turns off multi-touch on the UICamera of the object named Camera.
		UnityEngine.GameObject.Find("Camera").GetComponent<UICamera>().allowMultiTouch = false;

		ScoreLabel.enabled = true;

		timeModeFailed.SetActive(false);
		thiefOverPanel.SetActive(false);

		// LABEL
		ScoreLabel.enabled = true;
		BestScoreLabel.enabled = true;
		medalBg.SetActive(true);

		// Every later comparison, reward and counter in this method and in the methods it calls
		// uses this value.
		Singleton<GameData>.Instance.Score = Singleton<GameData>.Instance.StaircaseCount;

		// This only unlocks the mode button; when the icon flag is false, the button is left in
		// its current state.
		if( Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.UNLOCK_MODE])
		{
			OverModeButton.SetActive(true);
			OverModeButtonLock.SetActive(false);
		}

		Singleton<UserData>.Instance.updateDailyMissionCount
		(
			Singleton<GameData>.Instance.SelectCharacter, 
			Singleton<GameData>.Instance.StaircaseCount
		);

		Singleton<UserData>.Instance.updateMissionCount( 
			Singleton<GameData>.Instance.SelectCharacter, 
			Singleton<GameData>.Instance.SelectMode,
			Singleton<GameData>.Instance.StaircaseCount
			);
		  
		// pre-DATA
		if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.NORMAL && Singleton<GameData>.Instance.Score > 0)
		{
			// Only NORMAL runs with a positive score replace the stored previous score and
			// character. The character is saved as its integer enum value.
			Singleton<UserData>.Instance.preScore = Singleton<GameData>.Instance.Score;
			Singleton<UserData>.Instance.preCharID = Singleton<GameData>.Instance.SelectCharacter;
			Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.PRE_SCORE , Singleton<UserData>.Instance.preScore.ToString());
			Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.PRE_CHAR, Convert.ToInt32(Singleton<UserData>.Instance.preCharID).ToString());
		}

		// bonusCount grows by the score of every run, whatever the mode or map.
		Singleton<UserData>.Instance.bonusCount += Singleton<GameData>.Instance.Score;

		// MODE RESULT
		_updateAccordingToMode();	

		unityAdsPanel.SetActive(false);
		bonusStageButton.SetActive(false);
		
		// DATA SAVE
		Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.COIN_COUNT , Singleton<UserData>.Instance.coinCount.ToString());
		Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.BONUS_COUNT , Singleton<UserData>.Instance.bonusCount.ToString());
		Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.CONDITION , Singleton<SaveData>.Instance.getDictionaryToString( Singleton<UserData>.Instance.conditionDictionary));
		Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.BONUS_ITEM , Singleton<SaveData>.Instance.getDictionaryToString( Singleton<UserData>.Instance.bonusDictionary));

		
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().stopBGM();
		
		// RANKING
		Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().StringRanking();
		
		// TOTAL SCORE
		Singleton<UserData>.Instance.TotalScore += Singleton<GameData>.Instance.Score;
		Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.TOTAL_SCORE, Singleton<UserData>.Instance.TotalScore.ToString());
		
		// PET
		UserData.PetInfo petInfo = Singleton<UserData>.Instance.getPetInfo( Singleton<UserData>.Instance.selectedPetID);
		// Pet gain starts at Score and doubles once for the animal character and again for the
		// pet-exp item. For example, Score 30 with both gives 30 * 2 * 2 = 120 added to the old
		// count.
		int nOldPetCount = petInfo.count;
		int nPetGetCount = Singleton<GameData>.Instance.Score;
		if( Singleton<GameData>.Instance.SelectCharacter == GameData.CHAR_ID.CHAR_ANIMAL)
			nPetGetCount *= 2;
		if( Singleton<GameData>.Instance.useGameItemList.Contains( GameData.GAME_ITEM.PET_EXP ) )
			nPetGetCount *= 2;

		Singleton<UserData>.Instance.updatePetCount( Singleton<UserData>.Instance.selectedPetID, (nOldPetCount + nPetGetCount));
		
		// CONDITION
		Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_SPECIAL]++;
		
		// UNLOCK CHAR SHOW
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().UnLookCharacterShow();
		
		// GAME CENTER
		CheckAchievement();
		
		// PVP TICKET
		if( GPGSManager.getInstance().isLoginGPGS)
		{
			// The PVP ticket count is written only when GPGSManager reports a login.
			Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.PVP_TICKET, Singleton<UserData>.Instance.pvpTicketCount.ToString());
		}

		_updateBonusPanel();
		// Saved again because CONDITION_SPECIAL and _updateMapStairsCount changed
		// conditionDictionary after the first CONDITION save.
		Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.CONDITION , Singleton<SaveData>.Instance.getDictionaryToString( Singleton<UserData>.Instance.conditionDictionary));
		Singleton<SaveData>.Instance.updateSaveData();
		Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onResetButtonTouch();
	}
	
	private void CheckAchievement()
	{
		GameCenter.CheckAchievement();
	}

	/// <summary>
	/// _showPostToWall passes this picture path to the share call.
	/// </summary>
	public string PicUrlPath()
	{
		return GameCenter.PicUrlPath();
	}
	
	/// <summary>
	/// Adds Score to the current map's condition counter and caps it at 50000. For example, 49980 +
	/// 40 = 50020 is stored as 50000. Maps without a case, including the bonus map, change nothing.
	/// </summary>
	private void _updateMapStairsCount()
	{
		switch( Singleton<GameData>.Instance.SelectMap)
		{
			case GameData.MAP_ID.MAP_TOWER:
				
				Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_TOWER] += Singleton<GameData>.Instance.Score;
				
				if( Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_TOWER] >= 50000)
					Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_TOWER] = 50000;
					
				break;
			case GameData.MAP_ID.MAP_JUNGLE:
				
				Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_JUNGLE] += Singleton<GameData>.Instance.Score;
				
				if( Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_JUNGLE] >= 50000)
					Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_JUNGLE] = 50000;
				
				break;
			case GameData.MAP_ID.MAP_SPACECITY:
				
				Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_SPACECITY] += Singleton<GameData>.Instance.Score;
				
				if( Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_SPACECITY] >= 50000)
					Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_SPACECITY] = 50000;
				
				break;
			case GameData.MAP_ID.MAP_TREE:
				
				Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_TREE] += Singleton<GameData>.Instance.Score;
				
				if( Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_TREE] >= 50000)
					Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_TREE] = 50000;
				
				break;
			case GameData.MAP_ID.MAP_CANDY:
				
				Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_CANDY] += Singleton<GameData>.Instance.Score;
				
				if( Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_CANDY] >= 50000)
					Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_CANDY] = 50000;
				
				break;
			case GameData.MAP_ID.MAP_CEMETERY:
				
				Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_CEMETERY] += Singleton<GameData>.Instance.Score;
				
				if( Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_CEMETERY] >= 50000)
					Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_CEMETERY] = 50000;
				
				break;
		}
	}
	
	/// <summary>
	/// Runs from _updateAccordingToMode whenever a run sets a record. It sets the best flag and
	/// shows the new-record marker. For WAVE, MEGAVOLT, HARD and the default case it copies Score
	/// into that mode's best field, saves it and swaps bestSpriteOn to the mode's "on" sprite.
	/// TIME_ATTACK only swaps the sprite, because the caller stored the time. THIEF only saves, and
	/// shows no best sprite.
	/// </summary>
	private void _showPostToWall()
	{
		_isBestScore = true;

		newScore.SetActive( true);

		if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK)
		{
			bestSpriteOn.GetComponent<UISprite>().spriteName = "ui_gameover_besttime_on";
			bestSpriteOn.SetActive(true);
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.WAVE)
		{
			Singleton<UserData>.Instance.WaveScore = Singleton<GameData>.Instance.Score;
			Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.WAVE_SCORE, Singleton<UserData>.Instance.WaveScore.ToString());
			
			bestSpriteOn.GetComponent<UISprite>().spriteName = "ui_gameover_wavebest_on";
			bestSpriteOn.SetActive(true);
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.THIEF)
		{
			// The caller has already incremented ThiefScore, so the saved value includes this
			// clear.
			Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.THIEF_SCORE, Singleton<UserData>.Instance.ThiefScore.ToString());
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT)
		{
			Singleton<UserData>.Instance.VoltScore = Singleton<GameData>.Instance.Score;
			Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.VOLT_SCORE, Singleton<UserData>.Instance.VoltScore.ToString());

			bestSpriteOn.GetComponent<UISprite>().spriteName = "ui_gameover_megavoltbest_on";
			bestSpriteOn.SetActive(true);
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD)
		{
			Singleton<UserData>.Instance.HardScore = Singleton<GameData>.Instance.Score;
			Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.HARD_SCORE, Singleton<UserData>.Instance.HardScore.ToString());
			
			bestSpriteOn.GetComponent<UISprite>().spriteName = "ui_gameover_hardbest_on";
			bestSpriteOn.SetActive(true);
		}
		else
		{
			Singleton<UserData>.Instance.BestScore = Singleton<GameData>.Instance.Score;
			Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.BEST_SCORE, Singleton<UserData>.Instance.BestScore.ToString());
			
			bestSpriteOn.GetComponent<UISprite>().spriteName = "ui_gameover_best_on";
			bestSpriteOn.SetActive(true);
		}
		
		
		// REVIEW 
		if( (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.NORMAL && Singleton<GameData>.Instance.Score >= 100) ||
		   (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK && (int)(Singleton<GameData>.Instance.timeModeStartTime*100) <= 4200) ||
		   (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.WAVE && Singleton<GameData>.Instance.Score >= 100) ||
		   (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.THIEF && Singleton<UserData>.Instance.ThiefScore > 0 && (Singleton<UserData>.Instance.ThiefScore-1)%5==0) ||
		   (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT && Singleton<GameData>.Instance.Score >= 100))
		{
			// Reached only when the mode's rule holds. NORMAL, WAVE and MEGAVOLT need a Score of
			// 100 or more. TIME_ATTACK needs timeModeStartTime * 100 to be at most 4200. THIEF
			// needs ThiefScore - 1 to be a multiple of 5, such as 1, 6 or 11. HARD never passes.
			// Beyond that, at least 10 plays are required.
			if( Singleton<UserData>.Instance.PlayCount >= 10)
			{
				// STAR POPUP CHECK
				if( Singleton<GameData>.Instance.nGameCount >= Singleton<GameData>.Instance.adsMaxCount)
					Singleton<GameData>.Instance.nGameCount = Singleton<GameData>.Instance.adsMaxCount-1;

				// AD TIME CHECK
				float nowTime = Time.time;

				// REVIEW POPUP
				bool isShowReviewPopup = false;

				// nGameCount has just been capped at adsMaxCount - 1. The review popup is chosen
				// when CONDITION_BEST is 0 or 2 and the REVIEW_POPUP icon flag is false.
				// CONDITION_BEST is incremented on every pass, so these are the first and third
				// qualifying records.
				if( Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_BEST] == 0 && !Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.REVIEW_POPUP])
					isShowReviewPopup = true;
				else if( Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_BEST] == 2 && !Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.REVIEW_POPUP])
					isShowReviewPopup = true;


				// CHECK ROTATE
				Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_BEST]++;


				// Showing the review popup sets isActiveReviewPopup and puts unityAdsCount at -1.
				// Otherwise the share call gets the picture path, the ranking string and two
				// localized texts.
				if( isShowReviewPopup)
				{
					ReviewPopup.SetActive(true);
					ReviewPanel.GetComponent<TweenScale>().PlayForward();
					
					ReviewPopupButton.GetComponent<UISprite>().spriteName = Singleton<LanguageMgr>.Instance.getReviewPopupButton( Singleton<LanguageMgr>.Instance.LanguageType);
					ReviewPopupText.GetComponent<UISprite>().spriteName = Singleton<LanguageMgr>.Instance.getReviewPopupText( Singleton<LanguageMgr>.Instance.LanguageType);
					
					Singleton<GameData>.Instance.isActiveReviewPopup = true;
					Singleton<GameData>.Instance.unityAdsCount = -1;
					
				}
				else
				{
					var url = PicUrlPath();
					// FACE BOOK SHARE MESSAGE
					AndroidPluginManager.GetInstance().AndroidPluginFaceBook( url, "https://itunes.apple.com/kr/app/muhan-ui-geumgo-130xes/id947742764?mt=8", Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().StringRanking(), Singleton<LanguageMgr>.Instance.g_mapLanguageText[Singleton<LanguageMgr>.Instance.LanguageType].strITunesText, Singleton<LanguageMgr>.Instance.g_mapLanguageText[Singleton<LanguageMgr>.Instance.LanguageType].strFaceBookText);
				}
			}
		}
	}
	
	/// <summary>
	/// True only when every BONUS_TYPE value is marked true in bonusDictionary; the loop stops at
	/// the first false.
	/// </summary>
	private bool _isActiveBonusStage()
	{
		bool isActive = true;

		foreach( GameData.BONUS_TYPE type in Enum.GetValues( typeof( GameData.BONUS_TYPE)))
		{
			if( !Singleton<UserData>.Instance.bonusDictionary[type])
			{
				isActive = false;
				break;
			}
		}

		return isActive;
	}
	
	/// <summary>
	/// With a positive nVideoCount the button needs a count of at least 5 and a ready ad, so counts
	/// 1 to 4 return false. With zero or less, it needs 200 seconds since startTimeUnityAds and a
	/// ready ad.
	/// </summary>
	private bool _isActiveUnityAds()
	{
		if( Singleton<GameData>.Instance.nVideoCount > 0)
		{
			if( Singleton<GameData>.Instance.nVideoCount >= 5 && Singleton<UserData>.Instance.getIsReadyUnityAds())
			{
				return true;
			}
		}
		else
		{
			float nowTime = Time.time;
			float TimeDif = nowTime - Singleton<GameData>.Instance.startTimeUnityAds;

			if( TimeDif >= 200f && Singleton<UserData>.Instance.getIsReadyUnityAds())
			{
				return true;
			}
		}

		return false;
	}
	
	/// <summary>
	/// The Free and Result pairs move the same three widgets; Free toggles bonusStageSprite and
	/// Result toggles bonusSprite. Left places them at x = -155 to make room for a button, and
	/// Default puts them back at x = 0 at the same heights.
	/// </summary>
	private void _moveLeftFreeText()
	{
		rewardSprite.transform.localPosition = new Vector3( -155f, -115f, 0);
		bonusStageSprite.enabled = true;

		medalBg.transform.localPosition = new Vector3( -155f, -236f, 0);
		thiefModeOverRewardLabel.transform.localPosition = new Vector3( -155f, -265f, 0);
	}
	
	private void _moveDefaultFreeText()
	{
		rewardSprite.transform.localPosition = new Vector3( 0f, -115f, 0);
		bonusStageSprite.enabled = false;

		medalBg.transform.localPosition = new Vector3( 0, -236f, 0);
		thiefModeOverRewardLabel.transform.localPosition = new Vector3( 0, -265f, 0);
	}
	
	private void _moveLeftResultText()
	{
		rewardSprite.transform.localPosition = new Vector3( -155f, -115f, 0);
		bonusSprite.enabled = true;

		medalBg.transform.localPosition = new Vector3( -155f, -236f, 0);
		thiefModeOverRewardLabel.transform.localPosition = new Vector3( -155f, -265f, 0);
	}
	
	private void _moveDefaultResultText()
	{
		rewardSprite.transform.localPosition = new Vector3( 0f, -115f, 0);
		bonusSprite.enabled = false;

		medalBg.transform.localPosition = new Vector3( 0, -236f, 0);
		thiefModeOverRewardLabel.transform.localPosition = new Vector3( 0, -265f, 0);
	}
	
	/// <summary>
	/// Acts only when showAdsCount is exactly 2 or 5. It picks at random among featured types whose
	/// shown value is 0. It returns false, changing no counter, if there are none, if the pick is
	/// an unlocked pet or character, or if its shown value is positive or its featured count is 3
	/// or more. On success it resets nGameCount and raises showAdsCount, so the same count does not
	/// trigger again.
	/// </summary>
	private bool _isShowFeaturedPopup()
	{
		bool isActiveFeatured = false;
		
		if( Singleton<GameData>.Instance.showAdsCount == 2 ||
		   Singleton<GameData>.Instance.showAdsCount == 5)
		{
			List<GameData.FEATURED_TYPE> showItemList = new List<GameData.FEATURED_TYPE>();
			
			foreach( KeyValuePair<GameData.FEATURED_TYPE, int> Item in Singleton<UserData>.Instance.isShowFeaturedDictionary)
			{
				if( Item.Value == 0)
					showItemList.Add( Item.Key);
			}
			
			if( showItemList.Count == 0)
			{
				Debug.Log( "FEATURED NO ITEM");
				return false;
			}
			
			// SHOW FEATURED POPUP
			isActiveFeatured = true;
			
			// The integer overload of Random.Range excludes its maximum, so the index always falls
			// inside the list.
			int nRandomItem = UnityEngine.Random.Range( 0, showItemList.Count);
			GameData.FEATURED_TYPE selectType = showItemList[nRandomItem];
			
			// CHECK GOLD PIG
			if( selectType == GameData.FEATURED_TYPE.GOLD_PIG && Singleton<GameData>.Instance.getIsUnlockPet(GameData.PET_ID.PET_GOLDENPIG))
			{
				Debug.Log( "FEATURED HAVE ITEM GOLD PIG");
				return false;
			}
			else if( selectType == GameData.FEATURED_TYPE.CHAR_ANIMAL && Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_ANIMAL))
			{
				Debug.Log( "FEATURED HAVE ITEM CHAR ANIMAL");
				return false;
			}
			else if( Singleton<UserData>.Instance.isShowFeaturedDictionary[selectType] > 0  || Singleton<UserData>.Instance.featuredCountDictionary[selectType] >= 3)
			{
				Debug.Log( "FEATURED ALREADY ITEM");
				return false;
			}
			
			// INIT
			Singleton<GameData>.Instance.nGameCount = 0;
			Singleton<GameData>.Instance.showAdsCount++;
			
			Singleton<UserData>.Instance.updateIsShowFeatured( selectType);
			Singleton<UserData>.Instance.updateFeaturedCount( selectType);
			
			
			_showFeaturedPopup( selectType);
		}
		
		
		return isActiveFeatured;
	}
	
	/// <summary>
	/// Activates the featured panel, fills it for the chosen type, then plays its scale tween.
	/// </summary>
	private void _showFeaturedPopup( GameData.FEATURED_TYPE type)
	{
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().FeaturedPanel.SetActive( true);
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().FeaturedPanel.GetComponent<FeaturedPopupManager>().updateFeaturedPopup( type);
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().FeaturedPopup.GetComponent<TweenScale>().PlayForward();
	}

	/// <summary>
	/// A featured popup takes the place of any ad, and in debug mode only the counters advance. If
	/// adsMaxCount still equals DEFAULT_ADS_COUNT and less than MIN_ADS_TIME has passed since
	/// startTime, no ad is shown and nGameCount is set to adsMaxCount - 1. Otherwise the timer and
	/// counts reset and one interstitial is shown.
	/// </summary>
	public void showInterstitialAd( bool isOnlyAdMob = false)
	{
		if( _isShowFeaturedPopup())
			return;

		if( Singleton<GameData>.Instance.isDebugMode)
		{
			Singleton<GameData>.Instance.showAdsCount++;
			Singleton<GameData>.Instance.unityAdsCount++;
			return;
		}
		
		float nowTime = Time.time;
		float TimeDif = nowTime - Singleton<GameData>.Instance.startTime;
		
		if( Singleton<GameData>.Instance.adsMaxCount == Singleton<GameData>.Instance.DEFAULT_ADS_COUNT &&
		   TimeDif < Singleton<GameData>.Instance.MIN_ADS_TIME)
		{
			Singleton<GameData>.Instance.nGameCount = Singleton<GameData>.Instance.adsMaxCount - 1;
		}
		else
		{
			Singleton<GameData>.Instance.startTime = nowTime;
			Singleton<GameData>.Instance.adsMaxCount = Singleton<GameData>.Instance.DEFAULT_ADS_COUNT;
			Singleton<GameData>.Instance.nGameCount = 0;
			
			// With isOnlyAdMob, an even adMobCount uses AndroidPluginShowInterstitial and an odd
			// one uses the other providers, so counts 0, 1, 2 alternate default, other, default.
			// In Korean, odd cases alternate again on inmobiAdCount. The odd step of that second
			// alternation falls back to the second plugin interstitial when
			// isLoadInterstitialPopup is false.
			if( isOnlyAdMob)
			{
				if( Singleton<UserData>.Instance.adMobCount % 2 == 0)
				{
					AndroidPluginManager.GetInstance().AndroidPluginShowInterstitial();
				}
				else
				{
                    if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
                    {
                        if (Singleton<UserData>.Instance.inmobiAdCount % 2 == 0)
                        {
                            AndroidPluginManager.GetInstance().AndroidPluginShowInMobiInterstitial();
                        }
                        else
                        {
                            if (Singleton<UserData>.Instance.isLoadInterstitialPopup)
                                TnkAd.Plugin.Instance.showInterstitialAd("infinitestairs_interstitial");
                            else
                                AndroidPluginManager.GetInstance().AndroidPluginShowInMobiInterstitial();
                        }
                    }
                    else
                    {
                        AndroidPluginManager.GetInstance().AndroidPluginShowInMobiInterstitial();
                    }
					
					Singleton<UserData>.Instance.inmobiAdCount++;
				}
				
				Singleton<UserData>.Instance.adMobCount++;
			}
			else
			{
				// Without isOnlyAdMob, only Korean alternates between two plugin interstitials on
				// adCount; every other language uses AndroidPluginShowInterstitial.
				if( Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
				{
					if( Singleton<UserData>.Instance.adCount % 2 == 0)
					{
						AndroidPluginManager.GetInstance().AndroidPluginShowValuepotionInterstitial();
					}
					else
					{
						AndroidPluginManager.GetInstance().AndroidPluginShowInterstitial();
					}
					
					Singleton<UserData>.Instance.adCount++;
				}
				else
				{
					AndroidPluginManager.GetInstance().AndroidPluginShowInterstitial();
				}
			}
			
			
			// These two counters advance only on the ad path, not when the time check skipped the
			// ad.
			Singleton<GameData>.Instance.showAdsCount++;
			Singleton<GameData>.Instance.unityAdsCount++;
		}
	}
	
	/// <summary>
	/// The show and hide pairs also move the reward text, which is why _updateBonusPanel hides the
	/// bonus-stage button first to reset positions before choosing which button to show.
	/// </summary>
	public void showUnityAdsButton()
	{
		_moveLeftResultText();
		unityAdsPanel.SetActive(true);
	}
	
	public void hideUnityAdsButton()
	{
		_moveDefaultResultText();
		unityAdsPanel.SetActive(false);
	}
	
	public void _showBonusStageButton()
	{
		_moveLeftFreeText();
		bonusStageButton.SetActive(true);
	}
	
	public void _hideBonusStageButton()
	{
		_moveDefaultFreeText();
		bonusStageButton.SetActive(false);
	}
}
