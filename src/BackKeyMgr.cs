/*
 * Turns each press of the Escape key (the Android back button in Unity) into one back action for
 * the screen or popup on top, using shared state in the GameData and UserData singletons. Update
 * polls the key and calls _pressBackButton, which walks one long else-if chain. Loading and popup
 * flags are checked before the current UIScene, so an open popup is always closed before its
 * screen reacts. Some branches call the owning manager's close handler. Others change screens by
 * writing a new UIScene together with ChangeUI = true and restoring the saved selection from
 * UserData.
 */
using UnityEngine;

/// <summary>
/// BACK키 처리//
/// </summary>
public class BackKeyMgr : MonoBehaviour {

    /// <summary>
    /// In both game-over scenes, a localScale.x of 1 or more on this object is taken to mean the
    /// character unlock popup is showing.
    /// </summary>
    public GameObject   Popup;              //언락 팝업
    public GameObject   ReviewPopup;        //리뷰 팝업
    public GameObject   RewardPopup;        //평가 팝업

    void Start()
    {

    }

    /// <summary>
    /// BACK키 처리
    /// </summary>
    private void _pressBackButton()
    {

        // The scene is copied once here, and every scene test below compares against this copy
        // rather than the live UIScene.
        GameData.UI_SCENE scene = new GameData.UI_SCENE();
        scene = Singleton<GameData>.Instance.UIScene;

        // While loading, the key is ignored entirely and no branch runs.
        if (Singleton<GameData>.Instance.isLoading == true)
        {
            return;
        }

        //복원팝업이 열려있을때
        if (Singleton<GameData>.Instance.isActiveRestorePopup)
        {
        }
        //출석팝업이 열려있을때
        else if (Singleton<GameData>.Instance.isShowAttendPopup)
        {
            // isShowAttendPopup alone selects this branch, so the chain stops here. The popup is
            // closed only when isActiveAttendPopup is also set; otherwise the press does nothing.
            if (Singleton<GameData>.Instance.isActiveAttendPopup == true)
            {
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().AttendPopupUI.GetComponent<AttendPopupManager>().onSelectClosePopup();
            }
        }

        //미스터리 박스 팝업이 열려있을때
        else if (Singleton<GameData>.Instance.isShowMysteryPopup)
        {
            // Same two-flag pattern as the attendance popup: the show flag claims the press, and
            // the active flag decides whether the close handler runs.
            if (Singleton<GameData>.Instance.isActiveMysteryPopup == true)
            {
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MysteryBoxPopupUI.GetComponent<MysteryBoxManager>().onSelectClosePopup();
            }
        }

        //매치 팝업이 열려있는 상태면
        else if (Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().matchPanel.GetComponent<MatchPopup>().isActiveMatchPanel == true)
        {
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().matchPanel.GetComponent<MatchPopup>().onExit();
        }
        //매칭 팝업이 열려있는 상태면
        else if (Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().matchGamePanel.GetComponent<PvpInfoPopup>().isActivePvpPanel == true)
        {
            // While a server call is in progress, the press is swallowed. The matching panel stays
            // open and no later branch runs.
            if (GPGSManager.getInstance().isOnServerProcess == false) //서버처리중으론 나갈수 없도록 처리
            {
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().matchGamePanel.GetComponent<PvpInfoPopup>().onExitMatching();
            }
        }

        //크리스탈 상점이 떠있으면
        else if (Singleton<GameData>.Instance.isActiveGemShop == true)
        {
            //서버 연결창이 안떠있을때만 실행
            if (Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().GemShopUI.GetComponent<GemShopManager>().isShowConnectPanel == false)
            {
                // While the gem shop's connect panel is visible, the press does nothing and the
                // shop stays open.
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().GemShopUI.GetComponent<GemShopManager>().onSelectCloseButton();
            }
        }

        //코인상점 구입창이 열려있을때
        else if (Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().CoinShopUI.GetComponent<CoinShopManager>().isShowConfirmationPanel == true)
        {
            // The purchase confirmation is tested before the coin shop flag. A press therefore
            // answers "no" to the dialog and leaves the shop open; a second press closes the shop.
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().CoinShopUI.GetComponent<CoinShopManager>().onBuyCoinConfirmationNo();
        }
        //코인상점이 열려있을때
        else if (Singleton<GameData>.Instance.isActiveCoinShop == true)
        {
            // The shop is closed by deactivating its object directly. The flag must be cleared
            // with it, or the next press would select this branch again for a hidden shop.
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().CoinShopUI.SetActive(false);
            Singleton<GameData>.Instance.isActiveCoinShop = false;
        }

        //시즌 미션 팝업이 열려 있으면
        else if (Singleton<GameData>.Instance.isActiveMissionPopup == true)
        {
            //서버 연결창이 안떠있을때만 실행
            if (Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().GemShopUI.GetComponent<GemShopManager>().isShowConnectPanel == false)
            {
                // The mission popup is closed only while the gem shop's connect panel is hidden.
                // This is the same test used by the gem shop branch.
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MissionUI.GetComponent<MissionManager>().onSelectCloseButton();
            }
        }

        //잠긴 캐릭터 팝업이 열려있으면
        else if (Singleton<GameData>.Instance.isActiveLockPopup == true)
        {
            // Closed directly like the coin shop: deactivating the panel and clearing
            // isActiveLockPopup keep the two in step.
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().UIPopupLockPanel.SetActive(false);
            Singleton<GameData>.Instance.isActiveLockPopup = false;
        }

        //프리미엄 상품이 열려있으면
        else if (Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().FeaturedPanel.GetComponent<FeaturedPopupManager>().isShowFeaturedPopup == true)
        {
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().FeaturedPanel.GetComponent<FeaturedPopupManager>().onSelectCloseButton();
        }

        //캐릭터 구입화면 떠 있으면.
        else if (scene == GameData.UI_SCENE.UI_SHOP)
        {
            //초대창에서 BACK버튼 누른거임
            if (Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().isOpenInvitePopup == true)
            {
                // With the invite popup open, only the invite is closed and the scene stays on the
                // character shop.
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().invitePopup.GetComponent<InviteManager>().onExitInvite();
            }
            else
            {
                //캐릭터잠금 해제 화면이 떠있을때 BACK버튼을 누르면
                if (Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().ShopUI.GetComponent<CharacterShopManager>().isActiveShopBuyButton == true)
                {
                    // These are two separate ifs, not else-if, so both buy buttons are hidden when
                    // both are showing.
                    Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().ShopUI.GetComponent<CharacterShopManager>().hideShopBuyButton();
                }
                if (Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().ShopUI.GetComponent<CharacterShopManager>().isActiveShopBuyGemButton == true)
                {
                    Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().ShopUI.GetComponent<CharacterShopManager>().hideShopBuyGemButton();
                }
            
                Singleton<GameData>.Instance.ChangeUI = true;

                // The character shop returns to the start screen, not to a previous screen.
                Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;

                // SelectCharacter is reset to the saved selectedCharID, dropping any other
                // character picked in the shop. The idle animation is then replayed for that saved
                // character.
                Singleton<GameData>.Instance.SelectCharacter = Singleton<UserData>.Instance.selectedCharID;
                GameData.CharacterAniInfo info = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter];

                // Skin index 0, or an empty skin list, uses the base animation. For example, with
                // 3 skins and selectedSkinIndex 2 it plays skinList[2].aniName.aniIdle; with index
                // 0 it plays info.aniName.aniIdle.
                if (info.skinList.Count > 0 && info.selectedSkinIndex != 0)
                {
                    Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Player.GetComponent<PlayerMove>().anim.Play(info.skinList[info.selectedSkinIndex].aniName.aniIdle);
                }
                else
                {
                    Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Player.GetComponent<PlayerMove>().anim.Play(info.aniName.aniIdle);
                }
                // Each return to the start screen from the character, pet and map shops and from
                // mode select also sets bSelect on GameMgr.
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bSelect = true;
            }

        }
        //캐릭터 수집화면 떠 있으면.
        else if (scene == GameData.UI_SCENE.UI_CHAR_COLLECTION)
        {

            Singleton<GameData>.Instance.ChangeUI = true;

            // A collection screen steps back one level, to the character shop rather than the
            // start screen.
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_SHOP;
        }

