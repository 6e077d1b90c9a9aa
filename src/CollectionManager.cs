/*
 * Fills a 16-slot icon grid with pages of characters, their extra skins, or pets, and turns taps
 * on a slot into shop navigation. updateCollectionPopup opens a view at page 0. The tab and arrow
 * buttons update _charTap and _collectionIndex and call the matching fill method. Each fill walks
 * the shared GameData and UserData tables, sets each slot's sprite and stores the shown ID in
 * CollectionInfoList. onClickCollectionButton later reads those stored IDs, so a slot means
 * whatever the most recent fill left in it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionManager : MonoBehaviour {

    public GameObject collectionTopPanel;
    public GameObject characterTap;
    public GameObject skinTap;
    public GameObject collectionBg;
    public UISprite collectionTitleSprite;

    public UILabel collectionCountLabel;
    public UILabel collectionIndexLabel;

    public List<CollectionInfo> CollectionInfoList = new List<CollectionInfo>();

    public UISprite collectionIconOn;

    /// <summary>
    /// Zero-based page number. Each fill shows up to 16 entries, starting from entry
    /// _collectionIndex * 16, and the arrow buttons wrap it at both ends.
    /// </summary>
    private int _collectionIndex = 0;
    /// <summary>
    /// Only updateCollectionPopup stores this. Navigation, taps and exit branch on GameData's
    /// UIScene instead.
    /// </summary>
    private COLLECTION_TYPE _type;
    /// <summary>
    /// Lets the arrow buttons choose between refilling character pages and skin pages.
    /// </summary>
    private COLLECTION_CHAR_TAP _charTap;

    public enum COLLECTION_TYPE
    {
        CHARACTER,
        PET
    };

    public enum COLLECTION_CHAR_TAP
    {
        CHARACTER,
        SKIN
    }

    /// <summary>
    /// One entry per grid slot. The fill methods write collectionID and skinIndex here so a tap can
    /// be traced back to what the slot shows.
    /// </summary>
    [System.Serializable]
    public class CollectionInfo
    {
        public int collectionID;
        public int skinIndex;
        public GameObject iconObject;
        public GameObject iconGradeObject;
    }

    // Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Resets to page 0 and builds either the character view with its tab bar or the pet view with
    /// the title sprite. The pet branch still sets _charTap to SKIN, while the tab bar stays
    /// hidden.
    /// </summary>
    public void updateCollectionPopup(COLLECTION_TYPE type)
    {
        _type = type;
        _collectionIndex = 0;

        if (type == COLLECTION_TYPE.CHARACTER)
        {
            collectionTitleSprite.enabled = false;

            collectionTopPanel.SetActive(true);

            _selectCharacterMode(COLLECTION_CHAR_TAP.CHARACTER);
            _setCharacterCollection();
            _setCharacterCollectionCountLabel();
        }

        else
        {
            collectionTitleSprite.enabled = true;
            collectionTopPanel.SetActive(false);

            _selectCharacterMode(COLLECTION_CHAR_TAP.SKIN);
            _setPetCollection();
            _setPetCollectionCountLabel();
        }
    }

    /// <summary>
    /// Records the tab and swaps the two tab sprites so that exactly one shows its "on" version.
    /// </summary>
    private void _selectCharacterMode(COLLECTION_CHAR_TAP charTap)
    {
        _charTap = charTap;

        if (charTap == COLLECTION_CHAR_TAP.CHARACTER)
        {
            characterTap.GetComponent<UISprite>().spriteName = "ui_collection_char";
            skinTap.GetComponent<UISprite>().spriteName = "ui_collection_skin_off";
        }

        else
        {
            characterTap.GetComponent<UISprite>().spriteName = "ui_collection_char_off";
            skinTap.GetComponent<UISprite>().spriteName = "ui_collection_skin";
        }
    }

    /// <summary>
    /// Writes "unlocked/total" to the count label. The total comes from _getMaxSkinCount, so both
    /// sides follow the same rule: active characters, skin indexes above 0.
    /// </summary>
    private void _setSkinCollectionCountLabel()
    {
        int nowCount = 0;

        // Loops over character IDs 0 to 75, skipping the CHAR_NON and CHAR_MAX sentinels. Skin 0
        // is the default skin and is never counted as collected, nor are the skins of inactive
        // characters, which the maximum leaves out too.
        for (int i = 0; i < (int)GameData.CHAR_ID.CHAR_MAX; i++)
        {
            GameData.CHAR_ID charID = (GameData.CHAR_ID)i;

            if (charID == GameData.CHAR_ID.CHAR_NON || charID == GameData.CHAR_ID.CHAR_MAX)
                continue;

            GameData.CharacterAniInfo infoData = Singleton<GameData>.Instance.CharacterPath[charID];

            for (int j = 0; j < infoData.skinList.Count; j++)
            {
                if (j == 0)
                    continue;

                // Because && short-circuits, the unlock dictionary is read only for active
                // characters, and each of those must have an entry in it.
                if (infoData.isActive && Singleton<UserData>.Instance.charSkinIsUnlockDictionary[charID].Contains(j))
                    nowCount++;
            }
        }

        string countStr = nowCount.ToString() + "/" + _getMaxSkinCount().ToString();
        collectionCountLabel.text = countStr;
    }

    /// <summary>
    /// Sums, for every active character with more than one skin, all skins after index 0. Active
    /// characters with 3, 1 and 2 skins give 2 + 0 + 1 = 3.
    /// </summary>
    private int _getMaxSkinCount()
    {
        int max = 0;

        for (int i = 0; i < (int)GameData.CHAR_ID.CHAR_MAX; i++)
        {
            GameData.CHAR_ID charID = (GameData.CHAR_ID)i;

            if (charID == GameData.CHAR_ID.CHAR_NON || charID == GameData.CHAR_ID.CHAR_MAX)
                continue;

            GameData.CharacterAniInfo infoData = Singleton<GameData>.Instance.CharacterPath[charID];

            if (infoData.isActive && infoData.skinList.Count > 1)
            {
                max += infoData.skinList.Count - 1;
            }
        }

        return max;
    }

    /// <summary>
    /// Unlocked counts any ID that getIsUnlockCharacter accepts, whether active or not, while the
    /// total counts only active characters. It also calls updateIconNew for the character
    /// collection icon before counting.
    /// </summary>
    private void _setCharacterCollectionCountLabel()
    {
        int nowCount = 0;
        int max = 0;

        Singleton<UserData>.Instance.updateIconNew(GameData.ICON_ID.ICON_CHAR_COLLECTION);

        for (int i = 0; i < (int)GameData.CHAR_ID.CHAR_MAX; i++)
        {
            GameData.CHAR_ID charID = (GameData.CHAR_ID)i;

            if (charID == GameData.CHAR_ID.CHAR_NON || charID == GameData.CHAR_ID.CHAR_MAX)
                continue;

            if (Singleton<GameData>.Instance.getIsUnlockCharacter(charID))
                nowCount++;

            if (Singleton<GameData>.Instance.CharacterPath[charID].isActive)
                max++;
        }

        string countStr = nowCount.ToString() + "/" + max.ToString();
        collectionCountLabel.text = countStr;
    }

    /// <summary>
    /// Counts every pet ID below PET_MAX except the EMPTY, NON and MAX sentinels, tallying unlocked
    /// ones among them. It also sets the pet title sprite and calls updateIconNew for the pet
    /// collection icon.
    /// </summary>
    private void _setPetCollectionCountLabel()
    {
        int allCount = 0;
        int nowCount = 0;

        Singleton<UserData>.Instance.updateIconNew(GameData.ICON_ID.ICON_PET_COLLECTION);
        collectionTitleSprite.spriteName = "ui_collection_pet_title";

        for (int i = 0; i < (int)GameData.PET_ID.PET_MAX; i++)
        {
            GameData.PET_ID petID = (GameData.PET_ID)i;

            if (petID == GameData.PET_ID.PET_EMPTY || petID == GameData.PET_ID.PET_NON || petID == GameData.PET_ID.PET_MAX)
                continue;

            if (Singleton<GameData>.Instance.getIsUnlockPet(petID))
                nowCount++;

            allCount++;
        }

        // 한국어 외에는 러키펫이 없으므로
        if (Singleton<LanguageMgr>.Instance.LanguageType != LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
            allCount--;

        string countStr = nowCount.ToString() + "/" + allCount.ToString();
        collectionCountLabel.text = countStr;
    }

    /// <summary>
    /// Walks shop order positions 1 to 76 through CharacterShopManager.getCharacterID, so skins
    /// appear in the shop's character order. indexCount numbers every listed skin, and only skins
    /// from start onward take slots. On page 1, start is 16: skins 0 to 15 are counted but skipped,
    /// and skin 16 fills slot 0.
    /// </summary>
    private void _setSkinCollection()
    {
        int indexCount = 0;
        int collectionIndex = 0;
        int startIndex = 1;
        int start = _collectionIndex * 16;

        while (true)
        {
            // Every pass first makes the current slot visible with no grade mark; later branches
            // hide it again where needed.
            CollectionInfoList[collectionIndex].iconObject.SetActive(true);
            CollectionInfoList[collectionIndex].iconGradeObject.SetActive(false);
            
            // Past the last position, each pass hides one slot and moves on, so the remaining
            // slots up to 16 are blanked before the loop ends.
            if (startIndex > 76)
            {
                CollectionInfoList[collectionIndex].iconObject.SetActive(false);
                collectionIndex++;
            }

            else
            {
                GameData.CHAR_ID charID = Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().ShopUI.GetComponent<CharacterShopManager>().getCharacterID(startIndex);

                // A sentinel hides the current slot without advancing collectionIndex, so the next
                // real skin reuses that slot and shows it again.
                if (charID == GameData.CHAR_ID.CHAR_NON || charID == GameData.CHAR_ID.CHAR_MAX)
                {
                    CollectionInfoList[collectionIndex].iconObject.SetActive(false);
                }

                else
                {               
                    GameData.CharacterAniInfo infoData = Singleton<GameData>.Instance.CharacterPath[charID];

                    if (infoData.isActive && infoData.skinList.Count > 1)
                    {
                        for (int j = 0; j < infoData.skinList.Count; j++)
                        {
                            if (j == 0)
                                continue;

                            if (indexCount >= start)
                            {
                                string skinSpriteName = string.Empty;

                                // Unlocked skins use iconName and locked ones use iconNameOff. The
                                // char ID and skin index saved with it let a tap open the shop on
                                // that skin.
                                if (Singleton<UserData>.Instance.charSkinIsUnlockDictionary[charID].Contains(j))
                                    skinSpriteName = infoData.skinList[j].aniName.iconName;

                                else
                                    skinSpriteName = infoData.skinList[j].aniName.iconNameOff;

                                CollectionInfoList[collectionIndex].collectionID = System.Convert.ToInt32(charID);
                                CollectionInfoList[collectionIndex].skinIndex = j;

                                CollectionInfoList[collectionIndex].iconObject.GetComponent<UISprite>().spriteName = skinSpriteName;
                                CollectionInfoList[collectionIndex].iconObject.SetActive(true);
                                collectionIndex++;
                            }

                            indexCount++;
                        }
                    }
                }

                startIndex++;
            }

            if (collectionIndex >= 16)
                break;
        }

        // Page total is skins divided by 16, rounded up. 37 skins give 37 / 16 = 2, plus 1 for the
        // remainder of 5, so the label reads "1/3" on the first page.
        int skinCount = _getMaxSkinCount();
        int max = skinCount / 16;

        if (skinCount % 16 != 0)
            max++;

        string indexStr = (_collectionIndex + 1).ToString() + "/" + max.ToString();
        collectionIndexLabel.text = indexStr;
    }

    /// <summary>
    /// Follows the same walk and slot rules as _setSkinCollection, but places one entry per active
    /// character with skinIndex 0. Locked characters show iconNameOff.
    /// </summary>
    private void _setCharacterCollection()
    {
        int indexCount = 0;
        int collectionIndex = 0;
        int startIndex = 1;
        int start = _collectionIndex * 16;

        while (true)
        {
            CollectionInfoList[collectionIndex].iconObject.SetActive(true);
            CollectionInfoList[collectionIndex].iconGradeObject.SetActive(false);

            if (startIndex > 76 )
            {
                CollectionInfoList[collectionIndex].iconObject.SetActive(false);
                collectionIndex++;
            }

            else
            {
                GameData.CHAR_ID charID = Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().ShopUI.GetComponent<CharacterShopManager>().getCharacterID(startIndex);

                if (charID == GameData.CHAR_ID.CHAR_NON || charID == GameData.CHAR_ID.CHAR_MAX)
                {
                    CollectionInfoList[collectionIndex].iconObject.SetActive(false);
                }

                else
                {
                    // Inactive characters are skipped without counting toward indexCount, so they
                    // never shift the page boundaries.
                    if (Singleton<GameData>.Instance.CharacterPath[charID].isActive)
                    {
                        if (indexCount >= start)
                        {
                            string spriteName = Singleton<GameData>.Instance.CharacterPath[charID].aniName.iconName;

                            if (!Singleton<GameData>.Instance.getIsUnlockCharacter(charID))
                                spriteName = Singleton<GameData>.Instance.CharacterPath[charID].aniName.iconNameOff;

                            CollectionInfoList[collectionIndex].collectionID = System.Convert.ToInt32(charID);
                            CollectionInfoList[collectionIndex].skinIndex = 0;
                            CollectionInfoList[collectionIndex].iconObject.GetComponent<UISprite>().spriteName = spriteName;
                            collectionIndex++;
                        }

                        indexCount++;
                    }
                }

                startIndex++;
            }

            if (collectionIndex >= 16)
                break;
        }

        // Recounts active characters with the same rule as the count label and the arrow buttons,
        // then rounds the division by 16 up. 20 active characters give 1 plus 1, so 2 pages.
        int count = 0;

        for (int i = 0; i < (int)GameData.CHAR_ID.CHAR_MAX; i++)
        {
            GameData.CHAR_ID charID = (GameData.CHAR_ID)i;
            
            if (charID == GameData.CHAR_ID.CHAR_NON || charID == GameData.CHAR_ID.CHAR_MAX)
                continue;

            if (Singleton<GameData>.Instance.CharacterPath[charID].isActive)
                count++;
        }

        int max = count / 16;

        if (count % 16 != 0)
            max++;

        string indexStr = (_collectionIndex + 1).ToString() + "/" + max.ToString();
        collectionIndexLabel.text = indexStr;
    }

    /// <summary>
    /// Maps slots straight to pet IDs. Page 0 covers IDs 1 to 16 and page 1 covers 17 to 32; IDs
    /// above 32 leave their slot hidden. collectionID receives the pet ID itself, so a tap casts it
    /// straight back.
    /// </summary>
    private void _setPetCollection()
    {
        int start = 1 + (_collectionIndex * 16);
        int collectionIndex = 0;

        for (int i = start; i < start + 16; i++)
        {
            CollectionInfoList[collectionIndex].iconObject.SetActive(true);
            CollectionInfoList[collectionIndex].iconGradeObject.SetActive(false);

            if (i > 32)
            {
                CollectionInfoList[collectionIndex].iconObject.SetActive(false);
            }

            else
            {
                GameData.PET_ID petID = (GameData.PET_ID)i;

                // Sentinel IDs hide their slot. Outside Korean, PET_RAIKY is hidden as well.
                if (petID == GameData.PET_ID.PET_NON || petID == GameData.PET_ID.PET_MAX
                    || (Singleton<LanguageMgr>.Instance.LanguageType != LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN && petID == GameData.PET_ID.PET_RAIKY))
                {
                    CollectionInfoList[collectionIndex].iconObject.SetActive(false);

                    // For PET_RAIKY the index steps back, so after the increment at the loop end
                    // the next pet lands in the hidden slot and no gap is left.
                    if (petID == GameData.PET_ID.PET_RAIKY)
                        collectionIndex--;
                }

                else 
                {
                    // Derives the evolution stage from cumulative thresholds, subtracting each
                    // entry of petCountList from the owned count while it fits. With [10, 20] and
                    // a count of 35: 35 becomes 25 (stage 2), then 5 (stage 3). Stage 3 exceeds
                    // the list's 2 entries, so the grade mark shows and the sprite becomes
                    // iconName + "_3".
                    List<int> petCountList = Singleton<GameData>.Instance.getPetEvolutionCount(petID);
                    int nowPetCount = Singleton<UserData>.Instance.getPetInfo(petID).count;
                                    
                    int petEvoluionIndex = 1;

                    for (int j = 0; j < petCountList.Count; j++)
                    {
                        if (nowPetCount >= petCountList[j])
                        {
                            nowPetCount -= petCountList[j];
                            petEvoluionIndex += 1;
                        }
                        
                        else
                            break;
                    }

                    if (petEvoluionIndex > petCountList.Count)
                        CollectionInfoList[collectionIndex].iconGradeObject.SetActive(true);

                    string petSpriteName = Singleton<GameData>.Instance.PetPath[petID].iconName;

                    if (petEvoluionIndex > 1)
                        petSpriteName = petSpriteName + "_" + petEvoluionIndex.ToString();

                    // A locked pet shows iconNameOff with no grade mark, whatever stage was worked
                    // out above.
                    if (!Singleton<GameData>.Instance.getIsUnlockPet(petID))
                    {
                        petSpriteName = Singleton<GameData>.Instance.PetPath[petID].iconNameOff;
                        CollectionInfoList[collectionIndex].iconGradeObject.SetActive(false);
                    }
                                    
                    CollectionInfoList[collectionIndex].collectionID = i;
                    CollectionInfoList[collectionIndex].iconObject.GetComponent<UISprite>().spriteName = petSpriteName;
                }
            }

            collectionIndex++;
        }

        // When a slot was given back for PET_RAIKY, collectionIndex ends at 15, and this hides
        // that single trailing slot.
        if (collectionIndex < 16)
        {
            for (int i = collectionIndex; i < collectionIndex + 1; i++)
            {
                CollectionInfoList[i].iconObject.SetActive(false);
            }
        }

        string indexStr = string.Empty;
        int max = 1;
        // The pet page total is fixed at 2, in line with the two ID ranges the fill covers.
        max++;

        indexStr = (_collectionIndex + 1).ToString() + "/" + max.ToString();
        collectionIndexLabel.text = indexStr;
    }

    //캐릭터 도감 버튼을 눌렀을때
    public void onClickCollectionButton(GameObject icon)
    {
        // Slot objects named "collection1" to "collection16" map to indexes 0 to 15; any other
        // name falls back to slot 0. The IDs last written into that slot decide which shop opens
        // and on what. ChangeUI and UIScene are set before the shop's init call.
        int collctionIndex = 0;

        switch (icon.name)
        {
            case "collection1":
                collctionIndex = 0;
                break;

            case "collection2":
                collctionIndex = 1;
                break;

            case "collection3":
                collctionIndex = 2;
                break;

            case "collection4":
                collctionIndex = 3;
                break;

            case "collection5":
                collctionIndex = 4;
                break;

            case "collection6":
                collctionIndex = 5;
                break;

            case "collection7":
                collctionIndex = 6;
                break;

            case "collection8":
                collctionIndex = 7;
                break;

            case "collection9":
                collctionIndex = 8;
                break;

            case "collection10":
                collctionIndex = 9;
                break;

            case "collection11":
                collctionIndex = 10;
                break;

            case "collection12":
                collctionIndex = 11;
                break;

            case "collection13":
                collctionIndex = 12;
                break;

            case "collection14":
                collctionIndex = 13;
                break;

            case "collection15":
                collctionIndex = 14;
                break;

            case "collection16":
                collctionIndex = 15;
                break;
        }

        if (Singleton<GameData>.Instance.UIScene == GameData.UI_SCENE.UI_CHAR_COLLECTION)
        {
            GameData.CHAR_ID charID = (GameData.CHAR_ID)CollectionInfoList[collctionIndex].collectionID;
            int skinIndex = CollectionInfoList[collctionIndex].skinIndex;

            Singleton<GameData>.Instance.SelectCharacter = charID;
            Singleton<GameData>.Instance.selectedSkinIndex = skinIndex;

            Singleton<GameData>.Instance.ChangeUI = true;
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_SHOP;
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().ShopUI.GetComponent<CharacterShopManager>().initCharacterShop();
        }

        else
        {
            GameData.PET_ID petID = (GameData.PET_ID)CollectionInfoList[collctionIndex].collectionID;

            Singleton<GameData>.Instance.SelectPet = petID;

            Singleton<GameData>.Instance.ChangeUI = true;
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_PET_SHOP;
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().PetShopUI.GetComponent<PetShopManager>().initPetShop();
        }
    }

    /// <summary>
    /// Both tab buttons reset to page 0, refill the grid and count label for their tab, then switch
    /// the tab sprites.
    /// </summary>
    public void onCollectionCharacterButton()
    {
        _collectionIndex = 0;
        _setCharacterCollection();
        _setCharacterCollectionCountLabel();
        _selectCharacterMode(COLLECTION_CHAR_TAP.CHARACTER);
    }

    public void onCollectionSkinButton()
    {
        _collectionIndex = 0;
        _setSkinCollection();
        _setSkinCollectionCountLabel();
        _selectCharacterMode(COLLECTION_CHAR_TAP.SKIN);
    }

    /// <summary>
    /// Steps back one page, wrapping from page 0 to the last page, (count - 1) / 16. 37 skins give
    /// 36 / 16 = 2, the third page. The pet branch uses a fixed count of 29, so 29 / 16 = 1 and it
    /// moves between pages 0 and 1.
    /// </summary>
    public void onCollectionLeftButton()
    {
        if (Singleton<GameData>.Instance.UIScene == GameData.UI_SCENE.UI_CHAR_COLLECTION)
        {
            // 캐릭터
            if (_charTap == COLLECTION_CHAR_TAP.CHARACTER)
            {
                int count = 0;

                for (int i = 0; i < (int)GameData.CHAR_ID.CHAR_MAX; i++)
                {
                    GameData.CHAR_ID charID = (GameData.CHAR_ID)i;

                    if (charID == GameData.CHAR_ID.CHAR_NON || charID == GameData.CHAR_ID.CHAR_MAX)
                        continue;

                    if (Singleton<GameData>.Instance.CharacterPath[charID].isActive)
                        count++;
                }

                if (_collectionIndex > 0)
                    _collectionIndex--;

                else
                    _collectionIndex = (count - 1) / 16;

                _setCharacterCollection();
            }

            else
            {
                int count = _getMaxSkinCount();

                if (_collectionIndex > 0)
                    _collectionIndex--;

                else
                    _collectionIndex = (count - 1) / 16;

                _setSkinCollection();
            }
        }

        else
        {
            int count = 29;

            if (_collectionIndex > 0)
                _collectionIndex--;

            else
                _collectionIndex = count / 16;

            _setPetCollection();
        }
    }

    /// <summary>
    /// Steps forward one page and wraps past the last page back to 0, using the same page bounds as
    /// onCollectionLeftButton.
    /// </summary>
    public void onCollectionRightButton()
    {
        if (Singleton<GameData>.Instance.UIScene == GameData.UI_SCENE.UI_CHAR_COLLECTION)
        {
            // 캐릭터
            if (_charTap == COLLECTION_CHAR_TAP.CHARACTER)
            {
                int count = 0;

                for (int i = 0; i < (int)GameData.CHAR_ID.CHAR_MAX; i++)
                {
                    GameData.CHAR_ID charID = (GameData.CHAR_ID)i;

                    if (charID == GameData.CHAR_ID.CHAR_NON || charID == GameData.CHAR_ID.CHAR_MAX)
                        continue;

                    if (Singleton<GameData>.Instance.CharacterPath[charID].isActive)
                        count++;
                }

                if (_collectionIndex < (count - 1) / 16)
                    _collectionIndex++;

                else
                    _collectionIndex = 0;

                _setCharacterCollection();
            }

            else
            {
                int count = _getMaxSkinCount();

                if (_collectionIndex < (count - 1) / 16)
                    _collectionIndex++;

                else
                    _collectionIndex = 0;

                _setSkinCollection();
            }
        }

        else
        {
            int count = 29;

            if (_collectionIndex < count / 16)
                _collectionIndex++;

            else
                _collectionIndex = 0;

            _setPetCollection();
        }
    }

    /// <summary>
    /// Sets ChangeUI and returns to the character shop from the character collection, or to the pet
    /// shop from any other scene.
    /// </summary>
    public void onCollectionExitButton()
    {
        Singleton<GameData>.Instance.ChangeUI = true;

        if (Singleton<GameData>.Instance.UIScene == GameData.UI_SCENE.UI_CHAR_COLLECTION)
        {
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_SHOP;
        }

        else
        {
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_PET_SHOP;
        }
    }
}
