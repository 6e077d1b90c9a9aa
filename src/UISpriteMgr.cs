/*
 * Runs every screen of the game's interface from one MonoBehaviour. Update polls the shared
 * GameData.ChangeUI flag, hides all screen roots, brings the background music in line and calls
 * the _scene method for GameData.UIScene, so other code changes screens by setting UIScene and
 * ChangeUI rather than by calling in. The screen methods read and write the UserData, GameData,
 * SaveData and LanguageMgr singletons, filling labels, picking sprites by mode and language, and
 * starting per-run state when the game screen first opens. A game over can pass through a featured
 * popup or an interstitial before the result popup. Result screens chain unlock popups, and each
 * close runs the check again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

class UISpriteMgr : MonoBehaviour
{
    /// <summary>
    /// UnLookCharacterShow compares UserData.TotalScore with this value. Reaching it once turns on
    /// the mode buttons and sets the general, wave, thief and volt unlock flags together.
    /// </summary>
    readonly	public int	MODE_UNLOCK_COUNT = 10000;    // 타임어택 모드 UNLOCK 스코어
    readonly	public int	MAP_UNLOCK_COUNT = 6000;
    readonly	public int	MODE_WAVE_UNLOCK_COUNT = 15000;
    readonly	public int	MODE_THIEF_UNLOCK_COUNT = 20000;
    readonly	public int	MODE_VOLT_UNLOCK_COUNT = 25000;
    public AudioClip mainBGM;
    public AudioClip hardBGM;

    public GameObject NormalButton;
    public GameObject HardButton;

    public GameObject GameUI;
    public GameObject MainUI;
    public GameObject OverUI;
    public GameObject ShopUI;
    public GameObject PetShopUI;
    public GameObject MapShopUI;
    public GameObject SelectModeUI;

    public GameObject SettingUI;
    public GameObject PauseUI;
    public GameObject ExitUI;
    public GameObject CollectionUI;

	public GameObject CoinShopUI;
	public GameObject GemShopUI;
    public GameObject MissionUI;
    public GameObject RealTimeResultUI;
    public GameObject RestorePopupUI;
    public GameObject RestoreUI;
    public GameObject InvitationUI;

    public GameObject AttendPopupUI;
    public GameObject MysteryBoxPopupUI;

    public GameObject RewardPopup;
    public GameObject RewardPanel;

	public GameObject giftPanel;
	public GameObject giftPopup;
	public UISprite giftPopupBg;
	public UISprite giftPopupTitle;

	public GameObject Popup;
    public GameObject UnLookCharacterPopup;
    public UISprite unLockCharacter;
    public GameObject UnlockPopupPanel;
    public GameObject UnlockPopup;
    public UISprite UnlockPopupBg;
    public UISprite UnlockPopupText;

	public GameObject shopUnlockPopup;
	public GameObject shopUnlockCharacterPopup;

    public GameObject PopupSound;
    public GameObject MysteryBoxSound;
    public GameObject CountdownSound;
    public GameObject BgmSound;
    public GameObject HardBgmSound;
    /// <summary>
    /// Per-character sounds for the turn and up buttons. _getSpecialButtonSound returns the first
    /// entry whose charID matches, so a later duplicate charID has no effect. Characters with no
    /// entry get defaultSound.
    /// </summary>
    public List<SoundInfo> buttonSoundList = new List<SoundInfo>();

    public GameObject 		admopTransfrom1;
    public GameObject 		admopTransfrom2;
    public GameObject 		admopTransfrom3;
    public GameObject 		admopTransfrom4;
    public GameObject 		admopTransfrom5;
    public GameObject 		admopTransfrom6;
    public GameObject 		admopTransfrom7;
    public GameObject 		admopTransfrom8;
    public GameObject 		admopTransfrom9;
    public GameObject 		admopTransfrom10;
    public GameObject 		admopTransfrom11;
    public GameObject 		admopTransfrom12;
    public GameObject 		admopTransfrom13;

    public UISprite         unlock_title;
    public tk2dSprite         unlockName;
    public UISprite         mainTitle;
    public UISprite         tutorialAccountLeft;
    public UISprite         tutorialAccountRight;
    public UISprite         tutorialTimeMode;

    public GameObject ReviewButton;
    public GameObject SettingButton;
    public GameObject ShareButton;
    public GameObject AchievementButtonAndroid;
    public GameObject ReviewButtonIOS;
    public GameObject ShareButtonIOS;

    public GameObject FeaturedPanel;
    public GameObject FeaturedPopup;

    public GameObject OverSetting;
    public GameObject OverReview;
    public GameObject OverShare;

	public GameObject SeldarioBunner;

    public GameObject MainUIGem;
    public GameObject ShopUIGem;
    public GameObject PetShopUIGem;
    public GameObject MapShopUIGem;
    public GameObject SelectModeUIGem;

    public GameObject GameUICoin;
    public GameObject MainUICoin;
    public GameObject ShopUICoin;
    public GameObject PetShopUICoin;
    public GameObject MapShopUICoin;
    public GameObject SelectModeUICoin;

    public GameObject GameUICoinBg;
    public GameObject MainUICoinBg;
    public GameObject ShopUICoinBg;
    public GameObject PetShopUICoinBg;
    public GameObject MapShopUICoinBg;
    public GameObject SelectModeUICoinBg;

    public GameObject unlockPopupCharacter1;
    public GameObject unlockPopupCharacter2;
    public GameObject unlockPopupCharacter3;
    public GameObject unlockPopupCharacter4;
    public GameObject unlockPopupCharacter5;
    public GameObject unlockPopupMode;

    public GameObject CouponButton;

    public GameObject OverAchievementButtonAndroid;

    public GameObject SettingBg;
    public GameObject SettingBgIOS;
    public GameObject SettingRemoveAds;

    public GameObject SettingRestore;

    public UISprite bonusGauge;

    public GameObject bonusButtonBg;
    public GameObject bonusButtonActive;

    public UISprite overBonusGauge;
    public GameObject overBonusButtonBg;
    public GameObject overBonusButtonActive;

    public GameObject tutoLeft;
    public GameObject tutoLeftBg;
    public GameObject tutoRight;
    public GameObject tutoRightBg;

    public GameObject turnButton;
    public GameObject upButton;

    public GameObject bonusUpButton;

    public GameObject overBg;
    public GameObject overBonusBg;
    public UILabel overBonusCoin;

    public GameObject selectModeIcon;

    public GameObject pauseManager;
    public GameObject settingManager;

    public UILabel thiefModeStageLabel;
    public UILabel thiefModeRewardLabel;

    public GameObject collectionBg;
    public UISprite collectionTitleSprite;
    public UILabel collectionCountLabel;
    public UILabel collectionIndexLabel;


    public UISprite collectionIconOn;

    /// <summary>
    /// Slot records that the collection pages fill, indexed 0 to 15. Slot n belongs to the button
    /// named collection followed by n+1 in onClickCollectionButton, and collectionID keeps the
    /// character or pet id shown there so a click can find it. The page code indexes up to 15
    /// without checking Count, so the list needs at least sixteen entries.
    /// </summary>
    public List<CollectionInfo> CollectionInfoList = new List<CollectionInfo>();

    public GameObject prefabCharIcon;
    public GameObject prefabPetIcon;

    public GameObject CoinX2;
    public GameObject CoinX4;
    public GameObject PetExpX2;

    /// <summary>
    /// Zero-based page of the open collection. It is reset to 0 whenever a collection scene opens,
    /// and the left and right buttons wrap it.
    /// </summary>
    private int _collectionIndex = 0;
    private List<GameObject> _collectionList = new List<GameObject>();

    public GameObject effectWave;
    public GameObject effectHardMode;

    public UISprite MegaVoltModeWarning;
    public UISprite MegaVoltModeWarningOn;
    public UISprite ThiefModeWarning;
    public UISprite ThiefModeWarningOn;

    public GameObject HelpEMailButton;

    public AudioClip defaultSound;

    public GameObject MainModeButton;
    public GameObject MainModeButtonLock;

    public GameObject MainMapButton;
    public GameObject MainMapButtonLock;

    public GameObject CoinShopBg;
    public GameObject CoinShopFree;
    public GameObject CoinShopAndroidFree1;
    public GameObject CoinShopAndroidFree2;
    public GameObject CoinShopAndroidFree3;

    /// <summary>
    /// These three flags record which interstitial showInterstitialAd chose for the current game
    /// over. _sceneOverUI clears all three first, a single call sets at most one, and _showPopupAd
    /// reads them once the wait popup is up.
    /// </summary>
    private bool _isShowAdMob = false;
    private bool _isShowInMobi = false;
    private bool _isShowTnk = false;

    public UILabel RealTimeModePlayerName;
    public UILabel RealTimeModeEnemyName;
    public UISprite RealTimeModePlayerIcon;
    public GameObject RealTimeModePlayerDrop;
    public UISprite RealTimeModeEnemyIcon;
    public GameObject RealTimeModeEnemyDrop;

    public GameObject gamePauseButton;

    public GameObject gamePvpPanel;
    public UILabel gamePvpLabel;
    public GameObject mainPvpPanel;
    public UILabel mainPvpLabel;
    public GameObject mainPvpNew;

    public GameObject mainMissionComplete;
    public GameObject overMissionComplete;

    public GameObject characterShopCollection;
    public GameObject petShopCollection;

    public GameObject waitPopup;

    /// <summary>
    /// Inspector-editable pair that ties a character id to the click sound its special buttons use.
    /// </summary>
    [Serializable]
    public class SoundInfo
    {
        public GameData.CHAR_ID charID;
        public AudioClip sound;
    }

    /// <summary>
    /// One collection slot: the id it shows, its icon object and the grade badge that
    /// _setPetCollection turns on for fully evolved pets.
    /// </summary>
    [Serializable]
    public class CollectionInfo
    {
        public int collectionID;
        public GameObject iconObject;
        public GameObject iconGradeObject;
    }

    public void RemoveAdMopUpdate()
    {
    }

    void Awake ()
    {
	}

    /// <summary>
    /// Runs once when the object starts. It applies the saved language to the title and banner,
    /// shifts the coin labels, seeds ad pacing, registers this object with GameData and sends
    /// start-up analytics. It then hides every screen, so nothing shows until Update handles the
    /// first ChangeUI.
    /// </summary>
    void Start () 
    {
        const string KEY_LANGUAGE = "language";
        // When no language has been saved under this ES2 key, the title and banner keep the
        // sprites set in the scene.
        if (ES2.Exists(KEY_LANGUAGE))
        {
            LanguageMgr.LANGUAGE_TYPE languageType = ES2.Load<LanguageMgr.LANGUAGE_TYPE>(KEY_LANGUAGE);

            mainTitle.spriteName = Singleton<LanguageMgr>.Instance.LanguageMainTitleString(languageType);
			SeldarioBunner.GetComponent<UISprite>().spriteName = Singleton<LanguageMgr>.Instance.LanguageBunnerString(languageType);
        }

        // updateCoinBg is guarded by a flag on GameData, so its label shift happens only once even
        // if this Start runs again.
        updateCoinBg();

        // The first ad threshold is FIRST_ADS_COUNT. Once an ad goes ahead, showInterstitialAd
        // switches it to DEFAULT_ADS_COUNT.
        Singleton<GameData>.Instance.adsMaxCount = Singleton<GameData>.Instance.FIRST_ADS_COUNT;
        // Other code reaches this component through GameData.UIMgr, and _sceneShopUI does so too,
        // so this has to run before any shop screen opens.
        Singleton<GameData>.Instance.UIMgr = gameObject;

        AnalyticsEventManager.getInstance().sendAnalyticsCoin();
        AnalyticsEventManager.getInstance().sendAnalyticsGem();
        AnalyticsEventManager.getInstance().sendAnalyticsHaveCharacters();
        AnalyticsEventManager.getInstance().sendAnalyticsHavePets();

        AnalyticsEventManager.getInstance().sendAnalyticsTotalCount();

        // Every screen starts hidden. The first visible screen is chosen by the UIScene that is
        // pending when ChangeUI is first seen.
        AllSetActiveFalse();
    }

    /// <summary>
    /// Screen changes are polled here once a frame. Setting UIScene and ChangeUI from anywhere,
    /// such as button handlers or popups, takes effect on the next frame.
    /// </summary>
    void Update()
    {
		if (Singleton<GameData>.Instance.ChangeUI)
		{
			GameData.UI_SCENE uiScene = Singleton<GameData>.Instance.UIScene;
			// Every screen root is hidden before the new one is shown, so each case turns on only
			// the roots it needs. A screen that sits over another, such as settings over the main
			// screen, turns the lower one back on itself.
			AllSetActiveFalse();
			// The flag is cleared before dispatch. A screen method or handler that sets ChangeUI
			// again is therefore handled on a later frame and is not lost.
			Singleton<GameData>.Instance.ChangeUI = false;

			// With music off, stopBGM runs on every screen change and stops whichever track
			// bgmType names.
			if (!Singleton<GameData>.Instance.Music)
			{
				stopBGM();
			}
			else if(BgmSound.audio.isPlaying == false)
            {
                // Only BgmSound is tested here. In hard mode that track is silent, so playBGM runs
                // on each screen change, but its bgmType check keeps the hard track from
                // restarting. The result screen's game-over and time-finish sounds are stopped
                // first so they do not play over the music.
                OverUI.GetComponent<ResultPopupManager>().GameOverSound.audio.Stop();
                OverUI.GetComponent<ResultPopupManager>().TimeFinishSound.audio.Stop();
                playBGM();
			}

			switch (uiScene)
			{
				case GameData.UI_SCENE.UI_START: _sceneMainUI(); break;
				case GameData.UI_SCENE.UI_GAMEING: _sceneGameUI(); break;
				case GameData.UI_SCENE.UI_OVER: _sceneOverUI(); break;
                case GameData.UI_SCENE.UI_OVER_REALTIME: _sceneRealTimeResultUI(); break;
                case GameData.UI_SCENE.UI_SHOP: _sceneShopUI(); break;
                case GameData.UI_SCENE.UI_PET_SHOP: _scenePetShopUI(); break;
                case GameData.UI_SCENE.UI_MAP_SHOP: _sceneMapShopUI(); break;
                case GameData.UI_SCENE.UI_SELECT_MODE: _sceneSelectModeUI(); break;
				// Settings sits over the main screen, with the remove-ads and restore entries
				// hidden each time it opens.
				case GameData.UI_SCENE.UI_SETTING:
					{
						SettingUI.SetActive(true);
						SettingUI.GetComponent<SettingManager>().updateSetting();
						MainUI.SetActive(true);

                        SettingRemoveAds.SetActive(false);
                        SettingRestore.SetActive(false);
					}break;
                case GameData.UI_SCENE.UI_PAUSE:
					{
                        // The coin count is refreshed before updatePause fills the pause screen,
                        // and the game screen stays active beneath it.
                        Singleton<UserData>.Instance.updateCoinCount();
						PauseUI.SetActive(true);
                        PauseUI.GetComponent<PauseManager>().updatePause();
						GameUI.SetActive(true);
					}break;
				case GameData.UI_SCENE.UI_EXIT:
					{
						ExitUI.SetActive(true);
						MainUI.SetActive(true);
                        // The exit text is looked up after ExitUI is activated, because
                        // GameObject.Find only finds active objects.
                        GameObject.Find("exit_text").GetComponent<UISprite>().spriteName = Singleton<LanguageMgr>.Instance.LanguageExitText(Singleton<LanguageMgr>.Instance.LanguageType);
					}break;
                case GameData.UI_SCENE.UI_CHAR_COLLECTION:
                    {
                        // Each collection opens on its first page, over the shop it belongs to.
                        // CollectionManager.updateCollectionPopup then draws the contents.
                        _collectionIndex = 0;

                        ShopUI.SetActive(true);
                        CollectionUI.SetActive(true);
                        CollectionUI.GetComponent<CollectionManager>().updateCollectionPopup(CollectionManager.COLLECTION_TYPE.CHARACTER);
                    }break;
                case GameData.UI_SCENE.UI_PET_COLLECTION:
                    {
                        _collectionIndex = 0;

                        PetShopUI.SetActive(true);
                        CollectionUI.SetActive(true);
                        CollectionUI.GetComponent<CollectionManager>().updateCollectionPopup(CollectionManager.COLLECTION_TYPE.PET);
                    }break;
            }
        }
    }


    /// <summary>
    /// Stops whichever track bgmType marks as playing and records STOP. If bgmType is already STOP,
    /// only the STOP value is written again.
    /// </summary>
    public void stopBGM()
    {
        if(Singleton<GameData>.Instance.bgmType == GameData.BGM_TYPE.HARD)
        {
            HardBgmSound.audio.Stop();
        }
        else if(Singleton<GameData>.Instance.bgmType == GameData.BGM_TYPE.MAIN)
        {
            BgmSound.audio.Stop();
        }

        Singleton<GameData>.Instance.bgmType = GameData.BGM_TYPE.STOP;
    }
    /// <summary>
    /// Keeps one of the two tracks playing for the selected mode, using bgmType as the record of
    /// what is playing. Example: with bgmType MAIN and hard mode selected, stopBGM stops BgmSound
    /// and sets STOP. STOP differs from HARD, so the hard track starts and bgmType becomes HARD. A
    /// second call then finds HARD and starts nothing.
    /// </summary>
    public void playBGM()
    {
        // With music off, nothing starts and bgmType keeps its value.
        if(Singleton<GameData>.Instance.Music == false)
        {
            return;
        }

        if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD)
        {
            if(Singleton<GameData>.Instance.bgmType == GameData.BGM_TYPE.MAIN)
            {
                stopBGM();
            }

            if(Singleton<GameData>.Instance.bgmType != GameData.BGM_TYPE.HARD)
            {
                HardBgmSound.audio.Play();
            }

            Singleton<GameData>.Instance.bgmType = GameData.BGM_TYPE.HARD;
        }
        else
        {
            // Every mode other than hard shares the main track, switching away from the hard track
            // if it is on.
            if(Singleton<GameData>.Instance.bgmType == GameData.BGM_TYPE.HARD)
            {
                stopBGM();
            }

            if(Singleton<GameData>.Instance.bgmType != GameData.BGM_TYPE.MAIN)
            {
                BgmSound.audio.Play();
            }

            Singleton<GameData>.Instance.bgmType = GameData.BGM_TYPE.MAIN;
        }
    }


    /// <summary>
    /// Sets the collection title and the counter of unlocked over available characters, and passes
    /// the character collection icon to updateIconNew. Unlocked characters are counted whether
    /// active or not, while the total counts only entries whose CharacterPath isActive. With 30
    /// active characters and 25 unlocked, the label reads 25/30.
    /// </summary>
    private void _setCharacterCollectionCountLabel()
    {
        int totalCharCount = 0;
        int curCharCount = 0;

        Singleton<UserData>.Instance.updateIconNew(GameData.ICON_ID.ICON_CHAR_COLLECTION);
        collectionTitleSprite.spriteName = "ui_collection_char_title";

        // Ids run from 0 up to CHAR_MAX, and CHAR_NON and CHAR_MAX are skipped in both counts.
        for(int i=0; i<(int)GameData.CHAR_ID.CHAR_MAX; i++)
        {
            GameData.CHAR_ID charID = (GameData.CHAR_ID)i;

            if(charID == GameData.CHAR_ID.CHAR_NON || charID == GameData.CHAR_ID.CHAR_MAX)
            {
                continue;
            }

            if(Singleton<GameData>.Instance.getIsUnlockCharacter(charID))
            {
                curCharCount++;
            }

            if(Singleton<GameData>.Instance.CharacterPath[charID].isActive)
            {
                totalCharCount++;
            }
        }

        string charCountString = curCharCount.ToString() + "/" + totalCharCount.ToString();

        collectionCountLabel.text = charCountString;
    }
    /// <summary>
    /// Counts every pet id below PET_MAX except PET_EMPTY and PET_NON as the total, and the
    /// unlocked ones as the numerator.
    /// </summary>
    private void _setPetCollectionCountLabel()
    {
        int totalPetCount = 0;
        int curPetCount = 0;

        Singleton<UserData>.Instance.updateIconNew(GameData.ICON_ID.ICON_PET_COLLECTION);
        collectionTitleSprite.spriteName = "ui_collection_pet_title";

        for(int i=0; i<(int)GameData.PET_ID.PET_MAX; i++)
        {
            GameData.PET_ID petID = (GameData.PET_ID)i;

            if(petID == GameData.PET_ID.PET_EMPTY || petID == GameData.PET_ID.PET_NON || petID == GameData.PET_ID.PET_MAX)
            {
                continue;
            }

            if(Singleton<GameData>.Instance.getIsUnlockPet(petID))
            {
                curPetCount++;
            }

            totalPetCount++;
        }

        // Outside Korean, one pet is taken off the total, which is in step with _setPetCollection
        // hiding PET_RAIKY for those languages. Example: 30 pets counted show as 30 in Korean and
        // 29 elsewhere.
        if(Singleton<LanguageMgr>.Instance.LanguageType != LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
        {
            totalPetCount--;
        }

        string petCountString = curPetCount.ToString() + "/" + totalPetCount.ToString();

        collectionCountLabel.text = petCountString;
    }

    /// <summary>
    /// Draws one page of up to 16 character icons into CollectionInfoList, then the page label. It
    /// walks shop positions from 1 upward, turns each into an id through
    /// CharacterShopManager.getCharacterID, and counts active characters in index. Those before
    /// firstCharIndex are passed over and the rest fill slots. Example: page 1 gives firstCharIndex
    /// 16, so the first 16 active characters are skipped and the next 16 are shown.
    /// </summary>
    private void _setCharacterCollection()
    {
		int index = 0;
        int count = 0;
		int firstCharIndex = _collectionIndex*16;

		// The loop has no upper bound and ends only when count reaches 16. The slot index moves on
		// when an icon is placed or, past position 76, when a slot is hidden, so positions beyond
		// 76 pad a short last page with hidden slots.
		for (int i = 1; ; i++)
		{
            CollectionInfoList[count].iconObject.SetActive(true);
            CollectionInfoList[count].iconGradeObject.SetActive(false);

            if(i > 76)
            {
                CollectionInfoList[count].iconObject.SetActive(false);
                count++;
            }
            else
            {
                GameData.CHAR_ID charID = ShopUI.GetComponent<CharacterShopManager>().getCharacterID(i);

                if(charID == GameData.CHAR_ID.CHAR_NON || charID == GameData.CHAR_ID.CHAR_MAX)
                {
                    // An empty position hides the current slot without moving count on, so the
                    // next iteration turns the same slot back on and reuses it.
                    CollectionInfoList[count].iconObject.SetActive(false);
                }
                else
                {
                    // Inactive characters neither fill a slot nor count toward the page offset.
                    // The slot turned on at the top of the loop is reused by the next position.
                    if(Singleton<GameData>.Instance.CharacterPath[charID].isActive)
                    {
                        if(index >= firstCharIndex)
                        {
                            string iconResourceName = Singleton<GameData>.Instance.CharacterPath[charID].aniName.iconName;

                            // Locked characters show their off icon in place of the normal one.
                            if(Singleton<GameData>.Instance.getIsUnlockCharacter(charID) == false)
                            {
                                iconResourceName = Singleton<GameData>.Instance.CharacterPath[charID].aniName.iconNameOff;
                            }

                            // collectionID keeps the character id so onClickCollectionButton can
                            // open the shop on it.
                            CollectionInfoList[count].collectionID = Convert.ToInt32(charID);
                            CollectionInfoList[count].iconObject.GetComponent<UISprite>().spriteName = iconResourceName;
                            count++;
                        }
                        index++;
                    }
                }
            }

            if(count >= 16)
            {
                break;
            }
		}

        // 페이지 인덱스 처리
        int totalCount = 0;

        // The page total counts the same active characters that the walk above placed.
        for(int i=0; i<(int)GameData.CHAR_ID.CHAR_MAX; i++)
        {
            GameData.CHAR_ID charID = (GameData.CHAR_ID)i;
            
            if(charID == GameData.CHAR_ID.CHAR_NON || charID == GameData.CHAR_ID.CHAR_MAX)
            {
                continue;
            }

            if(Singleton<GameData>.Instance.CharacterPath[charID].isActive)
            {
                totalCount++;
            }
        }

        // Ceiling division: 40 active characters give 40/16 = 2 with remainder 8, so 3 pages, and
        // page index 0 shows 1/3.
        int totalPage = totalCount/16;

        if(totalCount%16 != 0)
        {
            totalPage++;
        }

        string indexLabelString = (_collectionIndex+1).ToString() + "/" + totalPage.ToString();

        collectionIndexLabel.text = indexLabelString;
    }
    /// <summary>
    /// Draws one page of pet icons. Pages map straight onto pet ids: page 0 covers ids 1 to 16,
    /// page 1 covers 17 to 32, and ids above 32 hide their slot. For each shown pet it works out
    /// the evolution grade, which chooses both the icon name and the grade badge.
    /// </summary>
    private void _setPetCollection()
    {
        int firstPetIndex = _collectionIndex*16+1;
		int count = 0;

		for(int i=firstPetIndex; i<firstPetIndex+16; i++)
		{
            CollectionInfoList[count].iconObject.SetActive(true);
            CollectionInfoList[count].iconGradeObject.SetActive(false);

			if(i > 32)
            {
                CollectionInfoList[count].iconObject.SetActive(false);
            }
			else
			{
				GameData.PET_ID petID = (GameData.PET_ID)i;

                // PET_NON, PET_MAX and, outside Korean, PET_RAIKY hide their slot. For PET_RAIKY,
                // count is lowered here and raised again at the end of the loop, so the next pet
                // takes that slot and the page ends with one slot fewer filled.
                if(petID == GameData.PET_ID.PET_NON || petID == GameData.PET_ID.PET_MAX || (Singleton<LanguageMgr>.Instance.LanguageType != LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN && petID == GameData.PET_ID.PET_RAIKY))
                {
                    CollectionInfoList[count].iconObject.SetActive(false);

                    if(petID == GameData.PET_ID.PET_RAIKY)
                    {
                        count--;
                    }
                }
				else
				{
                    //pet_grade 
                    List<int> petEvolutionCountList = Singleton<GameData>.Instance.getPetEvolutionCount(petID);
                    int getOverCount = Singleton<UserData>.Instance.getPetInfo(petID).count;
                    int petGradeNum = 1;

                    // The grade starts at 1 and goes up by one for each evolution threshold the
                    // pet's count covers in order, with each threshold taken off what remains.
                    // Example: thresholds [10, 20] and a count of 35 give 35 ≥ 10, leaving 25 and
                    // grade 2, then 25 ≥ 20, leaving 5 and grade 3.
                    for(int j=0; j<petEvolutionCountList.Count; j++)
                    {
                        if(getOverCount >= petEvolutionCountList[j])
                        {
                            getOverCount -= petEvolutionCountList[j];
                            petGradeNum++;
                        }
                        else
                        {
                            break;
                        }
                    }

                    // A grade above the number of thresholds means every threshold was met, so the
                    // badge shows; in the example, grade 3 against two thresholds.
                    if(petGradeNum > petEvolutionCountList.Count)
                    {
                        CollectionInfoList[count].iconGradeObject.SetActive(true);
                    }

                    string iconResourceName = Singleton<GameData>.Instance.PetPath[petID].iconName;

                    // Grades above 1 add an underscore and the grade to the base icon name, so
                    // grade 3 uses the name followed by _3. Grade 1 keeps the base name.
                    if(petGradeNum > 1)
                    {
                        string gradeIconResourceName = "_" + petGradeNum.ToString();
                        iconResourceName += gradeIconResourceName;
                    }
                    

                    // A locked pet shows its off icon and never the grade badge, whatever its
                    // count.
                    if(Singleton<GameData>.Instance.getIsUnlockPet(petID) == false)
                    {
                        iconResourceName = Singleton<GameData>.Instance.PetPath[petID].iconNameOff;
                        CollectionInfoList[count].iconGradeObject.SetActive(false);
                    }

                    CollectionInfoList[count].collectionID = i;
                    CollectionInfoList[count].iconObject.GetComponent<UISprite>().spriteName = iconResourceName;
				}
			}

			count++;
		}

        // When fewer than 16 slots were filled, this hides only the one slot at index count.
        if(count < 16)
        {
            for(int i=count; i<count+1; i++)
            {
                CollectionInfoList[i].iconObject.SetActive(false);
            }
        }

        string indexLabelString = string.Empty;

        // The label always shows 2 as the total, in line with the two pages that the left and
        // right buttons cycle through with petCount 29.
        int totalPage = 1;
        totalPage ++;
        indexLabelString = (_collectionIndex+1).ToString() + "/" + totalPage.ToString();

        collectionIndexLabel.text = indexLabelString;
    }

    /// <summary>
    /// Turns a clicked collection icon into a shop selection. The button name, collection1 to
    /// collection16, gives slot 0 to 15, and that slot's collectionID becomes the selected
    /// character or pet before the matching shop is requested. A name outside the list leaves slot
    /// 0.
    /// </summary>
    public void onClickCollectionButton(GameObject icon)
    {
        int collectionButtonIndex = 0;
        string collectionName = icon.name;

        switch(collectionName)
        {
        case "collection1":
            collectionButtonIndex = 0;
            break;
        case "collection2":
            collectionButtonIndex = 1;
            break;
        case "collection3":
            collectionButtonIndex = 2;
            break;
        case "collection4":
            collectionButtonIndex = 3;
            break;
        case "collection5":
            collectionButtonIndex = 4;
            break;
        case "collection6":
            collectionButtonIndex = 5;
            break;
        case "collection7":
            collectionButtonIndex = 6;
            break;
        case "collection8":
            collectionButtonIndex = 7;
            break;
        case "collection9":
            collectionButtonIndex = 8;
            break;
        case "collection10":
            collectionButtonIndex = 9;
            break;
        case "collection11":
            collectionButtonIndex = 10;
            break;
        case "collection12":
            collectionButtonIndex = 11;
            break;
        case "collection13":
            collectionButtonIndex = 12;
            break;
        case "collection14":
            collectionButtonIndex = 13;
            break;
        case "collection15":
            collectionButtonIndex = 14;
            break;
        case "collection16":
            collectionButtonIndex = 15;
            break;
        }

        if(Singleton<GameData>.Instance.UIScene == GameData.UI_SCENE.UI_CHAR_COLLECTION)
        {
            GameData.CHAR_ID cahrID = (GameData.CHAR_ID)CollectionInfoList[collectionButtonIndex].collectionID;
            Singleton<GameData>.Instance.SelectCharacter = cahrID;
            // The shop manager is set up right away, while the switch to the shop screen happens
            // on the next Update that sees ChangeUI.
            Singleton<GameData>.Instance.ChangeUI = true;
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_SHOP;
            ShopUI.GetComponent<CharacterShopManager>().initCharacterShop();
        }
        else
        {
            GameData.PET_ID petID = (GameData.PET_ID)CollectionInfoList[collectionButtonIndex].collectionID;
            Singleton<GameData>.Instance.SelectPet = petID;
            Singleton<GameData>.Instance.ChangeUI = true;
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_PET_SHOP;
            PetShopUI.GetComponent<PetShopManager>().initPetShop();
        }
    }

    public void onCollectionCharacterButton()
    {
    }

    public void onCollectionSkinButton()
    {
    }

    /// <summary>
    /// Goes back one page and wraps from the first page to the last. With 40 active characters the
    /// last index is (40-1)/16 = 2. With exactly 32 it is 31/16 = 1, so taking one off first keeps
    /// a full last page from adding an empty one.
    /// </summary>
    public void onCollectionLeftButton()
    {
        if(Singleton<GameData>.Instance.UIScene == GameData.UI_SCENE.UI_CHAR_COLLECTION)
        {
            int charCount = 0;
            
            for(int i=0; i<(int)GameData.CHAR_ID.CHAR_MAX; i++)
            {
                GameData.CHAR_ID charID = (GameData.CHAR_ID)i;

                if(charID == GameData.CHAR_ID.CHAR_NON || charID == GameData.CHAR_ID.CHAR_MAX)
                {
                    continue;
                }

                if(Singleton<GameData>.Instance.CharacterPath[charID].isActive)
                {
                    charCount++;
                }
            }

            if(_collectionIndex > 0)
            {
                _collectionIndex--;
            }
            else
            {
                _collectionIndex = (charCount-1)/16;
            }

            _setCharacterCollection();
        }
        else
        {
            // Pets use a fixed count of 29, so the last page index is 29/16 = 1 and only pages 0
            // and 1 are reached.
            int petCount = 29;

            if(_collectionIndex > 0)
            {
                _collectionIndex--;
            }
            else
            {
                _collectionIndex = petCount/16;
            }

            _setPetCollection();
        }
    }
    
    /// <summary>
    /// Mirror of onCollectionLeftButton: it moves forward a page and wraps from the last index back
    /// to 0, using the same last-page formula.
    /// </summary>
    public void onCollectionRightButton()
    {
        if(Singleton<GameData>.Instance.UIScene == GameData.UI_SCENE.UI_CHAR_COLLECTION)
        {
            int charCount = 0;
            
            for(int i=0; i<(int)GameData.CHAR_ID.CHAR_MAX; i++)
            {
                GameData.CHAR_ID charID = (GameData.CHAR_ID)i;

                if(charID == GameData.CHAR_ID.CHAR_NON || charID == GameData.CHAR_ID.CHAR_MAX)
                {
                    continue;
                }

                if(Singleton<GameData>.Instance.CharacterPath[charID].isActive)
                {
                    charCount++;
                }
            }

            if(_collectionIndex < (charCount-1)/16)
            {
                _collectionIndex++;
            }
            else
            {
                _collectionIndex = 0;
            }

            _setCharacterCollection();
        }
        else
        {
            int petCount = 29;

            if(_collectionIndex < petCount/16)
            {
                _collectionIndex++;
            }
            else
            {
                _collectionIndex = 0;
            }

            _setPetCollection();
        }
    }

    /// <summary>
    /// Leaves a collection for the shop it was opened from. The switch itself happens in Update.
    /// </summary>
    public void onCollectionExitButton()
    {
        Singleton<GameData>.Instance.ChangeUI = true;

        if(Singleton<GameData>.Instance.UIScene == GameData.UI_SCENE.UI_CHAR_COLLECTION)
        {
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_SHOP;
        }
        else
        {
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_PET_SHOP;
        }
    }

    /// <summary>
    /// Shows the mode selection screen and fills its coin and gem labels after the screen is
    /// active, so GameObject.Find can reach them. It also shows the icon of the selected mode:
    /// normal mode has none, and any mode not listed falls back to the time icon.
    /// </summary>
    private void _sceneSelectModeUI()
    {
        SelectModeUI.SetActive(true);
        GameObject.Find("modeCoin").GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
        GameObject.Find("mode_gem").GetComponent<UILabel>().text = Singleton<UserData>.Instance.gemCount.ToString();
        if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.NORMAL)
        {
            selectModeIcon.SetActive(false);
        }
        else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.WAVE)
        {
            selectModeIcon.SetActive(true);
            selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_wave";
        }
        else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.THIEF)
        {
            selectModeIcon.SetActive(true);
            selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_thief";
        }
        else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT)
        {
            selectModeIcon.SetActive(true);
            selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_megavolt";
        }
        else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD)
        {
            selectModeIcon.SetActive(true);
            selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_hard";
        }
        else
        {
            selectModeIcon.SetActive(true);
            selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_time";
        }

        // While the ICON_MODE entry is still false, the first visit passes it to updateIconNew.
        if(Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.ICON_MODE] == false)
        {
            Singleton<UserData>.Instance.updateIconNew(GameData.ICON_ID.ICON_MODE);
        }
    }

    /// <summary>
    /// Shows the main screen for the current mode and account state. On the first visit of a new
    /// day it moves attendance on, saves it and opens the attendance popup.
    /// </summary>
    private void _sceneMainUI()
    {
        MainUI.SetActive(true);
        effectWave.SetActive(false);
        effectHardMode.SetActive(false);

        // Multi-touch is off on the main screen. _sceneGameUI turns it back on except on the bonus
        // map.
        GameObject.Find("Camera").GetComponent<UICamera>().allowMultiTouch = false;

        // 보상 받을 미션이 있는지 확인
		if (Singleton<GameData>.Instance.isActiveMission)
		{
			Singleton<UserData>.Instance.checkIsCompleteMission();
		}

        mainPvpPanel.SetActive(false);

        // Wave and hard modes also start their background effects. Both were hidden just above, so
        // changing mode leaves no earlier effect running.
        if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.NORMAL) 
        {
            selectModeIcon.SetActive(false);
        }
        else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.WAVE)
        {
            selectModeIcon.SetActive(true);
            selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_wave";
            effectWave.SetActive(true);
            effectWave.GetComponent<tk2dSpriteAnimator>().Play("effect_wave");
        }
        else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.THIEF)
        {
            selectModeIcon.SetActive(true);
            selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_thief";
        }
        else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT)
        {
            selectModeIcon.SetActive(true);
            selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_megavolt";
        }
        else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD)
        {
            selectModeIcon.SetActive(true);
            selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_hard";
            effectHardMode.SetActive(true);
        }
        else
        {
            selectModeIcon.SetActive(true);
            selectModeIcon.GetComponent<UISprite>().spriteName = "ui_mode_time";
        }

        // This only ever switches the mode button on. A false UNLOCK_MODE leaves both buttons as
        // they already are.
        if(Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.UNLOCK_MODE])
        {
            MainModeButton.SetActive(true);
            MainModeButtonLock.SetActive(false);
        }

		Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().updateGameManager();
        GameObject.Find("main_coin").GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
		MainUIGem.GetComponent<UILabel>().text = Singleton<UserData>.Instance.gemCount.ToString();

        // With no pet selected, the pet's renderer is turned off but its object stays active.
        if(Singleton<UserData>.Instance.selectedPetID == GameData.PET_ID.PET_EMPTY)
        {
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Pet.transform.renderer.enabled = false;
        }
        else
        {
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Pet.transform.renderer.enabled = true;
        }

        // The first main screen of a new day shows the next of the seven attendance days.
        int today = Singleton<GameData>.Instance.getNowDay();
        if (Singleton<UserData>.Instance.attendDate != today)
        {
            Singleton<UserData>.Instance.attendDate = today;
            // attendCount cycles from 1 to 7: 3 becomes 4, 7 becomes 7 % 7 + 1 = 1, and a fresh 0
            // becomes 1.
            Singleton<UserData>.Instance.attendCount = Singleton<UserData>.Instance.attendCount % 7 + 1;
            // Date and count are saved before the popup opens. A second visit on the same day then
            // finds attendDate equal to today and shows nothing.
            Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.ATTEND_DATE, today.ToString());
            Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.ATTEND_COUNT, Singleton<UserData>.Instance.attendCount.ToString());
            Singleton<SaveData>.Instance.updateSaveData();
            AttendPopupUI.GetComponent<AttendPopupManager>().showPopup(Singleton<UserData>.Instance.attendCount);
        }
    }
    public void hideMultipleCoinUI()
    {
    }
    public void updateMultipleCoinUI()
    {
    }
    /// <summary>
    /// Shows one letter text per bonus type B, O, N, U and S, on when bonusDictionary holds true
    /// for it and off otherwise. A BONUS_TYPE value outside these five is read but changes nothing.
    /// </summary>
    private void _setIsActiveBonusItem()
    {
        foreach(GameData.BONUS_TYPE type in Enum.GetValues(typeof(GameData.BONUS_TYPE)))
        {
            bool isActive = false;

            if(Singleton<UserData>.Instance.bonusDictionary[type])
            {
                isActive = true;
            }

            switch(type)
            {
                case GameData.BONUS_TYPE.B:
                {
                    if(isActive)
                    {
                        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTextB.SetActive(true);
                    }
                    else
                    {
                        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTextB.SetActive(false);
                    }
                }break;
                case GameData.BONUS_TYPE.O:
                {
                    if(isActive)
                    {
                        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTextO.SetActive(true);
                    }
                    else
                    {
                        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTextO.SetActive(false);
                    }
                }break;
                case GameData.BONUS_TYPE.N:
                {
                    if(isActive)
                    {
                        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTextN.SetActive(true);
                    }
                    else
                    {
                        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTextN.SetActive(false);
                    }
                }break;
                case GameData.BONUS_TYPE.U:
                {
                    if(isActive)
                    {
                        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTextU.SetActive(true);
                    }
                    else
                    {
                        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTextU.SetActive(false);
                    }
                }break;
                case GameData.BONUS_TYPE.S:
                {
                    if(isActive)
                    {
                        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTextS.SetActive(true);
                    }
                    else
                    {
                        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTextS.SetActive(false);
                    }
                }break;
            }
        }
    }

    /// <summary>
    /// Hides all seven mode panels so each mode branch of _sceneGameUI can turn on only its own.
    /// </summary>
    private void _initGameUI()
    {
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().TimeModePanel.SetActive(false);
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().NormalModePanel.SetActive(false);
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().HardModePanel.SetActive(false);
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().WaveModePanel.SetActive(false);
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().ThiefModePanel.SetActive(false);
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().MegavoltModePanel.SetActive(false);
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().RealTimeModePanel.SetActive(false);
    }

    /// <summary>
    /// Callback passed to the real-time ready animation. Play starts only here, after the ready
    /// panel is hidden, by setting GPGSManager isPlayGame and GameMgr isGameStart.
    /// </summary>
    private void _completeReadyAnimation()
    {
        Debug.Log("COMPLETE READY ANIMATION");
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().readyPanel.SetActive(false);
        GPGSManager.getInstance().isPlayGame = true;
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().isGameStart = true;
    }

    /// <summary>
    /// Linear search of buttonSoundList in which the first matching charID wins, with defaultSound
    /// for characters that have no entry.
    /// </summary>
    private AudioClip _getSpecialButtonSound(GameData.CHAR_ID charID)
    {
        for(int i=0; i<buttonSoundList.Count; i++)
        {
            if(buttonSoundList[i].charID == charID)
            {
                return buttonSoundList[i].sound;
            }
        }

        return defaultSound;
    }

    /// <summary>
    /// Shows the game screen. The work outside the GamePlay check runs on every entry, including a
    /// return from pause. The setup inside runs once per run, while GamePlay is still false, and
    /// then sets it true, so per-mode counters, game counts and the saved play count are not reset
    /// or counted again on resume.
    /// </summary>
    private void _sceneGameUI()
    {
        GameUI.SetActive(true);
        selectModeIcon.SetActive(false);
        gamePauseButton.SetActive(true);

		GameUICoin.GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().readyPanel.SetActive(false);
        // The side badges and bonus letters are refreshed on every entry, so they are right again
        // after each return to the game screen.
        _updateGameSideUI();
		_setIsActiveBonusItem();

		if (!Singleton<GameData>.Instance.GamePlay)
		{
			Singleton<GameData>.Instance.GamePlay = true;
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().showUpTurnButton();
			updateMultipleCoinUI();

            effectWave.SetActive(false);
            effectHardMode.SetActive(false);

			GameUICoinBg.SetActive(true);

            // The time tutorial starts off and is turned back on only for time attack in Korean.
            // The count label is on for every mode except thief, which turns it off below.
            tutorialTimeMode.enabled = false;
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().guiCount.enabled = true;
            
            if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK)
			{
                _initGameUI();
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().TimeModePanel.SetActive(true);
				// Time attack starts with a count of 200 and a clock reset to zero.
				Singleton<GameData>.Instance.timeModeCount = 200;
				Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().guiCount.text = Singleton<GameData>.Instance.timeModeCount.ToString();
				Singleton<GameData>.Instance.timeModeStartTime = 0;
				Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().timeModeLabel.text = "0:00.00";

                // Korean turns on the time-mode tutorial sprite here, and elsewhere it chooses the
                // _ko / korean sprite names.
                if(Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
                {
                    tutorialTimeMode.enabled = true;
                }
			}
            else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD)
            {
                _initGameUI();
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().NormalModePanel.SetActive(false);
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().HardModePanel.SetActive(true);
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().HardModeUpgradePanel.SetActive(true);
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().initHardMode();
                effectHardMode.SetActive(true);
            }
            else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.WAVE)
            {
                _initGameUI();
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().WaveModePanel.SetActive(true);
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().WaveModeDanger.SetActive(false);
                effectWave.SetActive(true);
                effectWave.GetComponent<tk2dSpriteAnimator>().Play("effect_wave");
            }
            else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.THIEF)
            {
                if(Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
                {
                    ThiefModeWarning.spriteName = "ui_stop_thief_korean";
                    ThiefModeWarningOn.spriteName = "ui_stop_thief_korean_on";
                }
                else
                {
                    ThiefModeWarning.spriteName = "ui_stop_thief_english";
                    ThiefModeWarningOn.spriteName = "ui_stop_thief_english_on";
                }


                thiefModeStageLabel.text = Singleton<UserData>.Instance.ThiefScore.ToString();
                thiefModeRewardLabel.text = Singleton<GameData>.Instance.getThiefModeReward(Singleton<UserData>.Instance.ThiefScore).ToString();

                // Thief mode starts each run with a count of 10. Its speed comes from ThiefScore,
                // and the same value is stored as thiefDefaultSpeed, with catch, turn and timer
                // state cleared.
                Singleton<GameData>.Instance.thiefModeCount = 10;

                Singleton<GameData>.Instance.thiefSpeed = Singleton<GameData>.Instance.getThiefSpeed(Singleton<UserData>.Instance.ThiefScore);
                Singleton<GameData>.Instance.thiefDefaultSpeed = Singleton<GameData>.Instance.thiefSpeed;
                Singleton<GameData>.Instance.isCatchThief = false;
                Singleton<GameData>.Instance.thiefTime = 0;
                Singleton<GameData>.Instance.isTurnThief = false;

                _initGameUI();
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().ThiefModePanel.SetActive(true);
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().ThiefModeInfoPanel.SetActive(true);
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().guiCount.enabled = false;
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().updateStartThiefPosition();
            }
            else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT)
            {
                if(Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
                {
                    MegaVoltModeWarning.spriteName = "ui_mega_volt_kr";
                    MegaVoltModeWarningOn.spriteName = "ui_mega_volt_kr_on";
                }
                else
                {
                    MegaVoltModeWarning.spriteName = "ui_mega_volt_en";
                    MegaVoltModeWarningOn.spriteName = "ui_mega_volt_en_on";
                }

                // Mega volt timing starts from a default of 0.5 with the current maximum set to
                // it, and warnings, counters and the animation flag cleared.
                Singleton<GameData>.Instance.voltDefaultTime = 0.5f;
                Singleton<GameData>.Instance.voltMaxTime = Singleton<GameData>.Instance.voltDefaultTime;
                Singleton<GameData>.Instance.voltNowTime = 0;
				Singleton<GameData>.Instance.isOnVoltWarning = false;
				Singleton<GameData>.Instance.voltWarningCount = 0;
                Singleton<GameData>.Instance.voltMainTime = 0;
                Singleton<GameData>.Instance.voltEffectTime = 1f;
                Singleton<GameData>.Instance.isPlayVoltAnimation = false;

                _initGameUI();
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().MegavoltModePanel.SetActive(true);
            }
            else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME)
            {
                // Real-time play hides the pause button, the coin background and the pet, and
                // shows both players' names and icons from GPGSManager.
                _initGameUI();

                RealTimeModeEnemyDrop.SetActive(false);
                RealTimeModePlayerDrop.SetActive(false);

                gamePauseButton.SetActive(false);

                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().NormalModePanel.SetActive(true);
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().RealTimeModePanel.SetActive(true);
                GameUICoinBg.SetActive(false);
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Pet.SetActive(false);

                string playerNickName = GPGSManager.getInstance().playerInfo.name;
                string enemyNickName = GPGSManager.getInstance().enemyInfo.name;

                GameData.CHAR_ID enemyCharId = GPGSManager.getInstance().enemyInfo.charID;

                RealTimeModePlayerName.text = playerNickName;
                RealTimeModeEnemyName.text = enemyNickName;

                string playerIcon = "";
                string enemyIcon = "";

                int skinIndex = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].selectedSkinIndex;

                // Skin index 0 means the base character icon. Any other index reads that entry of
                // skinList.
                if(skinIndex == 0)
                {
                    playerIcon = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].aniName.iconName;
                }
                else
                {
                    playerIcon = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].skinList[skinIndex].aniName.iconName;
                }
                

                // The enemy's real icon shows only if this player owns the same character.
                // Otherwise ui_icon_shadow is used.
                if(Singleton<UserData>.Instance.existCharacter(enemyCharId))
                {
                    if(GPGSManager.getInstance().enemyInfo.skinIndex == 0)
                    {
                        enemyIcon = Singleton<GameData>.Instance.CharacterPath[enemyCharId].aniName.iconName;
                    }
                    else
                    {
                        enemyIcon = Singleton<GameData>.Instance.CharacterPath[enemyCharId].skinList[GPGSManager.getInstance().enemyInfo.skinIndex].aniName.iconName;
                    }
                }
                else
                {
                    enemyIcon = "ui_icon_shadow";
                }

                RealTimeModePlayerIcon.spriteName = playerIcon;
                RealTimeModeEnemyIcon.spriteName = enemyIcon;

                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().readyPanel.SetActive(true);
                // Play does not start here. It starts in _completeReadyAnimation once the ready
                // animation ends.
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().readyPanel.GetComponent<RealTimeGamePopup>().playReadyAnimation(this._completeReadyAnimation);
            }
			else
			{
                // Every other mode, normal included, shows the normal panel together with the item
                // background.
                _initGameUI();
				Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().gameItemBg.SetActive(true);
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().NormalModePanel.SetActive(true);
			}

            // InfiniteModeManager on the normal panel is updated for every mode, whether or not
            // that panel is shown.
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().NormalModePanel.GetComponent<InfiniteModeManager>().updateInfiniteMode();

			Singleton<GameData>.Instance.nGameCount++;
            // A negative nVideoCount is left as it is. Otherwise it counts games the way
            // nGameCount does.
            if(Singleton<GameData>.Instance.nVideoCount >= 0)
            {
                Singleton<GameData>.Instance.nVideoCount++;
            }

            // The play count is saved once a run, when its game screen first opens.
            Singleton<UserData>.Instance.PlayCount++;

            Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.PLAY_COUNT, Singleton<UserData>.Instance.PlayCount.ToString());
            Singleton<SaveData>.Instance.updateSaveData();
		}

        bonusUpButton.SetActive(false);

		// Characters of the BUTTON or TRANSFORM special type animate both buttons and use their
		// own click sound. For all others the animation is off, the default sound plays, and bSwap
		// swaps the turn and up sprites between the two buttons.
		if(Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].specialType == GameData.CHAR_SPECIAL_TYPE.BUTTON
		|| Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].specialType == GameData.CHAR_SPECIAL_TYPE.TRANSFORM)
		{
            turnButton.GetComponent<ButtonAnimationManager>().enabled = true;
            upButton.GetComponent<ButtonAnimationManager>().enabled = true;
            turnButton.GetComponent<ButtonAnimationManager>().initButton();
            upButton.GetComponent<ButtonAnimationManager>().initButton();

            turnButton.GetComponent<UIPlaySound>().audioClip = _getSpecialButtonSound(Singleton<GameData>.Instance.SelectCharacter);
            upButton.GetComponent<UIPlaySound>().audioClip = _getSpecialButtonSound(Singleton<GameData>.Instance.SelectCharacter);
		}
		else
		{
            turnButton.GetComponent<ButtonAnimationManager>().enabled = false;
            upButton.GetComponent<ButtonAnimationManager>().enabled = false;

            turnButton.GetComponent<UIPlaySound>().audioClip = defaultSound;
            upButton.GetComponent<UIPlaySound>().audioClip = defaultSound;

            if(Singleton<UserData>.Instance.bSwap)
            {
                turnButton.GetComponent<UISprite>().spriteName = "ui_button_up";
                upButton.GetComponent<UISprite>().spriteName = "ui_button_turn";
            }
            else
            {
                turnButton.GetComponent<UISprite>().spriteName = "ui_button_turn";
                upButton.GetComponent<UISprite>().spriteName = "ui_button_up";
            }
        }

        tutoLeft.SetActive(true);
        tutoLeftBg.SetActive(true);
        tutoRight.SetActive(true);
        tutoRightBg.SetActive(true);

        // With the tutorial active, bSwap also swaps the left and right explanation texts and
        // background layers so they follow the swapped buttons.
        if(Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().isActiveTutorial)
        {
            if(Singleton<UserData>.Instance.bSwap)
            {
                GameObject.Find("accountLeft").GetComponent<UISprite>().spriteName = Singleton<LanguageMgr>.Instance.LanguageTutorialStringRight(Singleton<LanguageMgr>.Instance.LanguageType);
                GameObject.Find("accountRight").GetComponent<UISprite>().spriteName = Singleton<LanguageMgr>.Instance.LanguageTutorialStringLeft(Singleton<LanguageMgr>.Instance.LanguageType);
                
                GameObject.Find("bgLeft").GetComponent<UISprite>().spriteName = "ui_tutorial_layer_2";
                GameObject.Find("bgRight").GetComponent<UISprite>().spriteName = "ui_tutorial_layer_1";
            }
            else
            {
                GameObject.Find("accountLeft").GetComponent<UISprite>().spriteName = Singleton<LanguageMgr>.Instance.LanguageTutorialStringLeft(Singleton<LanguageMgr>.Instance.LanguageType);
                GameObject.Find("accountRight").GetComponent<UISprite>().spriteName = Singleton<LanguageMgr>.Instance.LanguageTutorialStringRight(Singleton<LanguageMgr>.Instance.LanguageType);
                
                GameObject.Find("bgLeft").GetComponent<UISprite>().spriteName = "ui_tutorial_layer_1";
                GameObject.Find("bgRight").GetComponent<UISprite>().spriteName = "ui_tutorial_layer_2";
            }
        }

		// The new-record mark is hidden and the score label's scale reset on every entry, pause
		// returns included.
		GameObject.Find("ScoreNew").GetComponent<UISprite>().enabled = false;
		GameObject.Find("Score").GetComponent<UILabel>().transform.localScale = new Vector3(1, 1, 1);

        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTimeLabel.SetActive(false);

		// The bonus map shows a 10.00 timer, hides the tutorial and both normal buttons, shows
		// bonusUpButton and allows only single touch. Every other map turns multi-touch on.
		if (Singleton<GameData>.Instance.SelectMap == GameData.MAP_ID.MAP_BONUS)
        {
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTimeLabel.SetActive(true);
			Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bonusTimeLabel.GetComponent<UILabel>().text = "10.00";
			tutoLeft.SetActive(false);
            tutoLeftBg.SetActive(false);
			tutoRight.SetActive(false);
            tutoRightBg.SetActive(false);
            turnButton.SetActive(false);
            upButton.SetActive(false);

            bonusUpButton.SetActive(true);
            GameObject.Find("Camera").GetComponent<UICamera>().allowMultiTouch = false;
		}
		else
		{
			GameObject.Find("Camera").GetComponent<UICamera>().allowMultiTouch = true;
		}
	}
    /// <summary>
    /// Works out the coin multiplier, 1 by default and doubled to 2 with the golden pig pet.
    /// </summary>
    private void _updateMultipleCoin()
    {
        int newMultipleCoin = 1;

        if(Singleton<UserData>.Instance.selectedPetID == GameData.PET_ID.PET_GOLDENPIG)
        {
            newMultipleCoin *= 2;
        }
        
        Singleton<UserData>.Instance.multipleCoin = newMultipleCoin;
    }

    /// <summary>
    /// Adds this run's Score to the progress counter of the selected map, capped at 50000. For
    /// example, 49000 plus 1500 gives 50500, which is stored as 50000. Maps not listed change
    /// nothing.
    /// </summary>
    private void _updateMapStairsCount()
    {
        switch(Singleton<GameData>.Instance.SelectMap)
        {
        case GameData.MAP_ID.MAP_TOWER:
            Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_TOWER] = Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_TOWER] + Singleton<GameData>.Instance.Score;
            if(Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_TOWER] >= 50000)
            {
                Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_TOWER] = 50000;
            }
            break;
        case GameData.MAP_ID.MAP_JUNGLE:
            Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_JUNGLE] = Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_JUNGLE] + Singleton<GameData>.Instance.Score;
            if(Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_JUNGLE] >= 50000)
            {
                Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_JUNGLE] = 50000;
            }
            break;
        case GameData.MAP_ID.MAP_SPACECITY:
            Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_SPACECITY] = Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_SPACECITY] + Singleton<GameData>.Instance.Score;
            if(Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_SPACECITY] >= 50000)
            {
                Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_SPACECITY] = 50000;
            }
            break;
        case GameData.MAP_ID.MAP_TREE:
            Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_TREE] = Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_TREE] + Singleton<GameData>.Instance.Score;
            if(Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_TREE] >= 50000)
            {
                Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_TREE] = 50000;
            }
            break;
        case GameData.MAP_ID.MAP_CANDY:
            Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_CANDY] = Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_CANDY] + Singleton<GameData>.Instance.Score;
            if(Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_CANDY] >= 50000)
            {
                Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_CANDY] = 50000;
            }
            break;
        case GameData.MAP_ID.MAP_CEMETERY:
            Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_CEMETERY] = Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_CEMETERY] + Singleton<GameData>.Instance.Score;
            if(Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_CEMETERY] >= 50000)
            {
                Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_CEMETERY] = 50000;
            }
            break; 
        }
    }

    /// <summary>
    /// Starts the game-over flow. Once nGameCount reaches adsMaxCount, showInterstitialAd may
    /// choose an ad. If it did, the wait popup gets _showPopupAd and _showResultPopup as callbacks;
    /// otherwise the result popup opens at once. isLoading stays true until _showResultPopup clears
    /// it.
    /// </summary>
    private void _sceneOverUI()
    {
        Singleton<GameData>.Instance.isLoading = true;

        // The flags are cleared first, so a choice from an earlier game over cannot bring up
        // another ad.
        _isShowAdMob = false;
        _isShowInMobi = false;
        _isShowTnk = false;

        if (Singleton<GameData>.Instance.nGameCount >= Singleton<GameData>.Instance.adsMaxCount)
        {
            // With isOnlyAdMob true, showInterstitialAd only makes its choice through the three
            // flags and does not show an ad itself.
            showInterstitialAd(isOnlyAdMob: true);
        }

        if (_isShowAdMob || _isShowInMobi || _isShowTnk)
        {
            waitPopup.GetComponent<WaitPopupManager>().showWaitPopup(this._showPopupAd, this._showResultPopup);
        }
		else
		{
            this._showResultPopup();
        }
    }

    /// <summary>
    /// Shows the ad chosen by the flags, which are checked in this order, and shows at most one.
    /// </summary>
    private void _showPopupAd()
    {
        if (_isShowAdMob)
        {
            AndroidPluginManager.GetInstance().AndroidPluginShowInterstitial();
            return;
        }

        if (_isShowInMobi)
        {
            AndroidPluginManager.GetInstance().AndroidPluginShowInMobiInterstitial();
            return;
        }

        if (_isShowTnk)
        {
            TnkAd.Plugin.Instance.showInterstitialAd("infinitestairs_interstitial");
            return;
        }
    }

    /// <summary>
    /// Clears the isLoading set by _sceneOverUI, sends the selected character, shows the result
    /// popup and then sends the score.
    /// </summary>
    private void _showResultPopup()
    {
        Singleton<GameData>.Instance.isLoading = false;

        // Analytics
        AnalyticsEventManager.getInstance().sendSelectedCharacter(Singleton<GameData>.Instance.SelectCharacter);

        OverUI.SetActive(true);
        OverUI.GetComponent<ResultPopupManager>().showResultPopup();
        // The result has set Score to this run's.
        AnalyticsEventManager.getInstance().sendNowScore(Singleton<GameData>.Instance.SelectMode, Singleton<GameData>.Instance.Score);
    }

    /// <summary>
    /// Decides whether an interstitial appears and updates the pacing counters. A featured popup
    /// that is due replaces the ad, debug mode only counts, and a minimum-time rule can put the ad
    /// off to the next game over. Past these checks, the threshold becomes DEFAULT_ADS_COUNT and
    /// nGameCount restarts at 0.
    /// </summary>
    public void showInterstitialAd(bool isOnlyAdMob = false)
    {
        if(_isShowFeaturedPopup())
        {
            return;
        }

        if (Singleton<GameData>.Instance.isDebugMode)
        {
            Singleton<GameData>.Instance.showAdsCount++;
            Singleton<GameData>.Instance.unityAdsCount++;
            return;
        }

        // Time since startTime, which is updated only when an ad goes ahead. The minimum-time rule
        // applies only once adsMaxCount equals DEFAULT_ADS_COUNT, so the first threshold set in
        // Start escapes it unless the two counts are equal.
        float endTime = Time.time;
        float timeDuration = endTime - Singleton<GameData>.Instance.startTime;

        //immediately stop. =========================
        if (Singleton<GameData>.Instance.adsMaxCount == Singleton<GameData>.Instance.DEFAULT_ADS_COUNT
            && timeDuration < Singleton<GameData>.Instance.MIN_ADS_TIME)
        {
            // Too soon after the last ad, nGameCount is set one below the threshold so the very
            // next game over tries again. Example: with adsMaxCount 3, nGameCount becomes 2, and
            // the next run raises it to 3. startTime is kept, so the time keeps counting from the
            // last ad.
            Singleton<GameData>.Instance.nGameCount = Singleton<GameData>.Instance.adsMaxCount - 1;
            return;
        }
        Singleton<GameData>.Instance.startTime = endTime;

		Singleton<GameData>.Instance.adsMaxCount = Singleton<GameData>.Instance.DEFAULT_ADS_COUNT;
		Singleton<GameData>.Instance.nGameCount = 0;

        if (isOnlyAdMob)
        {
            // With isOnlyAdMob, choices alternate on adMobCount: an even count sets _isShowAdMob
            // and an odd count picks one of the other two flags. Counts 0, 1 and 2 therefore give
            // _isShowAdMob, another flag, then _isShowAdMob again.
            if (Singleton<UserData>.Instance.adMobCount % 2 == 0)
            {
                _isShowAdMob = true;
            }
            else
            {
                // On odd turns in Korean, inmobiAdCount alternates again. An even value sets
                // _isShowInMobi; an odd value sets _isShowTnk if isLoadInterstitialPopup is true
                // and _isShowInMobi if not. Other languages always set _isShowInMobi, and
                // inmobiAdCount goes up only on these odd turns.
                if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
				{
                    if (Singleton<UserData>.Instance.inmobiAdCount % 2 == 0)
                    {
                        _isShowInMobi = true;
                    }
					else if(Singleton<UserData>.Instance.isLoadInterstitialPopup)
					{
                        _isShowTnk = true;
					}
					else
					{
                        _isShowInMobi = true;
                    }
                }
                else
                {
                    _isShowInMobi = true;
                }

                Singleton<UserData>.Instance.inmobiAdCount++;
            }

            Singleton<UserData>.Instance.adMobCount++;
        }
		else
		{
				// Without isOnlyAdMob, the ad is shown straight away through the plugin. In
				// Korean, adCount alternates between two plugin calls, with even values taking the
				// first; elsewhere one call is always used.
				if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
				{
					if (Singleton<UserData>.Instance.adCount % 2 == 0)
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

		// These counts go up for each ad that goes ahead. _isShowFeaturedPopup tests showAdsCount
		// against 2 and 5.
		Singleton<GameData>.Instance.showAdsCount++;
		Singleton<GameData>.Instance.unityAdsCount++;
    }

    /// <summary>
    /// Returns true when a featured popup is shown in place of an ad. It tries only when
    /// showAdsCount is 2 or 5 and picks at random among the featured types whose
    /// isShowFeaturedDictionary value is still 0. It returns false, and the ad goes ahead, when
    /// none remain, when the picked item is already owned, or when that type has been featured 3
    /// times.
    /// </summary>
    private bool _isShowFeaturedPopup()
    {
        bool isShow = false;

        // 광고 3번 뿌리면서 추천 팝업 노출
        if(Singleton<GameData>.Instance.showAdsCount == 2 || Singleton<GameData>.Instance.showAdsCount == 5)
        {
            List<GameData.FEATURED_TYPE> featuredList = new List<GameData.FEATURED_TYPE>();

            foreach(KeyValuePair<GameData.FEATURED_TYPE, int> data in Singleton<UserData>.Instance.isShowFeaturedDictionary)
            {
                if(data.Value == 0)
                {
                    featuredList.Add(data.Key);
                }
            }

            if(featuredList.Count == 0)
            {
                Debug.Log("FEATURED NO ITEM");
                return false;
            }
            else
            {
                isShow = true;
            }

            int randomIndex = UnityEngine.Random.Range(0, featuredList.Count);
            GameData.FEATURED_TYPE type = featuredList[randomIndex];

            // An owned golden pig or animal character ends the attempt with false. The type is not
            // marked, so a later random pick can choose it again.
            if(type == GameData.FEATURED_TYPE.GOLD_PIG && Singleton<GameData>.Instance.getIsUnlockPet(GameData.PET_ID.PET_GOLDENPIG))
            {
                Debug.Log("FEATURED HAVE ITEM GOLD PIG");
                return false;
            }
            else if(type == GameData.FEATURED_TYPE.CHAR_ANIMAL && Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_ANIMAL))
            {
                Debug.Log("FEATURED HAVE ITEM CHAR ANIMAL");
                return false;
            }

            // featuredCountDictionary caps each type at 3 showings.
            if(Singleton<UserData>.Instance.isShowFeaturedDictionary[type] > 0 || Singleton<UserData>.Instance.featuredCountDictionary[type] >= 3)
            {
                Debug.Log("FEATURED ALREADY ITEM");
                return false;
            }

            // Showing the popup restarts nGameCount and raises showAdsCount past 2 or 5, for
            // example from 2 to 3, so the next game over does not try again at the same count. No
            // ad flag is set, so _sceneOverUI opens the result popup straight away with this panel
            // on top.
            Singleton<GameData>.Instance.nGameCount = 0;
            Singleton<GameData>.Instance.showAdsCount++;
            Singleton<UserData>.Instance.updateIsShowFeatured(type);
            Singleton<UserData>.Instance.updateFeaturedCount(type);
            _showFeaturedPopup(type);
        }

        return isShow;
    }

    /// <summary>
    /// Opens the featured panel for the type and plays its scale-in tween.
    /// </summary>
    private void _showFeaturedPopup(GameData.FEATURED_TYPE type)
    {
        FeaturedPanel.SetActive(true);
        FeaturedPanel.GetComponent<FeaturedPopupManager>().updateFeaturedPopup(type);
        FeaturedPopup.GetComponent<TweenScale>().PlayForward();
    }

    /// <summary>
    /// Shows the real-time match result and records the run. TotalScore grows by StaircaseCount and
    /// is saved, daily and regular missions are counted, the unlock popups are checked and the game
    /// is reset.
    /// </summary>
    private void _sceneRealTimeResultUI()
    {
        GameObject.Find("Camera").GetComponent<UICamera>().allowMultiTouch = false;

        // Analytics
        AnalyticsEventManager.getInstance().sendSelectedCharacter(Singleton<GameData>.Instance.SelectCharacter);
        AnalyticsEventManager.getInstance().sendNowScore(Singleton<GameData>.Instance.SelectMode, Singleton<GameData>.Instance.Score);

        RealTimeResultUI.SetActive(true);
        RealTimeResultUI.GetComponent<RealTimePlayResult>().updateResult();

        // TotalScore is raised before UnLookCharacterShow compares it with MODE_UNLOCK_COUNT, so a
        // match that crosses 10000 shows the unlock at once.
        Singleton<UserData>.Instance.TotalScore += Singleton<GameData>.Instance.StaircaseCount;

        Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.TOTAL_SCORE, Singleton<UserData>.Instance.TotalScore.ToString());
        Singleton<SaveData>.Instance.updateSaveData();

        Singleton<UserData>.Instance.updateDailyMissionCount(Singleton<GameData>.Instance.SelectCharacter, Singleton<GameData>.Instance.StaircaseCount);
        Singleton<UserData>.Instance.updateMissionCount(Singleton<GameData>.Instance.SelectCharacter, Singleton<GameData>.Instance.SelectMode, Singleton<GameData>.Instance.StaircaseCount);

        UnLookCharacterShow();

        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onResetButtonTouch();
    }

    /// <summary>
    /// Shows the character shop. Normal mode hides the mode icon and puts the collection button
    /// higher, at y 90; other modes show the icon and put the button at y 15.
    /// </summary>
    private void _sceneShopUI()
    {
        ShopUI.SetActive(true);

        if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.NORMAL) 
        {
            selectModeIcon.SetActive(false);
            characterShopCollection.transform.localPosition = new Vector3(-260, 90, 1);
        }
        else
        {
            selectModeIcon.SetActive(true);
            characterShopCollection.transform.localPosition = new Vector3(-260, 15, 0);
        }

        // This passes only while an active object has this component's GameObject name, since
        // GameObject.Find skips inactive objects. The coin and gem labels then go back to white
        // and their colour tweens stop.
        if(GameObject.Find(this.name) != null)
        {
            GameObject.Find("shop_coin").GetComponent<UILabel>().color = Color.white;
            GameObject.Find("shop_coin").GetComponent<TweenColor>().enabled = false;
        }

        if(GameObject.Find(this.name) != null)
        {
			ShopUIGem.GetComponent<UILabel>().color = Color.white;
			ShopUIGem.GetComponent<TweenColor>().enabled = false;
        }

        ShopUI.GetComponent<CharacterShopManager>().CoinBuyLabel.SetActive(false);

		GameObject.Find("shop_coin").GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
		ShopUIGem.GetComponent<UILabel>().text = Singleton<UserData>.Instance.gemCount.ToString();
        // Both buy_pet sprites are turned off on every shop entry.
        GameObject.Find("buy_pet1").GetComponent<UISprite>().enabled = false;
        GameObject.Find("buy_pet2").GetComponent<UISprite>().enabled = false;
        
        // This reaches this same component's ShopUI through GameData.UIMgr, so it depends on Start
        // having registered this object.
        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().ShopUI.GetComponent<CharacterShopManager>().updateCharacterShop();
    }

    /// <summary>
    /// Shows the pet shop for GameData.SelectPet. The collection's new mark follows
    /// ICON_PET_COLLECTION, the select button shows a lock sprite when the pet is locked, and
    /// PetShopManager.selectedPet draws the pet.
    /// </summary>
    private void _scenePetShopUI()
    {
        PetShopUI.SetActive(true);

        if(Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.ICON_PET_COLLECTION])
        {
            GameObject.Find("petCollectionNew").GetComponent<UISprite>().enabled = false;
        }
        else
        {
            GameObject.Find("petCollectionNew").GetComponent<UISprite>().enabled = true;
        }

        if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.NORMAL) 
        {
            selectModeIcon.SetActive(false);
            petShopCollection.transform.localPosition = new Vector3(-260, 90, 0);
        }
        else
        {
            selectModeIcon.SetActive(true);
            petShopCollection.transform.localPosition = new Vector3(-260, 15, 0);
        }

        // On the first visit, while the ICON_PET_SHOP entry is still false, it is passed to
        // updateIconNew.
        if(Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.ICON_PET_SHOP] == false)
        {
            Singleton<UserData>.Instance.updateIconNew(GameData.ICON_ID.ICON_PET_SHOP);
        }

		GameObject.Find("pet_coin").GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
		GameObject.Find("pet_gem").GetComponent<UILabel>().text = Singleton<UserData>.Instance.gemCount.ToString();
		if (GameObject.Find(this.name) != null)
		{
			GameObject.Find("pet_coin").GetComponent<UILabel>().color = Color.white;
			GameObject.Find("pet_coin").GetComponent<TweenColor>().enabled = false;
		}

        GameData.PET_ID selectPetID = Singleton<GameData>.Instance.SelectPet;

        if(Singleton<GameData>.Instance.getIsUnlockPet(selectPetID))
        {
            GameObject.Find("pet_select").GetComponent<UISprite>().spriteName = "ui_button_select";
        }
        else
        {
            GameObject.Find("pet_select").GetComponent<UISprite>().spriteName = "ui_button_select_lock";
        }

        PetShopUI.GetComponent<PetShopManager>().selectedPet(selectPetID);
    }

    /// <summary>
    /// Shows the map shop in the same way as the pet shop: mode icon by mode, first-visit icon
    /// update, coin and gem labels, then MapShopManager.selectedMap for GameData.SelectMap.
    /// </summary>
    private void _sceneMapShopUI()
    {		
		MapShopUI.SetActive(true);

        if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.NORMAL) 
        {
            selectModeIcon.SetActive(false);
        }
        else
        {
            selectModeIcon.SetActive(true);
        }

        if(Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.ICON_MAP_SHOP] == false)
        {
            Singleton<UserData>.Instance.updateIconNew(GameData.ICON_ID.ICON_MAP_SHOP);
        }

		GameObject.Find("map_coin").GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
		GameObject.Find("map_gem").GetComponent<UILabel>().text = Singleton<UserData>.Instance.gemCount.ToString();
		if (GameObject.Find(this.name) != null)
		{
			GameObject.Find("map_coin").GetComponent<UILabel>().color = Color.white;
			GameObject.Find("map_coin").GetComponent<TweenColor>().enabled = false;
		}

        GameData.MAP_ID mapID = Singleton<GameData>.Instance.SelectMap;

        MapShopUI.GetComponent<MapShopManager>().selectedMap(mapID);
    }

    /// <summary>
    /// Hides the screen roots and the result screen's new-score mark. Popup panels such as
    /// UnlockPopupPanel, FeaturedPanel and the gift and reward popups are not touched here, so they
    /// stay as they are across screen changes.
    /// </summary>
    private void AllSetActiveFalse()
    {
		MainUI.SetActive(false);
        GameUI.SetActive(false);
		OverUI.SetActive(false);
        ShopUI.SetActive(false);
        PetShopUI.SetActive(false);
        MapShopUI.SetActive(false);
        SelectModeUI.SetActive(false);
        SettingUI.SetActive(false);
        PauseUI.SetActive(false);

		OverUI.GetComponent<ResultPopupManager>().newScore.SetActive(false);

        ExitUI.SetActive(false);
        CollectionUI.SetActive(false);
        RealTimeResultUI.SetActive(false);
    }

    private void Setting()
    {
    }

    /// <summary>
    /// Refreshes the gem label of the current screen only, then always the gem shop's label. Other
    /// screens pick up the new count when they next open, and screens without a gem label, such as
    /// the game screen, change only the gem shop label.
    /// </summary>
    public void updateGem()
    {
        switch(Singleton<GameData>.Instance.UIScene)
        {
        case GameData.UI_SCENE.UI_START:
            {
                MainUIGem.GetComponent<UILabel>().text = Singleton<UserData>.Instance.gemCount.ToString();                
            }break;
        case GameData.UI_SCENE.UI_SHOP:
            {
                ShopUIGem.GetComponent<UILabel>().text = Singleton<UserData>.Instance.gemCount.ToString();
            }break;
        case GameData.UI_SCENE.UI_PET_SHOP:
            {
                PetShopUIGem.GetComponent<UILabel>().text = Singleton<UserData>.Instance.gemCount.ToString();
            }break;
        case GameData.UI_SCENE.UI_MAP_SHOP:
            {
                MapShopUIGem.GetComponent<UILabel>().text = Singleton<UserData>.Instance.gemCount.ToString();
            }break;
        case GameData.UI_SCENE.UI_SELECT_MODE:
            {
                SelectModeUIGem.GetComponent<UILabel>().text = Singleton<UserData>.Instance.gemCount.ToString();
            }break;
        }

		GemShopUI.GetComponent<GemShopManager>().gemLabel.text = Singleton<UserData>.Instance.gemCount.ToString();
    }

    /// <summary>
    /// Refreshes the coin label of the current screen only. Screens not listed, such as the result
    /// and pause screens, change nothing, and the rest pick up the count when they next open.
    /// </summary>
    public void updateCoin()
    {
        switch(Singleton<GameData>.Instance.UIScene)
        {
        case GameData.UI_SCENE.UI_GAMEING:
            {
                GameUICoin.GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
            }break;
        case GameData.UI_SCENE.UI_START:
            {
                MainUICoin.GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
            }break;
        case GameData.UI_SCENE.UI_SHOP:
            {
                ShopUICoin.GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
            }break;
        case GameData.UI_SCENE.UI_PET_SHOP:
            {
                PetShopUICoin.GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
            }break;
        case GameData.UI_SCENE.UI_MAP_SHOP:
            {
                MapShopUICoin.GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
            }break;
        case GameData.UI_SCENE.UI_SELECT_MODE:
            {
                SelectModeUICoin.GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
            }break;
        }
    }

    /// <summary>
    /// Stacks the game-side badges. The PvP ticket panel comes first when signed in outside
    /// real-time mode and the bonus map, then the coin x2 badge for the golden pig and the pet
    /// experience x2 badge for the animal character, each taking the next yPos slot. Example:
    /// signed in with both badges, the offset is -13.5, so CoinX2 sits at -21 and PetExpX2 at
    /// -29.5; signed out they sit at -7.5 and -16.
    /// </summary>
    private void _updateGameSideUI()
    {
        gamePvpPanel.SetActive(false);
        CoinX2.SetActive(false);
        PetExpX2.SetActive(false);

        bool isLogin = GPGSManager.getInstance().isLoginGPGS;

        int index = 0;
        // Two slots are enough because at most two badges stack below the ticket panel.
        float[] yPos = new float[2] { -7.5F, -16F };
        float defaultYPos = 0F;

        if(isLogin && Singleton<GameData>.Instance.SelectMode != GameData.MODE_ID.REALTIME && Singleton<GameData>.Instance.SelectMap != GameData.MAP_ID.MAP_BONUS)
        {
            gamePvpPanel.SetActive(true);
            gamePvpLabel.text = Singleton<UserData>.Instance.pvpTicketCount.ToString();
            defaultYPos = -13.5F;
        }

        int coinMultiple = 1;

        if(Singleton<UserData>.Instance.selectedPetID == GameData.PET_ID.PET_GOLDENPIG)
        {
            CoinX2.SetActive(true);
            CoinX2.transform.localPosition = new Vector3(25.0f, yPos[index]+defaultYPos, 0f);
            coinMultiple *= 2;
            index++;
        }

        if(Singleton<GameData>.Instance.SelectCharacter == GameData.CHAR_ID.CHAR_ANIMAL)
        {
            PetExpX2.SetActive(true);
            PetExpX2.transform.localPosition = new Vector3(23f, yPos[index]+defaultYPos, 0f);
            index++;
        }

        // The coin multiplier comes only from the equipped pet: 2 with the golden pig, otherwise
        // 1.
        Singleton<UserData>.Instance.multipleCoin = coinMultiple;
    }

    /// <summary>
    /// Writes the ticket count to the game screen's label whatever screen is showing.
    /// </summary>
    public void updatePvpTicketUI()
    {
        gamePvpLabel.text = Singleton<UserData>.Instance.pvpTicketCount.ToString();
    }

    /// <summary>
    /// Switches every coin background to the plus sprite and moves each coin label 0.055 to the
    /// left. Translate is relative, so the isUpdateCoinBg flag keeps a second call from moving the
    /// labels again.
    /// </summary>
    public void updateCoinBg()
    {
        if(Singleton<GameData>.Instance.isUpdateCoinBg == false)
        {
            GameUICoinBg.GetComponent<UISprite>().spriteName = "ui_coin_bg_plus";
            MainUICoinBg.GetComponent<UISprite>().spriteName = "ui_coin_bg_plus";
            ShopUICoinBg.GetComponent<UISprite>().spriteName = "ui_coin_bg_plus";
            PetShopUICoinBg.GetComponent<UISprite>().spriteName = "ui_coin_bg_plus";
            MapShopUICoinBg.GetComponent<UISprite>().spriteName = "ui_coin_bg_plus";
            SelectModeUICoinBg.GetComponent<UISprite>().spriteName = "ui_coin_bg_plus";

            GameUICoin.transform.Translate(new Vector3(-0.055f, 0, 0));
            MainUICoin.transform.Translate(new Vector3(-0.055f, 0, 0));
            ShopUICoin.transform.Translate(new Vector3(-0.055f, 0, 0));
            PetShopUICoin.transform.Translate(new Vector3(-0.055f, 0, 0));
            MapShopUICoin.transform.Translate(new Vector3(-0.055f, 0, 0));
            SelectModeUICoin.transform.Translate(new Vector3(-0.055f, 0, 0));

            Singleton<GameData>.Instance.isUpdateCoinBg = true;
        }
    }

    /// <summary>
    /// Shows at most one unlock popup per call, checking in order the general mode unlock, the hard
    /// mode unlock and then characters. All popup holders are hidden first. Closing a popup through
    /// onCloseUnlockPopup or onCloseUnlockCharacterPopup calls this again, which lets several
    /// pending unlocks appear one after another.
    /// </summary>
    public void UnLookCharacterShow()
    {
        unlockPopupCharacter1.SetActive(false);
        unlockPopupCharacter2.SetActive(false);
        unlockPopupCharacter3.SetActive(false);
        unlockPopupCharacter4.SetActive(false);
        unlockPopupCharacter5.SetActive(false);
        unlockPopupMode.SetActive(false);

        // First-time unlock at MODE_UNLOCK_COUNT total score. The mode buttons on the main and
        // result screens switch on, the four mode flags are saved together, the mode popup opens,
        // seven characters become active in CharacterPath and the popup sound plays.
        if (Singleton<UserData>.Instance.TotalScore >= MODE_UNLOCK_COUNT && Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.UNLOCK_MODE] == false)
        {
            MainModeButtonLock.SetActive(false);
            MainModeButton.SetActive(true);
            OverUI.GetComponent<ResultPopupManager>().OverModeButtonLock.SetActive(false);
            OverUI.GetComponent<ResultPopupManager>().OverModeButton.SetActive(true);

            Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.UNLOCK_MODE] = true;
            Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.UNLOCK_MODE_WAVE] = true;
            Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.UNLOCK_MODE_THIEF] = true;
            Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.UNLOCK_MODE_VOLT] = true;
            Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.ICON_NEW, Singleton<SaveData>.Instance.getDictionaryToString(Singleton<UserData>.Instance.iconDictionary));
            Singleton<SaveData>.Instance.updateSaveData();

			UnlockPopupBg.spriteName = "ui_popup_mode_lock";
            UnlockPopupText.spriteName = "ui_lock_text_" + Singleton<LanguageMgr>.Instance.getLanguageCode();

            _showUnlockPopup();

            Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_FOOTBALL].isActive = true;
            Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_MUAYTHAI].isActive = true;
            Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_RHYTHMIC].isActive = true;
            Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SURFER].isActive = true;
            Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_VOLLEYBALL].isActive = true;
            Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SECRETAGENT].isActive = true;
            Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_FRANKENSTEIN].isActive = true;

            _unlockOpenSound();
		}
        else if(Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.UNLOCK_MODE_HARD] == false && Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.UNLOCK_MODE] == true
            && Singleton<UserData>.Instance.BestScore >= Singleton<GameData>.Instance.MODE_HARD_UNLOCK_COUNT)
        {
            // Hard mode unlocks only after the general mode unlock, once BestScore reaches
            // MODE_HARD_UNLOCK_COUNT while UNLOCK_MODE_HARD is still false.
            _showUnlockModePopup(GameData.MODE_ID.HARD);

            // icon new remove
            Singleton<UserData>.Instance.updateIconNew(GameData.ICON_ID.UNLOCK_MODE_HARD);
        }
        else
        {
            // Otherwise the first character from CHAR_CHEERLEADER upward that getIsUnlockCharacter
            // reports unlocked but charDictionary still marks false gets its popup. The loop stops
            // at CHAR_NON if it meets it, and at the first popup.
            for (GameData.CHAR_ID char_index = GameData.CHAR_ID.CHAR_CHEERLEADER; char_index < GameData.CHAR_ID.CHAR_MAX; char_index++)
            {
                if (char_index == GameData.CHAR_ID.CHAR_NON)
                {
                    break;
                }

                GameData.CHAR_ID till_char_index = char_index;

                if (Singleton<GameData>.Instance.getIsUnlockCharacter(till_char_index) == true &&
                    Singleton<UserData>.Instance.charDictionary[till_char_index] == false)
                {
                    _showUnlockCharacterPopup(till_char_index);
                    break;

                }
            }
        }
    }

    /// <summary>
    /// isActiveUnlockPopup stays true until onCloseUnlockPopup clears it.
    /// </summary>
    private void _showUnlockPopup()
    {
        UnlockPopupPanel.SetActive(true);
        UnlockPopup.GetComponent<TweenScale>().PlayForward();

        Singleton<GameData>.Instance.isActiveUnlockPopup = true;
    }

    /// <summary>
    /// Stops the result screen's game-over and time-finish sounds before the popup sound so they do
    /// not overlap. With music off, no sound plays.
    /// </summary>
    private void _unlockOpenSound()
    {
        if(Singleton<GameData>.Instance.Music)
        {
            OverUI.GetComponent<ResultPopupManager>().GameOverSound.audio.Stop();
            OverUI.GetComponent<ResultPopupManager>().TimeFinishSound.audio.Stop();
            PopupSound.audio.Play();
        }
    }

    /// <summary>
    /// Resets the tween and sets the scale to zero so the next PlayForward grows the popup from
    /// nothing, then looks for the next unlock.
    /// </summary>
    public void onCloseUnlockPopup()
    {
        UnlockPopup.GetComponent<TweenScale>().ResetToBeginning();
        UnlockPopup.transform.localScale = new Vector3(0f, 0f, 1f);
        UnlockPopupPanel.SetActive(false);

        Singleton<GameData>.Instance.isActiveUnlockPopup = false;

        UnLookCharacterShow();
    }

    /// <summary>
    /// The Find calls run before CharacterPopup is deactivated, because GameObject.Find does not
    /// find inactive objects. The method then looks for the next unlock.
    /// </summary>
    public void onCloseUnlockCharacterPopup()
    {
        GameObject.Find("UnLookPopup").GetComponent<TweenScale>().ResetToBeginning();
        GameObject.Find("UnLookPopup").transform.localScale = new Vector3(0f, 0f, 1f);
        GameObject.Find("CharacterPopup").SetActive(false);

        UnLookCharacterShow();
    }

	/// <summary>
	/// Same reset for the shop's unlock popup. Unlike the result-screen popups, closing it does not
	/// look for further unlocks.
	/// </summary>
	public void onCloseShopUnlockCharacterPopup ()
	{
		GameObject.Find("shopUnLookPopup").GetComponent<TweenScale>().ResetToBeginning();
		GameObject.Find("shopUnLookPopup").transform.localScale = new Vector3(0f, 0f, 1f);

		GameObject.Find("shopCharacterPopup").SetActive(false);
	}

	/// <summary>
	/// Opens the shop's unlock popup with its scale-in tween. onCloseShopUnlockCharacterPopup
	/// undoes it.
	/// </summary>
	public void showShopCharacterUnlockPopup ()
	{
		shopUnlockPopup.SetActive(true);

		shopUnlockCharacterPopup.GetComponent<TweenScale>().PlayForward();
	}

	/// <summary>
	/// Fills the shared unlock popup with a mode's name, image and title. Only WAVE, THIEF,
	/// MEGAVOLT and HARD have sprites; any other mode leaves all three names empty, so its name
	/// sprite becomes just the language suffix.
	/// </summary>
	private void _showUnlockModePopup(GameData.MODE_ID modeID)
	{
		Popup.SetActive(true);
		UnLookCharacterPopup.GetComponent<TweenScale>().PlayForward();

        unlockPopupMode.SetActive(true);

        string unlock_name_sprite = string.Empty;
        string unlock_title_sprite = string.Empty;
        string unlock_mode_image_normal = string.Empty;


        switch (modeID)
        {
            case GameData.MODE_ID.WAVE:
                unlock_name_sprite = "name_wavemode";
                unlock_mode_image_normal = "ui_lock_wave";
                unlock_title_sprite = "ui_lock_wave_title";
                break;

            case GameData.MODE_ID.THIEF:
                unlock_name_sprite = "name_thiefmode";
                unlock_mode_image_normal = "ui_lock_thief";
                unlock_title_sprite = "ui_lock_thief_title";
                break;

            case GameData.MODE_ID.MEGAVOLT:
                unlock_name_sprite = "name_megavoltmode";
                unlock_mode_image_normal = "ui_lock_volt";
                unlock_title_sprite = "ui_lock_volt_title";
                break;

            case GameData.MODE_ID.HARD:
                unlock_name_sprite = "name_hardmode";
                unlock_mode_image_normal = "ui_lock_hard";
                unlock_title_sprite = "ui_lock_hard_title";
                break;
        }



        // Korean uses _ko name sprites at scale 350. All other languages use _en sprites at scale
        // 500.
        if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
        {
            unlockName.transform.localScale = new Vector3(350, 350, 1);
            unlock_name_sprite = unlock_name_sprite + "_ko";
            
        } else
        {
            unlockName.transform.localScale = new Vector3(500, 500, 1);
            unlock_name_sprite = unlock_name_sprite + "_en";
        }

        unlockName.SetSprite(unlock_name_sprite);

        unlockPopupMode.GetComponent<UISprite>().spriteName = unlock_mode_image_normal;

        unlock_title.spriteName = unlock_title_sprite;
    }

	/// <summary>
	/// Records the unlock through updateCharUnlock before the popup shows. It then puts the
	/// character's popup sprite in one of five holders by id range: below 22, 22 to 36, 37 to 47,
	/// 48 to 60, and 61 upward. Example: id 40 uses unlockPopupCharacter3.
	/// </summary>
	private void _showUnlockCharacterPopup(GameData.CHAR_ID charID)
	{
		Singleton<UserData>.Instance.updateCharUnlock(charID);

		Popup.SetActive(true);
		UnLookCharacterPopup.GetComponent<TweenScale>().PlayForward();

        if ((int)charID < 22)
        {
            unlockPopupCharacter1.SetActive(true);
            unlockPopupCharacter1.GetComponent<tk2dSprite>().SetSprite(Singleton<GameData>.Instance.CharacterPath[charID].aniName.charPopup);
        } else if ((int)charID < 37) {
            unlockPopupCharacter2.SetActive(true);
            unlockPopupCharacter2.GetComponent<tk2dSprite>().SetSprite(Singleton<GameData>.Instance.CharacterPath[charID].aniName.charPopup);
        } else if ((int)charID < 48) {
            unlockPopupCharacter3.SetActive(true);
            unlockPopupCharacter3.GetComponent<tk2dSprite>().SetSprite(Singleton<GameData>.Instance.CharacterPath[charID].aniName.charPopup);
        } else if ((int)charID < 61) {
            unlockPopupCharacter4.SetActive(true);
            unlockPopupCharacter4.GetComponent<tk2dSprite>().SetSprite(Singleton<GameData>.Instance.CharacterPath[charID].aniName.charPopup);

        } else {
            unlockPopupCharacter5.SetActive(true);
            unlockPopupCharacter5.GetComponent<tk2dSprite>().SetSprite(Singleton<GameData>.Instance.CharacterPath[charID].aniName.charPopup);
        }

        // 언어별 폰트 리스트 분리 확인
        if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN ||
            Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_SCH ||
            Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_TCH ||
            Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_JAPANESE)
        {
            unlockName.transform.localScale = new Vector3(350, 350, 1);
        }
        else
        {
            unlockName.transform.localScale = new Vector3(500, 500, 1);
        }

        // The name sprite is the LanguageMgr.LanguageName result for the character's charName,
        // drawn at the scale set just above for the language group.
        unlockName.SetSprite(Singleton<LanguageMgr>.Instance.LanguageName(Singleton<GameData>.Instance.CharacterPath[charID].aniName.charName));

        unlock_title.spriteName = Singleton<GameData>.Instance.CharacterPath[charID].aniName.charPopupTitle;

        _unlockOpenSound();
    }

    /// <summary>
    /// Achievement checks and the picture path both go straight to GameCenter.
    /// </summary>
    private void CheckAchievement()
    {
        GameCenter.CheckAchievement();
    }

    public string PicUrlPath()
    {
        return GameCenter.PicUrlPath();
    }

    public void updateActiveOfferwall()
    {
        // All three free rows are hidden first, so a shorter offerwall list than last time leaves
        // no extra row showing.
        CoinShopAndroidFree1.SetActive(false);
        CoinShopAndroidFree2.SetActive(false);
        CoinShopAndroidFree3.SetActive(false);

        // One free row shows for each offerwall, and the background height grows to match. Any
        // other count leaves the layout as it is.
        if(Singleton<GameData>.Instance.offerwallList.Count == 3)
        {
            CoinShopAndroidFree1.SetActive(true);
            CoinShopAndroidFree2.SetActive(true);
            CoinShopAndroidFree3.SetActive(true);
            // Each extra row adds 1.2 to the background's height: 2.3 for one row, 3.5 for two and
            // 4.7 for three.
            CoinShopBg.transform.localScale = new Vector3(6, 4.7f, 1);
        }
        else if(Singleton<GameData>.Instance.offerwallList.Count == 2)
        {
            CoinShopAndroidFree1.SetActive(true);
            CoinShopAndroidFree2.SetActive(true);
            CoinShopBg.transform.localScale = new Vector3(6, 3.5f, 1);
        }
        else if(Singleton<GameData>.Instance.offerwallList.Count == 1)
        {
            CoinShopAndroidFree1.SetActive(true);
            CoinShopBg.transform.localScale = new Vector3(6, 2.3f, 1);
        }
    }

    /// <summary>
    /// Opens the chosen offerwall only when its load flag is set. An offerwall that has not loaded,
    /// or a type not listed, does nothing.
    /// </summary>
    public void showAndroidOfferwall(GameData.OFFERWALL_TYPE offerwallType)
    {
        if(offerwallType == GameData.OFFERWALL_TYPE.TNK)
        {
            if(Singleton<UserData>.Instance.isLoadIncentive)
            {
                TnkAd.Plugin.Instance.popupAdList("COIN", "tnkhandler_incentive");
            }
        }
        else if(offerwallType == GameData.OFFERWALL_TYPE.TAPJOY)
        {
            if(Singleton<GameData>.Instance.isLoadTapjoy)
            {
                AndroidPluginManager.GetInstance().AndroidPluginShowTapjoyOfferwall();
            }
        }
        else if(offerwallType == GameData.OFFERWALL_TYPE.VALUEPOTION)
        {
            if(Singleton<GameData>.Instance.isLoadValuePotion)
            {
                AndroidPluginManager.GetInstance().AndroidPluginShowValuePotionOfferwall();
            }
        }
    }
}