        //펫 구입화면 떠 있으면.
        else if (scene == GameData.UI_SCENE.UI_PET_SHOP)
        {
            //펫잠금 해제 화면이 떠있을때 BACK버튼을 누르면
            if (Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().PetShopUI.GetComponent<PetShopManager>().isActivePetBuyButton == true)
            {
                // As in the character shop, both pet buy buttons are checked independently.
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().PetShopUI.GetComponent<PetShopManager>().hidePetBuyButton();
            }
            if (Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().PetShopUI.GetComponent<PetShopManager>().isActivePetGemBuyButton == true)
            {
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().PetShopUI.GetComponent<PetShopManager>().hidePetGemBuyButton();
            }

            Singleton<GameData>.Instance.ChangeUI = true;
            
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;

            // The saved pet is restored. PET_EMPTY means no pet, so no animation is played and
            // PetPath is not indexed.
            Singleton<GameData>.Instance.SelectPet = Singleton<UserData>.Instance.selectedPetID;

            if (Singleton<GameData>.Instance.SelectPet != GameData.PET_ID.PET_EMPTY)
            {
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Pet.GetComponent<PetMove>().anim.Play(Singleton<GameData>.Instance.PetPath[Singleton<GameData>.Instance.SelectPet].aniIdle);
            }
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bSelect = true;
        }

        //펫 수집화면 떠 있으면
        else if (scene == GameData.UI_SCENE.UI_PET_COLLECTION)
        {
            Singleton<GameData>.Instance.ChangeUI = true;
            
            // Pet collection steps back to the pet shop.
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_PET_SHOP;
        }

