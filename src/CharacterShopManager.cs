/*
 * Runs the character shop screen. It lets the player browse characters in sequence order and shows
 * each one's lock state, unlock condition, skins and price. It also confirms coin or gem purchases
 * and the final character choice. Most state lives in the GameData, UserData and SaveData
 * singletons; this component keeps only the browse position, the chosen skin index and flags for
 * the button mode and the open confirmation panel. initCharacterShop must run first, then
 * updateCharacterShop or the arrow handlers call selectCharacter, which rebuilds the panel and
 * sets bSelect and _isActiveCharacterBuy for the select button to read. A confirmed purchase goes
 * through _buyCharacter, which calls selectCharacter again; most widgets are found by fixed
 * GameObject names, so the scene must contain them.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterShopManager : MonoBehaviour 
{
    /// <summary>
    /// Inspector pairing of a character with the voice clip CharacterSound plays for it; when
    /// several entries share a charID, the first one in the list wins.
    /// </summary>
    [Serializable]
    public class SoundInfo
    {
        public GameData.CHAR_ID charID;
        public AudioClip sound;
    }
    
    /// <summary>
    /// One slot of the skin picker. Slot i shows skin i of the current character; isUnlock is
    /// written by selectCharacter and read by _selectSkin to choose between the idle and the lock
    /// animation.
    /// </summary>
    [Serializable]
    public class SkinIconInfo
    {
        public GameObject iconBg;
        public UISprite icon;
        public bool isUnlock;
    }
    
    /// <summary>
    /// Searched by CharacterSound with the current SelectCharacter; a character with no entry gets
    /// no voice clip.
    /// </summary>
    public List<SoundInfo> SoundList = new List<SoundInfo>();
    /// <summary>
    /// Indexed directly by skin index in selectCharacter and _selectSkin, so it needs at least as
    /// many slots as the longest skinList of any character that has more than one skin.
    /// </summary>
    public List<SkinIconInfo> SkinIconList = new List<SkinIconInfo>();
    
    /// <summary>
    /// Override clips that CharacterSound returns for knight skin index 2 and surfer skin index 1,
    /// in place of their SoundList entry.
    /// </summary>
    public AudioClip femaleKnightSound;
    public AudioClip sharkSufferSound;
    /// <summary>
    /// Played after every purchase, but only while GameData.Sound is on.
    /// </summary>
    public AudioClip SoundBuy;

    /// <summary>
    /// Price label beside the main button, shown with a coin or gem price for buyable locked
    /// characters and skins and hidden otherwise.
    /// </summary>
    public GameObject CoinBuyLabel;
    public GameObject shopDownPanel;
  
    public GameObject shopDownSkinPanel;

    /// <summary>
    /// True while the coin confirmation panel is open. _initActiveBuyButton reads it so the next
    /// tap on a shop control only closes the panel instead of acting.
    /// </summary>
    public bool isActiveShopBuyButton;
    /// <summary>
    /// Same role as isActiveShopBuyButton, for the gem confirmation panel.
    /// </summary>
    public bool isActiveShopBuyGemButton;
    
    public GameObject shopBuyPanel;
    public GameObject shopBuyGemPanel;
    /// <summary>
    /// Fetched from GameMgr in initCharacterShop and unset before that, so any sound playback
    /// depends on that call having run.
    /// </summary>
    private AudioSource _audio;
    /// <summary>
    /// Set by selectCharacter and _selectSkin when the shown character or skin can be bought. When
    /// bSelect is false, onSelectButtonTouch uses it to decide whether the button starts a
    /// purchase. It stays false for BEST and PVP characters, so their button does nothing.
    /// </summary>
    private bool _isActiveCharacterBuy;
    
    public GameObject charShopCoinOn;
    public GameObject charShopGemOn;
    /// <summary>
    /// Browse position as a CharacterPath sequence number. It is seeded by initCharacterShop and
    /// stepped by the arrow handlers, and getCharacterID maps 76 to CHAR_NON.
    /// </summary>
    private int _characterSequence;

    /// <summary>
    /// True when the shown character, and its chosen skin if it has several, is unlocked, so the
    /// main button commits the choice; false for locked entries and the CHAR_NON slot.
    /// </summary>
    public bool bSelect;
    public GameObject inviteButton;
    public GameObject inviteInsertCodeButton;

    /// <summary>
    /// Seven-slot progress row used by the WEEK and DAY unlock conditions.
    /// </summary>
    public GameObject ShopConditionPanel;
    /// <summary>
    /// Text progress panel used by the GAMEOVER and MAP unlock conditions.
    /// </summary>
    public GameObject ShopConditionCountPanel;
    /// <summary>
    /// Map picture shown only for MAP unlock conditions.
    /// </summary>
    public GameObject shopMapCondition;
    public GameObject shopSpecialAbilityEnglish;
    public GameObject shopSpecialAbilityKorean;

    /// <summary>
    /// Enabled only for the TIME unlock type, where it shows the required time.
    /// </summary>
    public UILabel charShopUnlockTimeLabel;
    
    public GameObject ShopNameEnglish;
    public GameObject ShopName;

    /// <summary>
    /// Preview of a GOLD character's special buttons, lit when owned and dimmed when locked.
    /// </summary>
    public GameObject shopSpecialPanel;
    public UISprite shopSpecialText;
    public UISprite shopSpecialTurn;
    public UISprite shopSpecialUp;

    public GameObject ShopCharacterTop;
    
    public UILabel charShopBestLabel;
    public UILabel charShopTotalLabel;
    public UISprite CharShopThiefStageIcon;
    
    /// <summary>
    /// Skin shown in the picker, as an index into the current character's skinList. It is loaded
    /// from the CharacterPath entry on each browse and changed by the skin icon handlers. It is
    /// written back only when onSelectButtonTouch commits the choice.
    /// </summary>
    private int _selectedSkinIndex;
    
    /// <summary>
    /// Starts with the main button in commit mode and both confirmation panels marked closed.
    /// </summary>
    private void Start()
    {
        bSelect = true;
        isActiveShopBuyButton = false;
        isActiveShopBuyGemButton = false;
    }
    
    /// <summary>
    /// Coroutine that waits fTime seconds, adding Time.deltaTime once per fixed-update wait. It
    /// then makes the named label white again, stops its colour tween and hides coinOn.
    /// </summary>
    private IEnumerator NeedCoinAction(float fTime, string name, GameObject coinOn)
    {
        float nowTime = 0.0f;
        
        while(true)
        {
            if(nowTime >= fTime)
            {
                // The label is looked up by name each time it is needed; if it no longer exists,
                // only the touch reset below runs.
                if(GameObject.Find(name) != null)
                {
                    GameObject.Find(name).GetComponent<UILabel>().color = Color.white;
                    GameObject.Find(name).GetComponent<TweenColor>().enabled = false;
                    coinOn.SetActive(false);
                }

                // Touch on the object named Camera is turned back on whether or not the label was
                // found.
                GameObject.Find("Camera").GetComponent<UICamera>().useTouch = true;
                
                break;
            }
            nowTime += Time.deltaTime;
            
            yield return new WaitForFixedUpdate();
        }
    }
    
    /// <summary>
    /// Tapping the backdrop of a confirmation panel closes it without buying anything.
    /// </summary>
    private void onShopBuyBg()
    {
        hideShopBuyButton();
    }
    
    private void onShopBuyGemBg()
    {
        hideShopBuyGemButton();
    }

    /// <summary>
    /// Refreshes the shop for the current SelectCharacter, reading the skin saved on that
    /// character's CharacterPath entry.
    /// </summary>
    public void updateCharacterShop()
    {
        Debug.Log("UPDATE CHARACTER = " + Singleton<GameData>.Instance.SelectCharacter);
        Debug.Log("UPDATE CHARACTER SELECTED INDEX = " + Singleton<GameData>.Instance.selectedSkinIndex);
        _selectedSkinIndex = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].selectedSkinIndex;
        
        // A nonzero GameData.selectedSkinIndex is a one-time request. It replaces the saved skin
        // only when the character is unlocked, and it is cleared to 0 in both cases so it is not
        // applied again. Example: a request of 2 on a locked character is dropped and the saved
        // skin stays.
        if(Singleton<GameData>.Instance.selectedSkinIndex != 0)
        {
            if(Singleton<GameData>.Instance.getIsUnlockCharacter(Singleton<GameData>.Instance.SelectCharacter))
            {
                _selectedSkinIndex = Singleton<GameData>.Instance.selectedSkinIndex;    
            }
            Singleton<GameData>.Instance.selectedSkinIndex = 0;
        }
        Debug.Log("UPDATE CHARACTER SKIN INDEX = " + _selectedSkinIndex);
        selectCharacter(Singleton<GameData>.Instance.SelectCharacter);
    }

    /// <summary>
    /// Returns true after closing whichever confirmation panel is open, so the caller ignores the
    /// tap that closed it. The coin panel is checked first, and only one panel is closed per call.
    /// </summary>
    private bool _initActiveBuyButton()
    {
        if (isActiveShopBuyButton)
        {
             hideShopBuyButton();   
             return true;
        }
        if (isActiveShopBuyGemButton)
        {
             hideShopBuyGemButton();
             return true;
        }
        return false;
    }

    /// <summary>
    /// Opens the character collection screen by flagging a UI change, unless the tap only closed a
    /// buy panel.
    /// </summary>
    public void onSelectButtonCharCollection()
    {
        if(_initActiveBuyButton())
            return;
        
        Singleton<GameData>.Instance.ChangeUI = true;
        Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_CHAR_COLLECTION;
    }
    
    /// <summary>
    /// Handles the main button. With bSelect true it commits the shown character and skin.
    /// Otherwise, when _isActiveCharacterBuy is set, it checks the balance and either opens a
    /// confirmation panel or sends the player to the gem or coin shop. Nothing is deducted here;
    /// that happens in _buyCharacter after confirmation.
    /// </summary>
    public void onSelectButtonTouch()
    {
        if (bSelect)
        {
            Singleton<GameData>.Instance.ChangeUI = true;
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;
            Singleton<UserData>.Instance.selectedCharID = Singleton<GameData>.Instance.SelectCharacter;
            // The chosen skin is stored on the CharacterPath entry before the animation names are
            // refreshed and before UserData records the skin choice.
            Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].selectedSkinIndex = _selectedSkinIndex;
            
            //캐릭터 애니 다시 셋팅해 줌
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().updateCharacterAniName();
            Singleton<UserData>.Instance.updateSkinSelect(Singleton<GameData>.Instance.SelectCharacter, _selectedSkinIndex);
            
            // The character ID is saved as the decimal text of its enum's integer value, and then
            // the save data is written out.
            Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.SELECTED_CHARACTER, Convert.ToInt32(Singleton<UserData>.Instance.selectedCharID).ToString() );
            Singleton<SaveData>.Instance.updateSaveData();
            
            Debug.Log("SELECTED CHARACTER");
            
            // CharacterSound reads SelectCharacter and _selectedSkinIndex, so the clip matches the
            // choice just committed.
            _audio.PlayOneShot(CharacterSound());    

			// Refreshes the stage's drop objects so they follow the new character.
			Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().updateDropObject();
			
        }
        else if (_isActiveCharacterBuy)
        {
            GameData.CharacterAniInfo charInfo = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter];
            
            // A nonzero skin index means a skin purchase, priced by that skin's unlockCount. Only
            // GEM skins open a panel; a skin with any other unlock type gets no action from this
            // button.
            if (_selectedSkinIndex != 0)
            {
                GameData.UNLOCK_TYPE unlockType = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].skinList[_selectedSkinIndex].unlockType;

                if (unlockType == GameData.UNLOCK_TYPE.GEM)
                {
                    int price = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].skinList[_selectedSkinIndex].unlockCount;
                    
                    // The panel opens only when the balance covers the price. Example: gemCount 40
                    // against unlockCount 50 sends the player to the gem shop instead.
                    if(Singleton<UserData>.Instance.gemCount >= price)
                    {
                        isActiveShopBuyGemButton = true;
                        shopBuyGemPanel.SetActive(true);

                        // The arrow tweens stop while a panel is open; hideShopBuyButton and
                        // hideShopBuyGemButton start them again.
                        GameObject.Find("left_on").GetComponent<TweenAlpha>().enabled = false;
                        GameObject.Find("right_on").GetComponent<TweenAlpha>().enabled = false;
                    }
                    else
                    {
                        Singleton<GameData>.Instance.showGemShop();
                    }
                }
            }
            else
            {
                // USD_1 characters show a paid button, but this handler opens no panel for them.
                if(charInfo.unlockType == GameData.UNLOCK_TYPE.USD_1) return;
                           
                // GEM characters are priced in gems by charInfo.price. Every other unlock type
                // that reaches this point is checked against the coin balance. Example: coinCount
                // 500 and price 300 opens the coin panel; coinCount 200 opens the coin shop.
                if(charInfo.unlockType == GameData.UNLOCK_TYPE.GEM)
                {
                    int price = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].price;
                    
                    if(Singleton<UserData>.Instance.gemCount >= price)
                    {
                        isActiveShopBuyGemButton = true;
                        shopBuyGemPanel.SetActive(true);

                        GameObject.Find("left_on").GetComponent<TweenAlpha>().enabled = false;
                        GameObject.Find("right_on").GetComponent<TweenAlpha>().enabled = false;
                    }
                    else
                    {
                        Singleton<GameData>.Instance.showGemShop();
                    }
                    
                }
                else if(Singleton<UserData>.Instance.coinCount >= charInfo.price)
                {
                    isActiveShopBuyButton = true;
                    shopBuyPanel.SetActive(true);

                    GameObject.Find("left_on").GetComponent<TweenAlpha>().enabled = false;
                    GameObject.Find("right_on").GetComponent<TweenAlpha>().enabled = false;
                }
                else
                {
                    Singleton<GameData>.Instance.showCoinShop();
                }
            }
        }
    }
    
    /// <summary>
    /// Marks the icon for _selectedSkinIndex, then sets the player animation, button mode and price
    /// label from that slot's isUnlock. A locked skin switches the button to gem purchase and shows
    /// the skin's unlockCount as the price. It relies on selectCharacter having filled isUnlock for
    /// the current character.
    /// </summary>
    private void _selectSkin(GameData.CharacterAniName aniName)
    {
        GameData.CharacterAniInfo charInfo = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter];
       
        // Loops over the character's skin count rather than SkinIconList.Count; selectCharacter
        // has already hidden any extra slots.
        for (int i = 0; i < charInfo.skinList.Count; i++)
        {
            if (_selectedSkinIndex == i)
            {
                SkinIconList[i].iconBg.GetComponent<UISprite>().spriteName = "ui_shop_skin_icon_on";
            }
            else
            {
                SkinIconList[i].iconBg.GetComponent<UISprite>().spriteName = "ui_shop_skin_icon_off";
            }
        }  
        
        // An unlocked skin puts the button into select mode and hides the price.
        if (SkinIconList[_selectedSkinIndex].isUnlock)
        {
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Player.GetComponent<PlayerMove>().anim.Play(aniName.aniIdle);
            bSelect = true;
            CoinBuyLabel.SetActive(false);
            GameObject.Find("select").GetComponent<UISprite>().spriteName = "ui_button_select";
        }
        else
        {
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Player.GetComponent<PlayerMove>().anim.Play(aniName.aniLock);
            bSelect = false;
            // _isActiveCharacterBuy is only set here, never cleared. When an unlocked skin is
            // chosen afterwards, bSelect is true, and onSelectButtonTouch checks that first.
            _isActiveCharacterBuy = true;
            GameObject.Find("select").GetComponent<UISprite>().spriteName = "ui_button_gem_buy";
            CoinBuyLabel.SetActive(true);
            CoinBuyLabel.GetComponent<UILabel>().text = charInfo.skinList[_selectedSkinIndex].unlockCount.ToString();
        }
        
        // The name sprite follows the skin's own charName, so a skin can show a different name
        // from the base character.
        ShopName.GetComponent<tk2dSprite>().SetSprite(Singleton<LanguageMgr>.Instance.LanguageName(aniName.charName));
    }
        
    /// <summary>
    /// Skin icon handlers for slots 0, 1 and 2. Each first lets _initActiveBuyButton swallow the
    /// tap if a panel was open. It then selects the skin, so the character must have at least that
    /// many skins.
    /// </summary>
    public void onSelectSkinIcon1()
    {
        if(_initActiveBuyButton()) return;   
        
        _selectedSkinIndex = 0;
        _selectSkin(Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].skinList[0].aniName);
    }
    
    public void onSelectSkinIcon2()
    {
        if(_initActiveBuyButton()) return;   
          
        _selectedSkinIndex = 1;
        _selectSkin(Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].skinList[1].aniName);
    }
    
    public void onSelectSkinIcon3()
    {
        if(_initActiveBuyButton()) return;   
       
        _selectedSkinIndex = 2;
        _selectSkin(Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].skinList[2].aniName);
    }
    
    /// <summary>
    /// Opens the gem shop through GameMgr, unless the tap only closed a buy panel.
    /// </summary>
    public void onSelectGemShop()
    {
        if(_initActiveBuyButton()) return;
        
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onGemBgButtonTouch();
    }
    
    /// <summary>
    /// Opens the coin shop through GameMgr, unless the tap only closed a buy panel.
    /// </summary>
    public void onSelectCoinShop()
    {
        if(_initActiveBuyButton()) return;
        
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onCoinBgButtonTouch();
    }
    
    /// <summary>
    /// Shows the name sprite at scale 350 for Korean, Chinese and Japanese and 500 for every other
    /// language. It then sets the localized sprite for the base character's charName.
    /// </summary>
    private void _updateCharacterName(GameData.CHAR_ID charID)
    {
        ShopName.SetActive(true);
        //이름 수정 KR, TCH, SCH, JP    
        if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN ||
            Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_SCH ||
            Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_TCH ||
            Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_JAPANESE
        )
        {
            ShopName.transform.localScale = new Vector3(350.0f, 350.0f, 1.0f);
        }
        else
        {
            ShopName.transform.localScale = new Vector3(500.0f, 500.0f, 1.0f);
        }
        
        ShopName.GetComponent<tk2dSprite>().SetSprite(Singleton<LanguageMgr>.Instance.LanguageName(Singleton<GameData>.Instance.CharacterPath[charID].aniName.charName));   
    }
    
    /// <summary>
    /// Rebuilds the whole shop panel for charID. Every optional widget is hidden and
    /// _isActiveCharacterBuy is cleared first, so each branch only turns on what it needs. Unlocked
    /// characters get the skin picker and special displays. Locked ones get a price or
    /// unlock-condition display chosen by unlockType.
    /// </summary>
    public void selectCharacter(GameData.CHAR_ID charID)
    {
        CoinBuyLabel.SetActive(false);
        inviteButton.SetActive(false);
        inviteInsertCodeButton.SetActive(false);
        ShopConditionPanel.SetActive(false);
        ShopConditionCountPanel.SetActive(false);
        shopMapCondition.SetActive(false);
        shopSpecialAbilityEnglish.SetActive(false);
        shopSpecialAbilityKorean.SetActive(false);
        
        shopSpecialPanel.SetActive(false);
        charShopUnlockTimeLabel.enabled = false;
        _isActiveCharacterBuy = false;
        shopDownSkinPanel.SetActive(false);
        
        // The pet condition icons are reset here; only the PET branch turns them back on.
        GameObject.Find("buy_pet1").GetComponent<UISprite>().enabled = false;
        GameObject.Find("buy_pet2").GetComponent<UISprite>().enabled = false;

        // CHAR_NON is the "coming soon" slot. Its CharacterPath entry is a blank "shadow", so only
        // fixed sprites are used and nothing can be selected.
        if (charID == GameData.CHAR_ID.CHAR_NON)
        {
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Player.GetComponent<PlayerMove>().anim.Play("comingsoon_non");
            
            ShopName.SetActive(false);
            ShopNameEnglish.SetActive(false);
            GameObject.Find("select").GetComponent<UISprite>().spriteName = "ui_button_select_lock";
            GameObject.Find("shopDown").GetComponent<UISprite>().enabled = false;
            GameObject.Find("shopDownCondition").GetComponent<UISprite>().enabled = false;
            GameObject.Find("buy_best").GetComponent<UILabel>().enabled = false;
            GameObject.Find("buy_total").GetComponent<UILabel>().enabled = false;
            GameObject.Find("lock").GetComponent<UISprite>().enabled = false;
            bSelect = false;
            GameObject.Find("left_on").GetComponent<UISprite>().enabled = true;
        }
        else
        {
            // Best and total counts are filled in before the lock check. The unlocked branch hides
            // them, and the locked branches may overwrite or move buy_total.
            GameObject.Find("buy_best").GetComponent<UILabel>().text = Singleton<GameData>.Instance.CharacterPath[charID].BestCount.ToString();
            GameObject.Find("buy_total").GetComponent<UILabel>().text = Singleton<GameData>.Instance.CharacterPath[charID].TotalCont.ToString();
            GameObject.Find("lock").GetComponent<UISprite>().spriteName = Singleton<LanguageMgr>.Instance.LanguageLock();
            _updateCharacterName(charID);

            Debug.Log("SELECTED SKIN INDEX = " + _selectedSkinIndex);
            
            // Unlocked: the main button selects, and the bottom condition panel is hidden.
            if (Singleton<GameData>.Instance.getIsUnlockCharacter(charID))
            {
                GameObject.Find("select").GetComponent<UISprite>().spriteName = "ui_button_select";
                GameObject.Find("shopDown").GetComponent<UISprite>().enabled = false;
                GameObject.Find("shopDownCondition").GetComponent<UISprite>().enabled = false;
                GameObject.Find("buy_best").GetComponent<UILabel>().enabled = false;
                GameObject.Find("buy_total").GetComponent<UILabel>().enabled = false;
                GameObject.Find("lock").GetComponent<UISprite>().enabled = false;
                   
                GameData.CharacterAniInfo charInfo = Singleton<GameData>.Instance.CharacterPath[charID];
                int iSkinCount = charInfo.skinList.Count; 
                
                // A character with a single skin skips the picker and plays its base idle
                // animation directly.
                if (iSkinCount > 1)
                {   
                    shopDownSkinPanel.SetActive(true);
                    
                    // All slots are hidden first, so slots beyond this character's skin count stay
                    // hidden.
                    for (int i = 0; i < SkinIconList.Count; i++)
                    {
                        SkinIconList[i].iconBg.SetActive(false);
                    }
                    
                    for (int i = 0; i < iSkinCount; i++)
                    {
                        SkinIconList[i].iconBg.SetActive(true);
                        // Centres the icons on x = 0 with 160 units between them. For 3 skins: i =
                        // 0 gives 0 - 160 = -160, then 0, then 160; for 2 skins: -80 and 80.
                        SkinIconList[i].iconBg.transform.localPosition = new Vector3(160.0f * (i) - (iSkinCount-1) * 80.0f, -390.0f, 0.0f);
                        bool bIsUnlock = false;
                        // Skin 0 always counts as unlocked with the character. Any other skin is
                        // unlocked when its index appears in the character's list in
                        // charSkinIsUnlockDictionary. Example: a list holding only 2 unlocks skin
                        // 2 but not skin 1.
                        if (i == 0)
                        {
                            bIsUnlock = true;
                        }
                        else
                        {
                            for (int j = 0; j < Singleton<UserData>.Instance.charSkinIsUnlockDictionary[charID].Count; j++)
                            {
                                if(Singleton<UserData>.Instance.charSkinIsUnlockDictionary[charID][j] == i)
                                    bIsUnlock = true;
                            }
                        }
                            
                        if (bIsUnlock)
                        {
                            SkinIconList[i].icon.spriteName = charInfo.skinList[i].aniName.iconName;
                            SkinIconList[i].isUnlock = true;
                        }
                        else
                        {
                            SkinIconList[i].icon.spriteName = charInfo.skinList[i].aniName.iconNameOff;
                            SkinIconList[i].isUnlock = false;
                        }
                            
                        if (_selectedSkinIndex == i)
                        {
                            SkinIconList[i].iconBg.GetComponent<UISprite>().spriteName = "ui_shop_skin_icon_on";
                        }
                        else
                        {
                            SkinIconList[i].iconBg.GetComponent<UISprite>().spriteName = "ui_shop_skin_icon_off";
                        }
                    }  
                    
                    // _selectSkin then applies the lock state, animation and button mode of
                    // _selectedSkinIndex, which must be below iSkinCount.
                    _selectSkin(Singleton<GameData>.Instance.CharacterPath[charID].skinList[_selectedSkinIndex].aniName);
                }
                else
                {
                    Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Player.GetComponent<PlayerMove>().anim.Play(Singleton<GameData>.Instance.CharacterPath[charID].aniName.aniIdle);
                    bSelect = true;
                }
                
                // An owned GOLD character shows its special buttons with the _01 sprites, the
                // locked branch uses the _off ones. The sprite names come from the CharacterPath
                // name of SelectCharacter, which every caller in this class passes as charID.
                if(charInfo.unlockType == GameData.UNLOCK_TYPE.GOLD)
                {
                    shopSpecialPanel.SetActive(true);

                    string characterName = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].name;
                        
                    shopSpecialTurn.spriteName = "ui_button_" + characterName + "_turn_01";
                    shopSpecialUp.spriteName = "ui_button_" + characterName + "_up_01";

                    Debug.Log("SPECIAL CHARACTER NAME = " + characterName);
                    // The bodybuilder's buttons sit 30 units lower than the others and are scaled
                    // to 2.5 high instead of 3.
                    if(charID == GameData.CHAR_ID.CHAR_BODYBUILDER)
                    {
                        shopSpecialTurn.transform.localPosition = new Vector3(-170, -410, 0);
                        shopSpecialUp.transform.localPosition = new Vector3(170, -410, 0);

                        shopSpecialTurn.transform.localScale = new Vector3(3.0f, 2.5f, 1.0f);
                        shopSpecialUp.transform.localScale = new Vector3(3.0f, 2.5f, 1.0f);

                    }
                    else
                    {
                        shopSpecialTurn.transform.localPosition = new Vector3(-170, -380, 0);
                        shopSpecialUp.transform.localPosition = new Vector3(170, -380, 0);

                        shopSpecialTurn.transform.localScale = new Vector3(3.0f, 3.0f, 1.0f);
                        shopSpecialUp.transform.localScale = new Vector3(3.0f, 3.0f, 1.0f);
                    }
                       
                    // Only Korean gets the Korean caption sprite; every other language uses the
                    // English one.
                    if( Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN )
                        shopSpecialText.spriteName = "ui_special_button_ko";
                    else
                        shopSpecialText.spriteName = "ui_special_button_en";
                        
                }
                else if(charInfo.unlockType == GameData.UNLOCK_TYPE.GEM && charInfo.specialType == GameData.CHAR_SPECIAL_TYPE.DOUBLE_PET)
                {
                    // An owned GEM character with DOUBLE_PET shows its ability caption in Korean
                    // or English.
                    if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN )
                        shopSpecialAbilityKorean.SetActive(true);
                    else
                        shopSpecialAbilityEnglish.SetActive(true);
                }
            }
            else
            {
                // Locked: plays the lock animation and shows the bottom condition panel. The first
                // unlockType chain below sets the button sprite and price, and the second chain
                // fills in the condition.
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Player.GetComponent<PlayerMove>().anim.Play(Singleton<GameData>.Instance.CharacterPath[charID].aniName.aniLock);
                GameData.CharacterAniInfo charInfo = Singleton<GameData>.Instance.CharacterPath[charID];      

                GameObject.Find("shopDown").GetComponent<UISprite>().enabled = true;
                GameObject.Find("shopDownCondition").GetComponent<UISprite>().enabled = true;
                GameObject.Find("buy_best").GetComponent<UILabel>().enabled = true;
                GameObject.Find("buy_total").GetComponent<UILabel>().enabled = true;

                GameObject.Find("buy_pet1").GetComponent<UISprite>().enabled = false;
                GameObject.Find("buy_pet2").GetComponent<UISprite>().enabled = false;

                GameObject.Find("lock").GetComponent<UISprite>().enabled = true;
                
                // BEST and PVP characters cannot be bought; they unlock only by meeting their
                // condition, so the button shows the lock sprite.
                if ((charInfo.unlockType == GameData.UNLOCK_TYPE.BEST || charInfo.unlockType == GameData.UNLOCK_TYPE.PVP))
                {
                    GameObject.Find("select").GetComponent<UISprite>().spriteName = "ui_button_select_lock";
                }
                else if (charInfo.unlockType == GameData.UNLOCK_TYPE.USD_1)
                {
                    GameObject.Find("select").GetComponent<UISprite>().spriteName = "ui_button_won1";
                    _isActiveCharacterBuy = true;
                }
                else if (charInfo.unlockType == GameData.UNLOCK_TYPE.GEM)
                {
                    // GEM characters hide the whole condition panel and show the gem price
                    // instead.
                    GameObject.Find("select").GetComponent<UISprite>().spriteName = "ui_button_gem_buy";
                    _hideCharacterShopBottom();
                    
                    CoinBuyLabel.SetActive(true);
                    CoinBuyLabel.GetComponent<UILabel>().text = charInfo.price.ToString();
                    
                    if (charInfo.specialType == GameData.CHAR_SPECIAL_TYPE.DOUBLE_PET)
                    {
                        if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
                            shopSpecialAbilityKorean.SetActive(true);
                        else
                            shopSpecialAbilityEnglish.SetActive(true);
                    }
                    _isActiveCharacterBuy = true;
                }
                else
                {
                    if(charInfo.unlockType == GameData.UNLOCK_TYPE.GOLD)
                    {
                        _hideCharacterShopBottom();
                        shopSpecialPanel.SetActive(true);
                        
                        string characterName = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].name;
                        
                        shopSpecialTurn.spriteName = "ui_button_" + characterName + "_turn_off";
                        shopSpecialUp.spriteName = "ui_button_" + characterName + "_up_off";

                        if(charID == GameData.CHAR_ID.CHAR_BODYBUILDER)
                        {
                            shopSpecialTurn.transform.localPosition = new Vector3(-170, -410, 0);
                            shopSpecialUp.transform.localPosition = new Vector3(170, -410, 0);

                            shopSpecialTurn.transform.localScale = new Vector3(3.0f, 2.5f, 1.0f);
                            shopSpecialUp.transform.localScale = new Vector3(3.0f, 2.5f, 1.0f);

                        }
                        else
                        {
                            shopSpecialTurn.transform.localPosition = new Vector3(-170, -380, 0);
                            shopSpecialUp.transform.localPosition = new Vector3(170, -380, 0);

                            shopSpecialTurn.transform.localScale = new Vector3(3.0f, 3.0f, 1.0f);
                            shopSpecialUp.transform.localScale = new Vector3(3.0f, 3.0f, 1.0f);
                        }
                       
                        if( Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN )
                         shopSpecialText.spriteName = "ui_special_button_ko";
                        else
                         shopSpecialText.spriteName = "ui_special_button_en";
                    }
                    GameObject.Find("select").GetComponent<UISprite>().spriteName = "ui_button_coin_buy";
                    
                    CoinBuyLabel.SetActive(true);
                    CoinBuyLabel.GetComponent<UILabel>().text = charInfo.price.ToString();
                    _isActiveCharacterBuy = true;
                }

                // A locked character can never be selected directly; only a purchase followed by
                // selectCharacter turns bSelect back on.
                bSelect = false;

                // Second chain: shows the unlock condition in the bottom panel. buy_total is moved
                // for each type so it lines up with that type's condition sprite.
                if (charInfo.unlockType == GameData.UNLOCK_TYPE.BEST)
                {
                    GameObject.Find("shopDownCondition").GetComponent<UISprite>().spriteName = "ui_shop_down_best";
                    // For BEST, the best count is placed in the "buy_total" label next to the
                    // best-score condition sprite.
                    GameObject.Find("buy_total").GetComponent<UILabel>().text = Singleton<GameData>.Instance.CharacterPath[charID].BestCount.ToString();
                    GameObject.Find("buy_total").GetComponent<UILabel>().transform.localPosition = new Vector3(281, -355, 0);
                }
                else if (charInfo.unlockType == GameData.UNLOCK_TYPE.PVP)
                {
                    GameObject.Find("shopDownCondition").GetComponent<UISprite>().spriteName = "ui_shop_down_pvp";
                    // PVP shows its required count from ConditionCount, not from the player's
                    // stats.
                    GameObject.Find("buy_total").GetComponent<UILabel>().text = Singleton<GameData>.Instance.CharacterPath[charID].ConditionCount.ToString();
                    GameObject.Find("buy_total").GetComponent<UILabel>().transform.localPosition = new Vector3(325, -355, 0);
                }
                else if (charInfo.unlockType == GameData.UNLOCK_TYPE.TOTAL)
                {
                    GameObject.Find("shopDownCondition").GetComponent<UISprite>().spriteName = "ui_shop_down";
                    GameObject.Find("buy_total").GetComponent<UILabel>().text = Singleton<GameData>.Instance.CharacterPath[charID].TotalCont.ToString();
                    GameObject.Find("buy_total").GetComponent<UILabel>().transform.localPosition = new Vector3(281, -355, 0);
                }
                else if (charInfo.unlockType == GameData.UNLOCK_TYPE.USD_1)
                {
                    // USD_1 has no condition to show, so everything but the shopDown sprite is
                    // hidden.
                    GameObject.Find("shopDownCondition").GetComponent<UISprite>().enabled = false;
                    GameObject.Find("buy_best").GetComponent<UILabel>().enabled = false;
                    GameObject.Find("buy_total").GetComponent<UILabel>().enabled = false;
                    GameObject.Find("lock").GetComponent<UISprite>().enabled = false;
                }
                else if (charInfo.unlockType == GameData.UNLOCK_TYPE.PET)
                {
                    // Shows one icon per required pet, in dictionary order, in buy_pet1, buy_pet2
                    // and so on. Only those two are reset at the start of selectCharacter, so the
                    // condition is expected to name at most two pets.
                    GameObject.Find("shopDownCondition").GetComponent<UISprite>().spriteName = "ui_shop_down_pet";   
                    GameObject.Find("buy_total").GetComponent<UILabel>().enabled = false;
                    int iCount = 1;
                    
                    Dictionary<GameData.PET_ID, int> petInfo = Singleton<GameData>.Instance.CharacterPath[charID].getPetCondition();
                    foreach (KeyValuePair<GameData.PET_ID, int> entry in petInfo)
                    {
                        string iconName =  Singleton<GameData>.Instance.getPetEvolutionIconName(entry.Key, entry.Value, true);
                        string buyPetName = "buy_pet" + iCount;
                        GameObject.Find(buyPetName).GetComponent<UISprite>().enabled = true;
                        GameObject.Find(buyPetName).GetComponent<UISprite>().spriteName = iconName;
                        iCount++;
                    }
                }
                else if (charInfo.unlockType == GameData.UNLOCK_TYPE.WEEK)
                {
                    GameObject.Find("shopDownCondition").GetComponent<UISprite>().spriteName = "ui_shop_down_saturday";
                    GameObject.Find("buy_total").GetComponent<UILabel>().enabled = false;
                    ShopConditionPanel.SetActive(true);
                    ShopConditionPanel.transform.localPosition = new Vector3(0.0f, 3, 0);
                    for (int i = 0; i < 7; i++)
                    {
                        string name = "buy_condition";
                        GameObject.Find(name + (i + 1) + "_on").GetComponent<UISprite>().enabled = false;
                        GameObject.Find(name + (i + 1) + "_off").GetComponent<UISprite>().enabled = false;
                    }

                    
                    int iCharMagicCnt = Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_MAGICAN];
                    for (int i = 0; i < charInfo.ConditionCount; i++)
                    {
                        string name = "buy_condition";
                        if (i < iCharMagicCnt)
                        {
                            GameObject.Find(name + (i + 1) + "_on").GetComponent<UISprite>().enabled = true;
                        }
                        else
                        {
                            GameObject.Find(name + (i + 1) + "_off").GetComponent<UISprite>().enabled = true;
                        }
                    }
                }
                else if (charInfo.unlockType == GameData.UNLOCK_TYPE.DAY)
                {
                    GameObject.Find("shopDownCondition").GetComponent<UISprite>().spriteName = "ui_shop_down_day";
                    GameObject.Find("buy_total").GetComponent<UILabel>().enabled = false;
                    ShopConditionPanel.SetActive(true);
                    ShopConditionPanel.transform.localPosition = new Vector3(-100.0f, 3, 0);
                    for (int i = 0; i < 7; i++)
                    {
                        string name = "buy_condition";
                        GameObject.Find(name + (i + 1) + "_on").GetComponent<UISprite>().enabled = false;
                        GameObject.Find(name + (i + 1) + "_off").GetComponent<UISprite>().enabled = false;
                    }

                    int iCharKungfuCnt = Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_KUNGFU];
                    for (int i = 0; i < charInfo.ConditionCount; i++)
                    {
                        string name = "buy_condition";
                        if (i < iCharKungfuCnt)
                        {
                            GameObject.Find(name + (i + 1) + "_on").GetComponent<UISprite>().enabled = true;
                        }
                        else
                        {
                            GameObject.Find(name + (i + 1) + "_off").GetComponent<UISprite>().enabled = true;
                        }
                    }
                }
                else if (charInfo.unlockType == GameData.UNLOCK_TYPE.GAMEOVER)
                {
                    GameObject.Find("shopDownCondition").GetComponent<UISprite>().spriteName = "ui_shop_down_gameover";
                    GameObject.Find("buy_total").GetComponent<UILabel>().enabled = false;
                    ShopConditionCountPanel.SetActive(true);
                    int iCharSpecialCnt = Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_SPECIAL];
                    GameObject.Find("buy_condition_label").GetComponent<UILabel>().text = iCharSpecialCnt + "/" + charInfo.ConditionCount;
                }
                else if (charInfo.unlockType == GameData.UNLOCK_TYPE.MAP)
                {
                    GameObject.Find("shopDownCondition").GetComponent<UISprite>().enabled = false;
                    GameObject.Find("buy_total").GetComponent<UILabel>().enabled = false;
                    ShopConditionCountPanel.SetActive(true);
                    shopMapCondition.SetActive(true);
                    int charMapConditionCount = 0;
                    
                    switch (charID)
                    {
                        case GameData.CHAR_ID.CHAR_PRINCESS:
                        case GameData.CHAR_ID.CHAR_KNIGHT:
                        case GameData.CHAR_ID.CHAR_WIZARD:
                            shopMapCondition.GetComponent<UISprite>().spriteName = "Staircase_tower";
                            charMapConditionCount = Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_TOWER];
                            break;
                        case GameData.CHAR_ID.CHAR_HUNTER:
                        case GameData.CHAR_ID.CHAR_WOLFGIRL:
                        case GameData.CHAR_ID.CHAR_SORCERER:
                            shopMapCondition.GetComponent<UISprite>().spriteName = "Staircase_jungle";
                            charMapConditionCount = Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_JUNGLE];
                            break;
                        case GameData.CHAR_ID.CHAR_CYBORG:
                        case GameData.CHAR_ID.CHAR_ALIEN:
                        case GameData.CHAR_ID.CHAR_SPACECOP:
                            shopMapCondition.GetComponent<UISprite>().spriteName = "Staircase_future";
                            charMapConditionCount = Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_SPACECITY];
                            break;
                        case GameData.CHAR_ID.CHAR_WITCH:
                        case GameData.CHAR_ID.CHAR_TROUBADO:
                        case GameData.CHAR_ID.CHAR_SWORDMAN:
                            shopMapCondition.GetComponent<UISprite>().spriteName = "Staircase_beanstalk";
                            charMapConditionCount = Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_TREE];
                            break;
                        case GameData.CHAR_ID.CHAR_TOMBOY:
                        case GameData.CHAR_ID.CHAR_CUPID:
                        case GameData.CHAR_ID.CHAR_SANTA:
                            shopMapCondition.GetComponent<UISprite>().spriteName = "Staircase_candy";
                            charMapConditionCount = Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_CANDY];
                            break;
                        case GameData.CHAR_ID.CHAR_MUMMY:
                        case GameData.CHAR_ID.CHAR_ZOMBIE:
                            shopMapCondition.GetComponent<UISprite>().spriteName = "Staircase_cemetery";
                            charMapConditionCount = Singleton<UserData>.Instance.conditionDictionary[GameData.CHAR_CONDITION.CONDITION_CEMETERY];
                            break;
                    }
                    GameObject.Find("buy_condition_label").GetComponent<UILabel>().text = charMapConditionCount + "/" + charInfo.ConditionCount;
                }
                else if (charInfo.unlockType == GameData.UNLOCK_TYPE.TIME)
                {
                    charShopUnlockTimeLabel.enabled = true;
                    GameObject.Find("shopDownCondition").GetComponent<UISprite>().spriteName = "ui_shop_down_time";
                    GameObject.Find("buy_total").GetComponent<UILabel>().enabled = false;
                    int Score = charInfo.ConditionCount;
                    int mil = Score%100;
                    int sec = (Score/100%60);
                    int min = (Score/100/60);
                    
                    string strSec = sec.ToString();
                    // Seconds and hundredths are padded to two digits; minutes are not.
                    if (sec < 10)
                    {
                        strSec = "0" + sec;
                    }

                    string strMil = mil.ToString();
                    if (mil < 10)
                    {
                        strMil = "0" + strMil;
                    }

                    string score = (min) + ":" + strSec + "." + strMil;
                    charShopUnlockTimeLabel.text = score;
                }
                else if (charInfo.unlockType == GameData.UNLOCK_TYPE.WAVE)
                {
                    GameObject.Find("shopDownCondition").GetComponent<UISprite>().spriteName = "ui_shop_down_wave";
                    GameObject.Find("buy_total").GetComponent<UILabel>().text = charInfo.ConditionCount.ToString();
                    GameObject.Find("buy_total").GetComponent<UILabel>().transform.localPosition = new Vector3(380, -355, 0);
                }
                else if (charInfo.unlockType == GameData.UNLOCK_TYPE.THIEF)
                {
                    GameObject.Find("shopDownCondition").GetComponent<UISprite>().spriteName = "ui_shop_down_thief";
                    // The thief label shows one less than ConditionCount. Example: 5 is shown as
                    // 4.
                    GameObject.Find("buy_total").GetComponent<UILabel>().text = (charInfo.ConditionCount-1).ToString();
                    GameObject.Find("buy_total").GetComponent<UILabel>().transform.localPosition = new Vector3(550, -355, 0);
                }
                else if (charInfo.unlockType == GameData.UNLOCK_TYPE.MEGAVOLT)
                {
                    GameObject.Find("shopDownCondition").GetComponent<UISprite>().spriteName = "ui_shop_down_megavolt";
                    GameObject.Find("buy_total").GetComponent<UILabel>().text = charInfo.ConditionCount.ToString();
                    GameObject.Find("buy_total").GetComponent<UILabel>().transform.localPosition = new Vector3(400, -355, 0);
                }
            }
        }
    }

    /// <summary>
    /// Hides the whole bottom condition panel. Locked GEM and GOLD characters use it, since their
    /// price or special preview takes the panel's place.
    /// </summary>
    private void _hideCharacterShopBottom()
    {
        GameObject.Find("shopDown").GetComponent<UISprite>().enabled = false;
        GameObject.Find("shopDownCondition").GetComponent<UISprite>().enabled = false;
        GameObject.Find("buy_best").GetComponent<UILabel>().enabled = false;
        GameObject.Find("buy_total").GetComponent<UILabel>().enabled = false;
        GameObject.Find("lock").GetComponent<UISprite>().enabled = false;
    }

    /// <summary>
    /// Moves the browse position left, wrapping to 76, and shows that character with its saved
    /// skin. It is ignored outside the shop scene, or when the tap only closed a buy panel.
    /// </summary>
    public void onShopLeftButtonTouch()
    {
        if(Singleton<GameData>.Instance.UIScene != GameData.UI_SCENE.UI_SHOP)
            return;
        
        if(_initActiveBuyButton()) return;

        // Steps back past inactive characters. CHAR_NON and CHAR_MAX always count as active, which
        // is what ends the loop. The wrap check only runs after the loop, so sequence 76, the
        // "coming soon" slot, becomes the target once the sequence drops below 1.
        _characterSequence--;
        while (_isActiveCharacter(_characterSequence) == false)
        {
            _characterSequence--;
        }
        
        if (_characterSequence < 1)
        {
            _characterSequence = 76;
        }
        
        Singleton<GameData>.Instance.SelectCharacter = getCharacterID(_characterSequence);
        // The skin goes back to the one saved for the new character, so a skin picked but not
        // committed on the previous character is dropped.
        _selectedSkinIndex = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].selectedSkinIndex;
        
        selectCharacter(Singleton<GameData>.Instance.SelectCharacter);
    }

    /// <summary>
    /// CHAR_NON and CHAR_MAX have no isActive flag to read, so they are treated as always
    /// browsable. This also guarantees the left and right scanning loops can stop.
    /// </summary>
    private bool _isActiveCharacter(int sequence)
    {
        GameData.CHAR_ID charID = getCharacterID(sequence);
        
        if (charID == GameData.CHAR_ID.CHAR_NON || charID == GameData.CHAR_ID.CHAR_MAX)
            return true;

        // Every other character is browsable only when its CharacterPath entry is marked active.
        return Singleton<GameData>.Instance.CharacterPath[charID].isActive;
    }

    /// <summary>
    /// Mirror of onShopLeftButtonTouch: skips inactive characters going forward and wraps to
    /// sequence 1 once the position passes 76.
    /// </summary>
    public void onShopRightButtonTouch()
    {
        if(Singleton<GameData>.Instance.UIScene != GameData.UI_SCENE.UI_SHOP)
            return;
        
        if(_initActiveBuyButton()) return;

        _characterSequence++;
        while (_isActiveCharacter(_characterSequence) == false)
        {
            _characterSequence++;
        }

        if (_characterSequence > 76)
        {
            _characterSequence = 1;
        }
        
        Singleton<GameData>.Instance.SelectCharacter = getCharacterID(_characterSequence);
        _selectedSkinIndex = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].selectedSkinIndex;
        
        selectCharacter(Singleton<GameData>.Instance.SelectCharacter);
    }
    
    /// <summary>
    /// Maps a browse sequence to a character ID. 76 always returns CHAR_NON. Any other value
    /// returns the first CharacterPath entry with that sequence, in dictionary enumeration order.
    /// If no entry has it, the result is CHAR_SALESMAN.
    /// </summary>
    public GameData.CHAR_ID getCharacterID(int sequence)
    {
        if(sequence == 76)
            return GameData.CHAR_ID.CHAR_NON;

        foreach (KeyValuePair<GameData.CHAR_ID, GameData.CharacterAniInfo> entry in Singleton<GameData>.Instance.CharacterPath)
        {
            if (entry.Value.sequence == sequence)
            {
                return entry.Key;
            }
        }
        return GameData.CHAR_ID.CHAR_SALESMAN;
    }    

    /// <summary>
    /// Closes the coin confirmation panel, clears its flag and starts the arrow tweens again that
    /// paused when it opened.
    /// </summary>
    public void hideShopBuyButton()
    {
        isActiveShopBuyButton = false;
        shopBuyPanel.SetActive(false);
        GameObject.Find("left_on").GetComponent<TweenAlpha>().enabled = true;
        GameObject.Find("right_on").GetComponent<TweenAlpha>().enabled = true;
    }

    /// <summary>
    /// Closes the gem confirmation panel in the same way as hideShopBuyButton.
    /// </summary>
    public void hideShopBuyGemButton()
    {
        isActiveShopBuyGemButton = false;
        shopBuyGemPanel.SetActive(false);
        GameObject.Find("left_on").GetComponent<TweenAlpha>().enabled = true;
        GameObject.Find("right_on").GetComponent<TweenAlpha>().enabled = true;
    }

    /// <summary>
    /// Confirms a coin purchase of the current character at its listed price, then closes the
    /// panel. onSelectButtonTouch checked the coin balance before the panel opened.
    /// </summary>
    private void onShopBuyButton()
    {
        Debug.Log(" ON SHOP BUY BUTTON ");
        GameData.CharacterAniInfo charInfo = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter];
        _buyCharacter(Singleton<GameData>.Instance.SelectCharacter, GameData.MONEY_TYPE.GOLD, charInfo.price);
        hideShopBuyButton();
    }
    
    /// <summary>
    /// Confirms a gem purchase. Skin index 0 buys the character at its price; any other index buys
    /// that skin at its unlockCount. Example: skin index 2 with unlockCount 50 charges 50 gems.
    /// </summary>
    private void onShopBuyGemButton()
    {
        int price = 0;
        if (_selectedSkinIndex == 0)
        {
            price = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].price;
        }
        else
        {
            price = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].skinList[_selectedSkinIndex].unlockCount;
        }
        
        _buyCharacter(Singleton<GameData>.Instance.SelectCharacter, GameData.MONEY_TYPE.GEM, price);
        hideShopBuyGemButton();
    }

    /// <summary>
    /// Deducts price from the chosen currency without checking the balance, records the unlock in
    /// UserData, updates the currency label, plays the sounds and rebuilds the panel. For gems,
    /// _selectedSkinIndex decides whether the character or a skin is unlocked and which analytics
    /// event is sent.
    /// </summary>
    private void _buyCharacter(GameData.CHAR_ID charID, GameData.MONEY_TYPE moneyType, int price)
    {
        if (moneyType == GameData.MONEY_TYPE.GOLD)
        {
            // The new balance is stored before updateCoinCount runs, and the unlock is recorded
            // before selectCharacter rebuilds the screen.
            Singleton<UserData>.Instance.coinCount -= price;
            Singleton<UserData>.Instance.updateCoinCount();
            Singleton<UserData>.Instance.updateCharUnlock(charID);
            GameObject.Find("shop_coin").GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
        }
        else if (moneyType == GameData.MONEY_TYPE.GEM)
        {
            Singleton<UserData>.Instance.gemCount -= price;
            Singleton<UserData>.Instance.updateGemCount();
            
            if (_selectedSkinIndex == 0)
            {
                Singleton<UserData>.Instance.updateCharUnlock(charID);
                // Among gem purchases of a whole character, only the animal character sends an
                // analytics event.
                if (charID == GameData.CHAR_ID.CHAR_ANIMAL)
                {
                    AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.shop_animal);
                }
            }
            else
            {
                Singleton<UserData>.Instance.updateSkinUnlock(charID, _selectedSkinIndex);
                
                // Characters with two buyable skins send one event for index 1 and another for any
                // other index; the rest send one event each. Characters not listed send none.
                switch (charID)
                {
                    case GameData.CHAR_ID.CHAR_SALESMAN:
                        if(_selectedSkinIndex == 1)
                        {
                            AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.skin_business2);
                        }
                        else
                        {
                            AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.skin_business3);    
                        }
                        break;
                    case GameData.CHAR_ID.CHAR_BOXER:
                        if(_selectedSkinIndex == 1)
                        {
                            AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.skin_boxer2);
                        }
                        else
                        {
                            AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.skin_boxer3);    
                        }
                        break;
                    case GameData.CHAR_ID.CHAR_SURFER:
                        AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.skin_suffer2);
                        break;
                    case GameData.CHAR_ID.CHAR_SECRETAGENT:
                        AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.skin_secret2);
                        break;
                    case GameData.CHAR_ID.CHAR_FRANKENSTEIN:
                        AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.skin_franken2);
                        break;
                    case GameData.CHAR_ID.CHAR_PIZZA:
                        AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.skin_pizza2);
                        break;
                    case GameData.CHAR_ID.CHAR_RAPPER:
                        AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.skin_rapper2);
                        break;
                    case GameData.CHAR_ID.CHAR_ZEUS:
                        AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.skin_zeus2);
                        break;
                    case GameData.CHAR_ID.CHAR_BEAR:
                        AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.skin_bear2);
                        break;
                    case GameData.CHAR_ID.CHAR_BALLERINA:
                        AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.skin_ballerina2);
                        break;
                    case GameData.CHAR_ID.CHAR_SPECIAL:
                        AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.skin_special2);
                        break;
                    case GameData.CHAR_ID.CHAR_ALIEN:
                        AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.skin_alien2);
                        break;  
                    case GameData.CHAR_ID.CHAR_KNIGHT:
                        if(_selectedSkinIndex == 1)
                        {
                            AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.skin_knight2);
                        }
                        else
                        {
                            AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.skin_knight3);    
                        }
                        break;
                }
            }
            
            GameObject.Find("shop_gem").GetComponent<UILabel>().text = Singleton<UserData>.Instance.gemCount.ToString();
        }

        // CharacterSound returns null when sound is off. The purchase sound is played only when
        // Sound is on.
        _audio.PlayOneShot(CharacterSound());

        if (Singleton<GameData>.Instance.Sound)
        {
            _audio.PlayOneShot(SoundBuy);
        }
        Debug.Log("BUY CHARACTER = " + charID);
        // The panel is rebuilt after the unlock is recorded, so the button switches to select mode
        // for the newly owned character or skin.
        selectCharacter(charID);
    }
    
    /// <summary>
    /// Must run before the shop is used. It fetches the AudioSource shared with GameMgr, sets the
    /// browse position from the selected character's sequence and fills the score header.
    /// </summary>
    public void initCharacterShop()
    {
        _audio = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().audio;
        _characterSequence = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].sequence;
        _updateShopScore(ShopCharacterTop, charShopBestLabel, charShopTotalLabel);
    }

    /// <summary>
    /// Sets the header background and best score for the current game mode; the total is always
    /// TotalScore. The thief stage icon is hidden first and shown again only in thief mode. Any
    /// mode not listed uses the normal sprite and BestScore.
    /// </summary>
    private void _updateShopScore(GameObject topBg, UILabel bestLabel, UILabel totalLabel)
    {
        CharShopThiefStageIcon.enabled = false;
        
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
            CharShopThiefStageIcon.enabled = true;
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
            topBg.GetComponent<UISprite>().spriteName = "ui_stop_top_normal";
            _updateNormalModeScore(bestLabel, totalLabel);
        }
    }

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
    
    /// <summary>
    /// TimeScore is in hundredths of a second, and 0 means no record, shown as "-:--.--". Example:
    /// 6507 gives mil 7, sec 65 % 60 = 5 and min 65 / 60 = 1, so "1:05.07".
    /// </summary>
    private void _updateTimeModeScore(UILabel bestLabel, UILabel totalLabel)
    {
        int Score = Singleton<UserData>.Instance.TimeScore;

        if (Score == 0)
        {
            bestLabel.text = "-:--.--";
        }
        else
        {
            int mil = Score%100;
            int sec = (Score/100%60);
            int min = (Score/100/60);
            
            string strSec = sec.ToString();
            if (sec < 10)
            {
                strSec = "0" + sec;
            }

            string strMil = mil.ToString();
            if (mil < 10)
            {
                strMil = "0" + strMil;
            }

            string score = (min) + ":" + strSec + "." + strMil;
            bestLabel.text = score;
        }
        
        totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
    }
    
    /// <summary>
    /// Picks the voice clip for the current character and skin. It returns null when sound is off
    /// or no SoundList entry matches. The knight with skin 2 and the surfer with skin 1 get their
    /// override clips instead of the list entry.
    /// </summary>
    private AudioClip CharacterSound()
    {
        if (Singleton<GameData>.Instance.Sound == false) return null;

        // Linear search by SelectCharacter; the first matching entry decides the result.
        foreach (SoundInfo entry in SoundList)
        {
            if (entry.charID == Singleton<GameData>.Instance.SelectCharacter)
            {
                if (entry.charID == GameData.CHAR_ID.CHAR_KNIGHT && _selectedSkinIndex == 2)
                {
                    return femaleKnightSound;
                }
                else if (entry.charID == GameData.CHAR_ID.CHAR_SURFER && _selectedSkinIndex == 1)
                {
                    return sharkSufferSound;
                }

                return entry.sound;
            }
        }
        
        return null;
    }
}
