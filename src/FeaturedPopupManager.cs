/*
 * Runs a popup that offers one featured item, the golden pig pet or the animal character, at a
 * discounted gem price. updateFeaturedPopup must run first: it fills the labels and sprites for
 * the chosen type, caches the audio source and resets the popup to its buy state. A first tap on
 * the buy button opens a confirmation panel, and that panel's gem button spends the sale price and
 * unlocks the item. A second tap then selects the item, saves the choice and closes the popup.
 * When gems run short the gem shop opens, and its close callback restores the name sprite that was
 * hidden for it.
 */
using UnityEngine;

public class FeaturedPopupManager : MonoBehaviour
{
    public GameObject gemPanel;
    public UILabel gemCountLabel;

    public UILabel priceLabel;
    public UILabel salePriceLabel;
    public GameObject featuredNameKo;
    public GameObject featuredNameEn;
    public GameObject featuredTitle;
    public GameObject featuredAbilite;
    public UISprite featuredImage;
    public UISprite selectBuyButton;
    public GameObject FeaturedPopup;

    public bool isShowFeaturedPopup = false;

    /// <summary>
    /// False until a gem purchase succeeds in onSelectGemBuyButton. onSelectBuyButton reads it to
    /// choose between asking for payment and selecting the item.
    /// </summary>
    bool _isActiveSelect = false;
    bool _isActiveGemPanel = false;
    int _salePrice = 0;
    /// <summary>
    /// Records whether the featuredNameKo or featuredNameEn object is shown, so onCloseGemShop
    /// turns back on the same one that _showGemShop hid.
    /// </summary>
    private bool _isLargeName;
    /// <summary>
    /// Taken from GameMgr in updateFeaturedPopup. onSelectGemBuyButton plays through it, so it
    /// stays unset until that method has run once.
    /// </summary>
    private AudioSource _audio;

    private GameData.FEATURED_TYPE _type;

    void Start()
    {

    }

    /// <summary>
    /// Reads the full price from the pet or character table in GameData. Any other featured type
    /// falls through and returns 0, which makes the sale price 0 as well.
    /// </summary>
    private int _getFeaturedPrice(GameData.FEATURED_TYPE type)
    {
        int ret = 0;
        if (type == GameData.FEATURED_TYPE.GOLD_PIG)
        {
            GameData.PetAniInfo info = Singleton<GameData>.Instance.PetPath[GameData.PET_ID.PET_GOLDENPIG];
            ret = info.price;
        }
        else if (type == GameData.FEATURED_TYPE.CHAR_ANIMAL)
        {
            GameData.CharacterAniInfo info = Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_ANIMAL];
            ret = info.price;
        }