        //맵 구입화면 떠 있으면.
        else if (scene == GameData.UI_SCENE.UI_MAP_SHOP)
        {
            //맵잠금 해제 화면이 떠있을때 BACK버튼을 누르면
            if (Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MapShopUI.GetComponent<MapShopManager>().isActiveMapBuyButton == true)
            {
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MapShopUI.GetComponent<MapShopManager>().hideMapBuyButton();
            }

            Singleton<GameData>.Instance.ChangeUI = true;
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;

            Singleton<GameData>.Instance.SelectMap = Singleton<UserData>.Instance.selectedMapID;
            // After restoring the saved map ID, selectedMap is called so the map shop applies that
            // map again.
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MapShopUI.GetComponent<MapShopManager>().selectedMap(Singleton<GameData>.Instance.SelectMap);

            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bSelect = true;
        }


        //모드선택 화면이 떠 있으면.
        else if (scene == GameData.UI_SCENE.UI_SELECT_MODE)
        {

            Singleton<GameData>.Instance.ChangeUI = true;
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;

            // The saved mode is restored and the background music is started again.
            Singleton<GameData>.Instance.SelectMode = Singleton<UserData>.Instance.selectedModeID;
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().playBGM();

            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().bSelect = true;
        }

        //게임화면 이 떠 있으면.
        else if (scene == GameData.UI_SCENE.UI_GAMEING)
        {
            //리얼타임모드
            if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME)
            {
                // In realtime mode the key does nothing during play, so the game cannot be paused.
                return;
            }

            // After a failure the press is ignored; otherwise it pauses the game.
            if (Singleton<GameData>.Instance.Failed == false)
            {
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onPauseButtonTouch();              //일시정지
            }
        }

        
        //설정 이 떠 있으면.
        else if (scene == GameData.UI_SCENE.UI_SETTING)
        {
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onExitButtonTouch();
        }

        //일시정지 화면이 떠 있으면.
        else if (scene == GameData.UI_SCENE.UI_PAUSE)
        {
            // A second press while paused resumes the game.
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onResumeButtonTouch();
        }

        //대기 화면 
        else if(scene == GameData.UI_SCENE.UI_START)
        {
            //선물보상팝업이 떠 있는상태
            if(Singleton<GameData>.Instance.isOpenGiftPopup == true)
            {
                // On the start screen an open gift popup takes priority over leaving.
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onGiftPopupButtonTouch();
            }
            
            else
            {
                if (Singleton<UserData>.Instance.isLoadInterstitial == true)
                {
                    // When an interstitial is loaded, the ad is shown instead, and the exit screen
                    // is not opened on this press.
                    TnkAd.Plugin.Instance.showInterstitialAd("infinitestairs_close");
                }
                else
                {
                    Singleton<GameData>.Instance.ChangeUI = true;
                    // With no ad loaded, the exit screen opens. Pressing back there returns to the
                    // start screen.
                    Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_EXIT;
                }
            }
        }

        //나가기 팝업이 떠 있으면 대기 화면으로 돌아감.
        else if (scene == GameData.UI_SCENE.UI_EXIT)
        {
            Singleton<GameData>.Instance.ChangeUI = true;
            Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;
        }

        //게임오버시
        else if (scene == GameData.UI_SCENE.UI_OVER)
        {

            //캐릭터 언락 팝업이 떠 있으면.
            if (Popup.transform.localScale.x >= 1.0f)
            {
                // The character unlock popup is tested first and by scale, not by a flag. It is
                // closed before any other game-over popup.
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().onCloseUnlockCharacterPopup();
            }              
            //나머지 언락 팝업이 떠 있으면.
            else if(Singleton<GameData>.Instance.isActiveUnlockPopup == true)
            {
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().onCloseUnlockPopup();
            }
            //리뷰 팝업이 떠 있으면.
            else if (Singleton<GameData>.Instance.isActiveReviewPopup == true)
            {
                // The review and reward popups are each answered with their "no" handler, not just
                // hidden.
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onReviewNoTouch();
            }
            //평가 팝업이 떠 있으면.
            else if (Singleton<GameData>.Instance.isActiveRewardPopup == true)
            {
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onRewardNoTouch();
            }
            //게임 오버시 버튼이 보이는 상태면.
            else if (Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().OverUI.GetComponent<ResultPopupManager>().isShowButtom == true)
            {
                // The start screen is reached only once the result buttons are shown; before that
                // the press is ignored.
                Singleton<GameData>.Instance.ChangeUI = true;
                Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;
            }
        }

        //리얼타임모드 게임오버시
        else if (scene == GameData.UI_SCENE.UI_OVER_REALTIME)
        {

            //캐릭터 언락 팝업이 떠 있으면.
            if (Popup.transform.localScale.x >= 1.0f)
            {
                // The realtime game-over screen handles only the two unlock popups, and any other
                // press there does nothing.
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().onCloseUnlockCharacterPopup();
            }
            //나머지 언락 팝업이 떠 있으면.
            else if (Singleton<GameData>.Instance.isActiveUnlockPopup == true)
            {
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().onCloseUnlockPopup();
            }
        }
    }

    /// <summary>
    /// 매프레임 업데이트
    /// </summary>
    private void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so holding it runs one back
        // action per press.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            _pressBackButton();
        }
    }
}
