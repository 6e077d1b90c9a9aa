/*
 * Drives the map shop screen. The left and right buttons cycle GameData.SelectMap, and selectedMap
 * rebuilds the stage, name sprite, character icons and select-or-buy button for that map. The
 * select button either confirms an unlocked map or opens a buy panel for a locked one. Buying
 * deducts coins, unlocks the map through UserData and refreshes the screen by calling selectedMap
 * again. initMapShop must run before the select or buy actions, since it fetches the AudioSource
 * they play through and fills the score labels for the current game mode.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class MapShopManager : MonoBehaviour
{
    /// <summary>
    /// True while the buy confirmation panel is shown; the arrow handlers close the panel before
    /// moving to another map.
    /// </summary>
    public bool isActiveMapBuyButton;

    public GameObject mapBuyPanel;
    public GameObject MapCoinBuyLabel;
    public GameObject MapNameEnglish;
    public GameObject MapName;
    /// <summary>
    /// True when the shown map is unlocked, so the select button confirms it; false turns that
    /// button into a coin purchase.
    /// </summary>
    public bool bSelect;

    public GameObject mapCharacterIcon1;
    public GameObject mapCharacterIcon2;
    public GameObject mapCharacterIcon3;
    public GameObject mapShopCoinOn;

    public GameObject ShopMapTop;
    public UILabel mapShopBestLabel;
    public UILabel mapShopTotalLabel;
    public UISprite MapShopThiefStageIcon;

    /// <summary>
    /// Taken from GameMgr in initMapShop and null until then.
    /// </summary>
    private AudioSource _audio;

    /// <summary>
    /// Serializable so the list of map-to-clip pairs can be filled in the Unity inspector; MapSound
    /// looks entries up by mapID.
    /// </summary>
    [System.Serializable]
    public class MapSoundInfo
    {
        public GameData.MAP_ID mapID;
        public AudioClip sound;
    }

    public List<MapSoundInfo> MapSoundList = new List<MapSoundInfo>();



	// Use this for initialization
	void Start ()
    {
        // The shop starts as selectable with no buy panel open; selectedMap resets bSelect once a
        // map is shown.
        bSelect = true;
        isActiveMapBuyButton = false;	
	}


    /// <summary>
    /// Coroutine that waits for fTime seconds, then resets the named label to white, stops its
    /// color tween, hides coinOn and turns touch input back on for the object called Camera.
    /// </summary>
    private IEnumerator NeedCoinAction(float fTime, string name, GameObject coinOn)
    {
        float nowTime = 0;
        // nowTime advances by Time.deltaTime once per fixed-update step until it reaches fTime;
        // with fTime 0 the first check ends the loop at once.
        while (true)
        {
            if (nowTime >= fTime)
            {
                // If no object has that name, the label and coinOn are left alone, but touch is
                // still re-enabled.
                if (GameObject.Find(name) != null)
                {
                    GameObject.Find(name).GetComponent<UILabel>().color = Color.white;
                    GameObject.Find(name).GetComponent<TweenColor>().enabled = false;
                    coinOn.SetActive(false);
                }
                GameObject.Find("Camera").GetComponent<UICamera>().useTouch = true;
                break;
            }
            nowTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
    }


    public void initMapShop()
    {
        // Caches the shared audio source that onMapSelectButtonTouch and _buyMap play through.
        _audio = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().audio;

        // Fills the shop's top banner and score labels for GameData.SelectMode.
        _updateShopScore(ShopMapTop, mapShopBestLabel, mapShopTotalLabel);
    }

    /// <summary>
    /// Only hides the buy panel; no coins change.
    /// </summary>
    void onMapBuyBg()
    {
        hideMapBuyButton();
    }

    void onMapBuyButton()
    {
        // The price comes from the MapPath entry of the selected map, the same value
        // onMapSelectButtonTouch checked against the coin count.
        GameData.MapAniInfo info = Singleton<GameData>.Instance.MapPath[Singleton<GameData>.Instance.SelectMap];

        _buyMap(Singleton<GameData>.Instance.SelectMap, info.price);
        hideMapBuyButton();
    }

    /// <summary>
    /// Also clears isActiveMapBuyButton; called from the arrow handlers, the background tap and
    /// after a purchase.
    /// </summary>
    public void hideMapBuyButton()
    {
        isActiveMapBuyButton = false;
        mapBuyPanel.SetActive(false);

        // Restarts the arrow fade tweens that onMapSelectButtonTouch disabled while the panel was
        // shown.
        GameObject.Find("map_left_on").GetComponent<TweenAlpha>().enabled = true;
        GameObject.Find("map_right_on").GetComponent<TweenAlpha>().enabled = true;
    }


    public void onMapShopLeftButtonTouch()
    {
        // Arrow presses outside the map shop scene are ignored.
        if (Singleton<GameData>.Instance.UIScene != GameData.UI_SCENE.UI_MAP_SHOP)
            return;

        if (isActiveMapBuyButton == true)
        {
            hideMapBuyButton();
        }

        GameData.MAP_ID mapID = Singleton<GameData>.Instance.SelectMap;
        // Stepping back from enum value 0 gives -1, which wraps to MAP_CEMETERY.
        mapID--;
        if ((int)mapID < 0)
        {
            mapID = GameData.MAP_ID.MAP_CEMETERY;
        }

        Singleton<GameData>.Instance.SelectMap = mapID;
        // SelectMap is written before selectedMap runs, since onMapSelectButtonTouch and
        // onMapBuyButton read the map from GameData rather than from the UI.
        selectedMap(mapID);
    }

    public void onMapShopRightButtonTouch()
    {
        if (Singleton<GameData>.Instance.UIScene != GameData.UI_SCENE.UI_MAP_SHOP)
            return;

        if (isActiveMapBuyButton == true)
        {
            hideMapBuyButton();
        }

        GameData.MAP_ID mapID = Singleton<GameData>.Instance.SelectMap;
        // Stepping forward past value 6 wraps to MAP_CITY; e.g. 6 becomes 7, which fails the bound
        // and is replaced.
        mapID++;
        
        if ((int)mapID >= 7)
        {
            mapID = GameData.MAP_ID.MAP_CITY;
        }

        Singleton<GameData>.Instance.SelectMap = mapID;
        selectedMap(mapID);
    }

    public void selectedMap(GameData.MAP_ID mapID)
    {
        // All three are hidden first so that only the ones matching unlock state and language are
        // shown again below.
        MapCoinBuyLabel.SetActive(false);
        MapName.SetActive(false);
        MapNameEnglish.SetActive(false);

        // Asks GameMgr to build the stage for mapID before the shop UI is updated;
        // updateGameManager runs at the end, once the UI is set.
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().makeStage(mapID);

        _updateSelectMapCharacter(mapID);

        // Unlocked maps get the select sprite and bSelect true; locked ones get the coin-buy
        // sprite, bSelect false and a visible price label.
        if (Singleton<GameData>.Instance.getIsUnlockMap(mapID) == true)
        {
            GameObject.Find("map_select").GetComponent<UISprite>().spriteName = "ui_button_select";
            bSelect = true;
        }
        else
        {
            GameObject.Find("map_select").GetComponent<UISprite>().spriteName = "ui_button_coin_buy";
            bSelect = false;

            MapCoinBuyLabel.SetActive(true);
            // Shows MapPath's price for the locked map, the same value onMapBuyButton later
            // deducts.
            MapCoinBuyLabel.GetComponent<UILabel>().text = Singleton<GameData>.Instance.MapPath[mapID].price.ToString();
        }

        // Korean and the Chinese and Japanese settings use the MapName object; all
        // others use MapNameEnglish.
        if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN || 
            Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_SCH ||
            Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_TCH ||
            Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_JAPANESE)
        {
            MapName.SetActive(true);
            // Both branches use the same sprite name from MapLanguageName; only the target object
            // differs.
            MapName.GetComponent<tk2dSprite>().SetSprite(Singleton<LanguageMgr>.Instance.MapLanguageName(mapID));
        }
        else
        {
            MapNameEnglish.SetActive(true);
            MapNameEnglish.GetComponent<tk2dSprite>().SetSprite(Singleton<LanguageMgr>.Instance.MapLanguageName(mapID));
        }

        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().updateGameManager();
    }

    public void onMapSelectButtonTouch()
    {
        // An unlocked map is confirmed: the UI switches to the start scene, the map is stored in
        // UserData and its id is saved.
        if (bSelect == true)
        {
            Singleton<GameData>.Instance.ChangeUI = true;
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;

            Singleton<UserData>.Instance.selectedMapID = Singleton<GameData>.Instance.SelectMap;

            // MapSound returns null when sound is off or no clip is listed for the map.
            _audio.PlayOneShot(MapSound());

            // The enum is saved as its integer value, e.g. a map id of 3 is stored as "3".
            Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.SELECTED_MAP, Convert.ToInt32(Singleton<UserData>.Instance.selectedMapID).ToString());
            Singleton<SaveData>.Instance.updateSaveData();
        }
        else
        {
            GameData.MapAniInfo info = Singleton<GameData>.Instance.MapPath[Singleton<GameData>.Instance.SelectMap];

            // A locked map opens the buy panel only when coins cover the price, with an equal
            // amount counting as enough; otherwise the coin shop opens instead.
            if (Singleton<UserData>.Instance.coinCount >= info.price)
            {
                isActiveMapBuyButton = true;
                mapBuyPanel.SetActive(true);

                // The arrow tweens are paused while the panel is up and restarted by
                // hideMapBuyButton.
                GameObject.Find("map_left_on").GetComponent<TweenAlpha>().enabled = false;
                GameObject.Find("map_right_on").GetComponent<TweenAlpha>().enabled = false;
            }
            else
            {
                Singleton<GameData>.Instance.showCoinShop();
            }
        }
    }

    private void _buyMap(GameData.MAP_ID mapID, int price)
    {
        // The balance was checked in onMapSelectButtonTouch before the buy panel could open; here
        // the price is simply subtracted.
        Singleton<UserData>.Instance.coinCount -= price;

        if (Singleton<GameData>.Instance.Sound == true)
        {
            _audio.PlayOneShot(Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().SoundBuy);
        }

        // The unlock is recorded before selectedMap runs, so the refresh below finds the map
        // unlocked and shows the select button.
        Singleton<UserData>.Instance.updateMapUnlock(mapID);
        Singleton<UserData>.Instance.updateCoinCount();

        // Updates the on-screen coin label directly from the new count.
        GameObject.Find("map_coin").GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();

        selectedMap(mapID);
    }

    /// <summary>
    /// Shows the characters tied to each map, lit or greyed by unlock state; the greyed sprite
    /// names carry the off_ part.
    /// </summary>
    private void _updateSelectMapCharacter(GameData.MAP_ID mapID)
    {
        // All icons start hidden, so a map with no case below, such as MAP_CITY, shows none.
        mapCharacterIcon1.SetActive(false);
        mapCharacterIcon2.SetActive(false);
        mapCharacterIcon3.SetActive(false);

        switch (mapID)
        {
            case GameData.MAP_ID.MAP_JUNGLE:
                {
                    mapCharacterIcon1.SetActive(true);
                    mapCharacterIcon2.SetActive(true);
                    mapCharacterIcon3.SetActive(true);

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_HUNTER) == true)
                    {
                        mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_hunter";
                    }
                    else
                    {
                        mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_hunter";
                    }

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_WOLFGIRL) == true)
                    {
                        mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_wolfgirl";
                    }
                    else
                    {
                        mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_wolfgirl";
                    }

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_SORCERER) == true)
                    {
                        mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_sorcerer";
                    }
                    else
                    {
                        mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_off_sorcerer";
                    }
                }
                break;
            case GameData.MAP_ID.MAP_SPACECITY:
                {
                    mapCharacterIcon1.SetActive(true);
                    mapCharacterIcon2.SetActive(true);
                    mapCharacterIcon3.SetActive(true);

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_CYBORG) == true)
                    {
                        mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_cyborg";
                    }
                    else
                    {
                        mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_cyborg";
                    }

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_ALIEN) == true)
                    {
                        mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_alien";
                    }
                    else
                    {
                        mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_alien";
                    }

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_SPACECOP) == true)
                    {
                        mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_spacecop";
                    }
                    else
                    {
                        mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_off_spacecop";
                    }
                }
                break;
            case GameData.MAP_ID.MAP_TOWER:
                {
                    mapCharacterIcon1.SetActive(true);
                    mapCharacterIcon2.SetActive(true);
                    mapCharacterIcon3.SetActive(true);

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_PRINCESS) == true)
                    {
                        mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_princess";
                    }
                    else
                    {
                        mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_princess";
                    }

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_KNIGHT) == true)
                    {
                        mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_knight";
                    }
                    else
                    {
                        mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_knight";
                    }

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_WIZARD) == true)
                    {
                        mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_wizard";
                    }
                    else
                    {
                        mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_off_wizard";
                    }
                }
                break;
            case GameData.MAP_ID.MAP_TREE:
                {
                    mapCharacterIcon1.SetActive(true);
                    mapCharacterIcon2.SetActive(true);
                    mapCharacterIcon3.SetActive(true);

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_WITCH) == true)
                    {
                        mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_witch";
                    }
                    else
                    {
                        mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_witch";
                    }

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_TROUBADO) == true)
                    {
                        mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_troubado";
                    }
                    else
                    {
                        mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_troubado";
                    }

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_SWORDMAN) == true)
                    {
                        mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_swordman";
                    }
                    else
                    {
                        mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_off_swordman";
                    }
                }
                break;
            case GameData.MAP_ID.MAP_CANDY:
                {
                    mapCharacterIcon1.SetActive(true);
                    mapCharacterIcon2.SetActive(true);
                    mapCharacterIcon3.SetActive(true);

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_TOMBOY) == true)
                    {
                        mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_tomboy";
                    }
                    else
                    {
                        mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_tomboy";
                    }

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_CUPID) == true)
                    {
                        mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_cupid";
                    }
                    else
                    {
                        mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_cupid";
                    }

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_SANTA) == true)
                    {
                        mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_santa";
                    }
                    else
                    {
                        mapCharacterIcon3.GetComponent<UISprite>().spriteName = "ui_icon_off_santa";
                    }
                }
                break;
            // This map has only two characters, so the third icon stays hidden.
            case GameData.MAP_ID.MAP_CEMETERY:
                {
                    mapCharacterIcon1.SetActive(true);
                    mapCharacterIcon2.SetActive(true);

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_MUMMY) == true)
                    {
                        mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_mummy";
                    }
                    else
                    {
                        mapCharacterIcon1.GetComponent<UISprite>().spriteName = "ui_icon_off_mummy";
                    }

                    if (Singleton<GameData>.Instance.getIsUnlockCharacter(GameData.CHAR_ID.CHAR_ZOMBIE) == true)
                    {
                        mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_zombie";
                    }
                    else
                    {
                        mapCharacterIcon2.GetComponent<UISprite>().spriteName = "ui_icon_off_zombie";
                    }
                }
                break;
        }
    }

    private void _updateShopScore(GameObject topBg, UILabel bestLabel, UILabel totalLabel)
    {
        // The thief stage icon is hidden by default and turned back on only in the THIEF branch.
        MapShopThiefStageIcon.enabled = false;

        // The mode picks both the banner sprite and which UserData score field is shown as best.
        if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK)
        {
            topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_timemode";
            
            _updateTimeModeScore(bestLabel, totalLabel);
        }
        else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.WAVE)
        {
            topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_wavemode";
            
            _updateWaveModeScore(bestLabel, totalLabel);
        }
        else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.THIEF)
        {
            topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_thiefmode";
            MapShopThiefStageIcon.enabled = true;
            _updateThiefModeScore(bestLabel, totalLabel);
                        
        }
        else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT)
        {
            topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_megavoltmode";
            _updateMegavoltModeScore(bestLabel, totalLabel);
        }
        else if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD)
        {
            topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_hardmode";
            _updateHardModeScore(bestLabel, totalLabel);
        }
        else
        {
            // Any mode not matched above falls back to the normal top sprite and BestScore.
            topBg.GetComponent<UISprite>().spriteName = "ui_stop_top_normal";
            _updateNormalModeScore(bestLabel, totalLabel);
        }
    }

    /// <summary>
    /// Each of these helpers writes its mode's best score and the shared TotalScore.
    /// </summary>
    private void _updateMegavoltModeScore(UILabel bestLabel, UILabel totalLabel)
    {
        bestLabel.text = Singleton<UserData>.Instance.VoltScore.ToString();
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

    private void _updateHardModeScore(UILabel bestLabel, UILabel totalLabel)
    {
        bestLabel.text = Singleton<UserData>.Instance.HardScore.ToString();
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

    private void _updateNormalModeScore(UILabel bestLabel, UILabel totalLabel)
    {
        bestLabel.text = Singleton<UserData>.Instance.BestScore.ToString();
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

    private void _updateWaveModeScore(UILabel bestLabel, UILabel totalLabel)
    {
        bestLabel.text = Singleton<UserData>.Instance.WaveScore.ToString();
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

    private void _updateThiefModeScore(UILabel bestLabel, UILabel totalLabel)
    {
        bestLabel.text = Singleton<UserData>.Instance.ThiefScore.ToString();
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

    private void _updateTimeModeScore(UILabel bestLabel, UILabel totalLabel)
    {
        // The value is split by 100 into seconds, so each unit is a hundredth of a second; 0 shows
        // the blank time.
        int decis = Singleton<UserData>.Instance.TimeScore;

        if (decis == 0)
        {
            bestLabel.text = "-:--.--";
        }
        else
        {
            // Worked example: 12345 gives 45 hundredths and 123 seconds, which is 2 minutes and 3
            // seconds, so the label reads 2:03.45.
            var decisPart = decis % 100;
            var secsPart = (decis / 100) % 60;
            var minsPart = (decis / 100) / 60;

            string sectmp = "" + secsPart;
            // Seconds and hundredths are padded to two digits but minutes are not, so 61 minutes
            // shows as 61:...
            if (secsPart < 10)
            {
                sectmp = "0" + secsPart;
            }

            string dsstmp = "" + decisPart;
            if (decisPart < 10)
            {
                // dsstmp is built from decisPart, so 7 hundredths becomes "07".
                dsstmp = "0" + dsstmp;
            }

            // result = "M:SS.DS"
            var result = "" + minsPart + ":" + sectmp + "." + dsstmp;

            bestLabel.text = result;
        }

        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }

    /// <summary>
    /// The first entry whose mapID equals SelectMap wins; later duplicates in the list are never
    /// reached.
    /// </summary>
    private AudioClip MapSound()
    {
        if (Singleton<GameData>.Instance.Sound == false)
            return null;

        foreach (MapSoundInfo soundInfo in MapSoundList)
        {
            if (soundInfo.mapID == Singleton<GameData>.Instance.SelectMap)
            {
                return soundInfo.sound;
            }
        }

        return null;
    }
}