        return ret;
    }

    public void updateFeaturedPopup(GameData.FEATURED_TYPE type)
    {
        _audio = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().audio;

        isShowFeaturedPopup = true;
        // Each call returns the popup to its buy state, even if the item was bought earlier, so
        // the button sprite and sale label are reset below too.
        _isActiveSelect = false;
        _isActiveGemPanel = false; 
        _type = type;

        if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
        {
            featuredTitle.GetComponent<UISprite>().spriteName = "ui_featured_text_ko";
        }
        else
        {
            featuredTitle.GetComponent<UISprite>().spriteName = "ui_featured_text_en";
        }
        
        gemCountLabel.text = Singleton<UserData>.Instance.gemCount.ToString();
        selectBuyButton.spriteName = "ui_button_gem_buy";
        salePriceLabel.enabled = true;
        
        int price = _getFeaturedPrice(type);
        // Gives 20% off, and the cast truncates toward zero: a price of 100 gives 80, and 99 gives
        // 79.2, shown and charged as 79.
        _salePrice = (int)((float)price * 0.8);
    
        priceLabel.text = price.ToString();
        salePriceLabel.text = _salePrice.ToString();
        
        // Both name objects are hidden first, so only the one picked for the current language ends
        // up active.
        featuredNameEn.SetActive(false);
        featuredNameKo.SetActive(false);
        
        if (type == GameData.FEATURED_TYPE.GOLD_PIG)
        {
            if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
            {
                featuredAbilite.GetComponent<UISprite>().spriteName = "ui_goldpig_abilities_ko";
            }
            else
            {
                featuredAbilite.GetComponent<UISprite>().spriteName = "ui_goldpig_abilities_en";
            }
            // Korean, Japanese and both Chinese scripts use the featuredNameKo object, and every
            // other language uses featuredNameEn. The ability sprite above has only Korean and
            // English variants.
            if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN 
                || Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_JAPANESE
                || Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_SCH
                || Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_TCH)
            {
                _isLargeName = true;
                featuredNameKo.SetActive(true);
                featuredNameKo.GetComponent<tk2dSprite>().SetSprite(Singleton<LanguageMgr>.Instance.PetLanguageName(GameData.PET_ID.PET_GOLDENPIG));
            }
            else
            {
                _isLargeName = false;
                featuredNameEn.SetActive(true);
                featuredNameEn.GetComponent<tk2dSprite>().SetSprite(Singleton<LanguageMgr>.Instance.PetLanguageName(GameData.PET_ID.PET_GOLDENPIG));
            }
            featuredImage.spriteName = "ui_featured_goldpig";
        }
        else if(type == GameData.FEATURED_TYPE.CHAR_ANIMAL)
        {
            // The name from the character table is passed through LanguageName to get the sprite
            // set on the name object.
            string featuredName = Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_ANIMAL].name;
            if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
            {
                featuredAbilite.GetComponent<UISprite>().spriteName = "ui_animal_abilities_ko";
            }
            else
            {
                featuredAbilite.GetComponent<UISprite>().spriteName = "ui_animal_abilities_en";
            }

            if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN
                || Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_JAPANESE
                || Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_SCH
                || Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_TCH)
            {
                _isLargeName = true;
                featuredNameKo.SetActive(true);
                featuredNameKo.GetComponent<tk2dSprite>().SetSprite(Singleton<LanguageMgr>.Instance.LanguageName(featuredName));
            }
            else
            {
                _isLargeName = false;
                featuredNameEn.SetActive(true);
                featuredNameEn.GetComponent<tk2dSprite>().SetSprite(Singleton<LanguageMgr>.Instance.LanguageName(featuredName));
            }
            featuredImage.spriteName = "ui_featured_animal";
        }
    }

    public void hideBuyGemPanel()
    {
        gemPanel.SetActive(false);
        _isActiveGemPanel = false;
    }

    /// <summary>
    /// Handler for the gem button on the confirmation panel. A balance equal to the sale price is
    /// enough: 80 gems against a sale price of 80 leaves 0. On success the gems are deducted and
    /// pushed through updateGemCount, and the item is unlocked. The buy button then becomes a
    /// select button and the sale label is hidden. Otherwise the gem shop opens.
    /// </summary>
    public void onSelectGemBuyButton()
    {
        if (_salePrice <= Singleton<UserData>.Instance.gemCount)
        {
            Singleton<UserData>.Instance.gemCount -= _salePrice;
            Singleton<UserData>.Instance.updateGemCount();
            hideBuyGemPanel();
            selectBuyButton.spriteName = "ui_button_select";
            salePriceLabel.enabled = false;

            if (Singleton<GameData>.Instance.Sound)
            {
                _audio.PlayOneShot(Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().SoundBuy);
            }

            gemCountLabel.text = Singleton<UserData>.Instance.gemCount.ToString();

            if (_type == GameData.FEATURED_TYPE.GOLD_PIG)
            {
                Singleton<UserData>.Instance.updatePetUnlock(GameData.PET_ID.PET_GOLDENPIG);
                AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.feature_goldpig);
            }
            else if (_type == GameData.FEATURED_TYPE.CHAR_ANIMAL)
            {
                Singleton<UserData>.Instance.updateCharUnlock(GameData.CHAR_ID.CHAR_ANIMAL);
                AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.feature_animal);
            }
            // From here on, onSelectBuyButton selects the item instead of asking for payment.
            _isActiveSelect = true;

        }
        else
        {
            _showGemShop();
        }
    }

    /// <summary>
    /// Passed to GemShopManager.updateGemShop as the close callback. It restores the name object
    /// hidden by _showGemShop and refreshes the gem count, which a purchase in the shop may have
    /// changed.
    /// </summary>
    public void onCloseGemShop()
    {
        if(_isLargeName)
        {
            featuredNameKo.SetActive(true);
        }
        else
        {
            featuredNameEn.SetActive(true);
        }
        gemCountLabel.text = Singleton<UserData>.Instance.gemCount.ToString(); 
    }

    /// <summary>
    /// Two-stage handler. Before purchase it opens the confirmation panel when the sale price is
    /// affordable, and the gem shop otherwise. After purchase it closes the popup and makes the
    /// featured item the current pet or character.
    /// </summary>
    public void onSelectBuyButton()
    {
        if (_isActiveSelect)
        {
            onSelectCloseButton();

            if (_type == GameData.FEATURED_TYPE.GOLD_PIG)
            {
                // The selection is written to GameData, UserData and SaveData and then saved.
                // After that the pet is made visible and set to its idle animation.
                Singleton<GameData>.Instance.SelectPet = GameData.PET_ID.PET_GOLDENPIG;
                Singleton<UserData>.Instance.selectedPetID = Singleton<GameData>.Instance.SelectPet;
                Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.SELECTED_PET, System.Convert.ToInt32(Singleton<UserData>.Instance.selectedPetID).ToString());
                Singleton<SaveData>.Instance.updateSaveData();

                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Pet.transform.renderer.enabled = true;
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Pet.GetComponent<PetMove>().anim.Play(Singleton<GameData>.Instance.PetPath[Singleton<GameData>.Instance.SelectPet].aniIdle);
            }
            else if (_type == GameData.FEATURED_TYPE.CHAR_ANIMAL) 
            {
                Singleton<GameData>.Instance.SelectCharacter = GameData.CHAR_ID.CHAR_ANIMAL;
                Singleton<UserData>.Instance.selectedCharID = GameData.CHAR_ID.CHAR_ANIMAL;
                Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.SELECTED_CHARACTER, System.Convert.ToInt32(Singleton<UserData>.Instance.selectedCharID).ToString());
                Singleton<SaveData>.Instance.updateSaveData();

                // The player plays the new character's idle animation, GameMgr refreshes its
                // animation names and the stage refreshes its drop objects.
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Player.GetComponent<PlayerMove>().anim.Play(Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].aniName.aniIdle);
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().updateCharacterAniName();

                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().updateDropObject();
            }
        }
        else
        {
            if (_salePrice <= Singleton<UserData>.Instance.gemCount)
            {
                gemPanel.SetActive(true);
                _isActiveGemPanel = true;
            }
            else
            {
                _showGemShop();
            }
        }
    }

    public void onSelectGemShopButton()
    {
        _showGemShop();
    }

    /// <summary>
    /// Hides both name objects before showing the gem shop, and hands over onCloseGemShop as the
    /// callback that turns the right one back on.
    /// </summary>
    private void _showGemShop()
    {
        featuredNameEn.SetActive(false);
        featuredNameKo.SetActive(false);

        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().GemShopUI.SetActive(true);
        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().GemShopUI.GetComponent<GemShopManager>().updateGemShop(onCloseGemShop);
    }

    /// <summary>
    /// Deactivates the popup, rewinds its TweenScale and sets its scale to zero, leaving it at the
    /// tween's start for the next opening.
    /// </summary>
    public void onSelectCloseButton()
    {
        isShowFeaturedPopup = false;
        gameObject.SetActive(false);
        
        FeaturedPopup.GetComponent<TweenScale>().ResetToBeginning();
        FeaturedPopup.transform.localScale = new Vector3(0, 0, 0);
    }	
	
}
