/*
 * Takes single-string messages and applies them to the shared GameData, UserData, SaveData and
 * LanguageMgr singletons, then refreshes UI through UISpriteMgr. Most private methods take one
 * string argument, parse it with Convert or LitJson, and act on it. Offerwall callbacks credit
 * only the amount by which a reported running total exceeds the stored incentive. An in-app
 * purchase starts in completePurchaseItem, which sends the receipt to RequestServer and starts an
 * eight-second timer, and ends in HandleOnHttpRequest, which reads the server verdict and passes
 * approved items to _provideItem. RequestServer.isProvideDic, keyed by request id, marks settled
 * requests so that a settled id grants nothing a second time.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using LitJson;

public class Setup : MonoBehaviour
{
    public GameObject Title;
    public GameObject removeButton;
    public GameObject overRemove;
    public GameObject SeldarioBunner;

    public GameObject Restore;

    /// <summary>
    /// Guards the subscription to RequestServer.OnHttpRequestVerification so it happens only once
    /// per instance; a second += would run HandleOnHttpRequest twice per response and could grant
    /// items twice.
    /// </summary>
    bool _isRegisterVerificationHandler;

    void Start()
    {
        GameCenter.Auth();
        AndroidPluginManager.GetInstance().AndroidPluginPublicKey("YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");

        SeldarioBunner.SetActive(false);

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            SeldarioBunner.SetActive(false);


        }

        // Cleared here so the first completePurchaseItem call subscribes the verification handler.
        _isRegisterVerificationHandler = false;
    }

    private void onResetchievements()
    {
        GameCenter.ResetAllAchievementsTest();
    }

    void GameCenterLogin(string msg)
    {

    }

    /// <summary>
    /// Requests the exit UI by raising ChangeUI with UI_EXIT as the target scene; the string
    /// argument is not read.
    /// </summary>
    private void showExitPopup(string obj)
    {
        Singleton<GameData>.Instance.ChangeUI = true;
        Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_EXIT;
    }

    /// <summary>
    /// isChanged must be a string Convert.ToBoolean accepts, such as "true" or "False"; any other
    /// text throws FormatException. An empty daily mission list always rebuilds the missions for
    /// today.
    /// </summary>
    private void SetDifferentTime(string isChanged)
    {
        int nowDate = Singleton<GameData>.Instance.getNowDay();


        if(Singleton<UserData>.Instance.dailyMissionDataList.Count == 0)
        {
            Singleton<GameData>.Instance.initDailyMission(nowDate);
        }

        else
        {
            // When the flag is true, only today's date is saved as MISSION_DAILY_COMPLETE_DATE.
            // The missions themselves are left as they are.
            if(Convert.ToBoolean(isChanged))
            {
                Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.MISSION_DAILY_COMPLETE_DATE, nowDate.ToString());

                Singleton<SaveData>.Instance.updateSaveData();
            }


            else if(Singleton<UserData>.Instance.missionDailyCompleteDate < nowDate && Singleton<UserData>.Instance.isGetDailyMissionReward)
            {
                // Missions are rebuilt only when the last completion date is earlier than today
                // and the daily reward was already collected. For example, a completion date of 5
                // and today 6 with the reward taken causes a rebuild; an uncollected reward keeps
                // the old set.
                Singleton<GameData>.Instance.initDailyMission(nowDate);
            }
        }

        // Runs on every path, so missions become active and completion is rechecked even when
        // nothing was rebuilt.
        Singleton<GameData>.Instance.isActiveMission = true;
        Singleton<UserData>.Instance.checkIsCompleteMission();
    }

    private void isActiveViscuitAds(string isActive)
    {
        Singleton<UserData>.Instance.isActiveViscuitAds(Convert.ToBoolean(isActive));
    }

    private void completeViscuitAds(string msg)
    {
        // Only the exact text "ADS_COMPLETE" counts as success; any other message, including
        // different casing, is reported as false.
        if(msg == "ADS_COMPLETE")
        {
            Singleton<UserData>.Instance.completeViscuitAds(true);
        }

        else
        {
            Singleton<UserData>.Instance.completeViscuitAds(false);
        }
    }

    private void SetDeviceID(string deviceID)
    {
        Singleton<UserData>.Instance.uuid = deviceID;

        // isLoadTnk is set only by DeviceLanguages for Korean, so this Tnk setup happens only if
        // that message arrived earlier with Korean; otherwise the id is stored and nothing else
        // runs.
        if(Singleton<UserData>.Instance.isLoadTnk)
        {
            TnkAd.Plugin.Instance.setUserName(deviceID);
            TnkAd.Plugin.Instance.queryPublishState("tnkhandler_incentive");

            TnkAd.Plugin.Instance.showVideoCloseButton(false);
            TnkAd.Plugin.Instance.prepareVideoAd("infinitestairs_video", "tnkhandler_video");


            Debug.Log("TNK REQUEST INCENTIVE");
        }
        
    }

    private void SetValuePotion(string pID)
    {
        // The Contains check keeps the offerwall list free of duplicates, so repeated messages
        // change nothing after the first.
        if(!Singleton<GameData>.Instance.offerwallList.Contains(GameData.OFFERWALL_TYPE.VALUEPOTION))
        {
            Singleton<GameData>.Instance.offerwallList.Add(GameData.OFFERWALL_TYPE.VALUEPOTION);
            Singleton<GameData>.Instance.isLoadValuePotion = true;
        }
    }

    private void UpdateValuePotionGem(string gemCount)
    {
        int _gemCount = Convert.ToInt32(gemCount);
        Debug.Log("VALUEPOTION UPDATE POINT = " + _gemCount);

        // The reported value is a running total, not a delta. With a stored incentive of 30 and a
        // report of 50, 20 gems are added and 50 is stored. A report of 50 or lower adds nothing,
        // so repeats are harmless. Non-numeric text makes Convert.ToInt32 throw before any change.
        if (_gemCount > Singleton<UserData>.Instance.valuepotionIncentive)
        {
            int _gapGem = _gemCount - Singleton<UserData>.Instance.valuepotionIncentive;

            Debug.Log("VALUEPOTION UPDATE ADD COIN = " + _gapGem);
            Debug.Log("VALUEPOTION UPDATE INCENTIVE COIN = " + Singleton<UserData>.Instance.valuepotionIncentive);

            Singleton<UserData>.Instance.gemCount += _gapGem;
            Singleton<UserData>.Instance.updateGemCount();
            Singleton<UserData>.Instance.valuepotionIncentive = _gemCount;
            Singleton<UserData>.Instance.updateValuePotionIncentive();
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateGem();
        }
    }

    private void UpdateTapjoyCoin(string coinCount)
    {
        int _coinCount = Convert.ToInt32(coinCount);
        Debug.Log("TAPJOY UPDATE POINT = " + _coinCount);

        // Same total-minus-stored rule as the gem update, applied to coins and the Tapjoy
        // incentive.
        if (_coinCount > Singleton<UserData>.Instance.tapjoyIncentive)
        {
            int _gapCoin = _coinCount - Singleton<UserData>.Instance.tapjoyIncentive;

            Debug.Log("TAPJOY UPDATE ADD COIN = " + _gapCoin);
            Debug.Log("TAPJOY UPDATE INCENTIVE COIN = " + Singleton<UserData>.Instance.tapjoyIncentive);

            Singleton<UserData>.Instance.coinCount += _gapCoin;
            Singleton<UserData>.Instance.updateCoinCount();
            Singleton<UserData>.Instance.tapjoyIncentive = _coinCount;
            Singleton<UserData>.Instance.updateTapjoyIncentive();
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateCoin();
        }
    }

    private void SetTapjoy(string pID)
    {
        // UI refreshes and the load flag are applied only the first time Tapjoy is added to the
        // list.
        if(!Singleton<GameData>.Instance.offerwallList.Contains(GameData.OFFERWALL_TYPE.TAPJOY))
        {
            Singleton<GameData>.Instance.offerwallList.Add(GameData.OFFERWALL_TYPE.TAPJOY);
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateActiveOfferwall();
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateCoinBg();
            Singleton<GameData>.Instance.isLoadTapjoy = true;
        }
    }

    private void SetUnityAdsID(string pID)
    {
        // Initializes Unity Ads with the received id when coins are needed; otherwise unityAdsMax
        // is set to 999 instead.
        if (isNeedCoin())
        {
            Debug.Log("SET UNITY ADS ID = " + pID);
            UnityEngine.Advertisements.Advertisement.Initialize(pID);
        }
        else
        {
            Debug.Log("NO NEED COIN");
            Singleton<GameData>.Instance.unityAdsMax = 999;
        }
        
    }

    void StopSound(string name)
    {
        // Background music is touched only while the Music setting is on, so a muted game stays
        // silent on resume.
        if (Singleton<GameData>.Instance.Music)
        {
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().stopBGM();
        }
    }

    void ResumeSound(string name)
    {
        if (Singleton<GameData>.Instance.Music)
        {
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().playBGM();
        }
    }

    /// <summary>
    /// Shows the localized failure message and closes the shop's connecting panel; the product id
    /// is not read.
    /// </summary>
    void failedPurchaseItem(string pID)
    {
        AndroidPluginManager.GetInstance().AndroidMessageBoxWithLanguage(Singleton<LanguageMgr>.Instance.LanguageType, GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_FAILED);

        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().GemShopUI.GetComponent<GemShopManager>().hideConnectPanel();
    }

    void completePurchaseItem(string resultData)
    {
        // Subscribes lazily on the first purchase rather than in Start.
        if (!_isRegisterVerificationHandler)
        {
            Singleton<RequestServer>.Instance.OnHttpRequestVerification += HandleOnHttpRequest;
            _isRegisterVerificationHandler = true;
        }

        // The JSON must carry itemIndex, receipt1 and receipt2; receipt1 and receipt2 are sent as
        // the signed data and the signature.
        JsonData data = JsonMapper.ToObject(resultData);

        Debug.Log("INAPP RESULT DATA = " + resultData);

        int itemIndex = Convert.ToInt32(data["itemIndex"].ToString());
        string signData = data["receipt1"].ToString();
        string signature = data["receipt2"].ToString();


        Debug.Log("INAPP ITEMINDEX = " + itemIndex + "   SIGNDATA = " + signData + "   SIGNATURE = " + signature);

        int sendRequestID = Singleton<RequestServer>.Instance.requestInappReceipt(itemIndex, signData, signature);

        // Starts the eight-second timeout for this request id; if it runs out, _stopVerification
        // closes the panel and may report failure.
        StartCoroutine(checkConnectTime(8f, sendRequestID));
    }

    #region CHECK CONNECT TIMEOUT
    /// <summary>
    /// Decides whether to show a failure message after the timeout. It checks the entry at
    /// verificationRequestID - 1; if that entry is marked provided, it returns silently after
    /// closing the panel.
    /// </summary>
    void _stopVerification(int requestID)
    {
        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().GemShopUI.GetComponent<GemShopManager>().hideConnectPanel();

        int requestID2 = Singleton<RequestServer>.Instance.verificationRequestID - 1;
        if (Singleton<RequestServer>.Instance.isProvideDic.ContainsKey(requestID2) && Singleton<RequestServer>.Instance.isProvideDic[requestID2])
        {
            return;
        }

        AndroidPluginManager.GetInstance().AndroidMessageBoxWithLanguage(Singleton<LanguageMgr>.Instance.LanguageType, GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_FAILED);
    }

    /// <summary>
    /// Adds Time.deltaTime after each fixed-update wait and calls _stopVerification once the total
    /// reaches fTime, then ends.
    /// </summary>
    IEnumerator checkConnectTime(float fTime, int requestID)
    {
        float nowTime = 0f;

        while (true)
        {
            if (nowTime >= fTime)
            {
                _stopVerification(requestID);
                break;
            }

            nowTime += Time.deltaTime;

            yield return new WaitForFixedUpdate();
        }
    }
    #endregion
    void _provideItem(int requestID, GameData.ITEM_ID itemID)
    {
        // If the id is already marked true, nothing is granted. If it is marked false, it is
        // flipped to true before granting. If it is absent, the grant proceeds without recording
        // the id.
        if (Singleton<RequestServer>.Instance.isProvideDic.ContainsKey(requestID))
        {
            if (Singleton<RequestServer>.Instance.isProvideDic[requestID])
            {
                return;
            }

            else
            {
                Singleton<RequestServer>.Instance.isProvideDic[requestID] = true;
            }
        }

        Debug.Log("INAPP PROVIDE ITEM = " + itemID);

        if (itemID == GameData.ITEM_ID.INIT_MISSION)
        {
            Singleton<UserData>.Instance.initMission();
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MissionUI.GetComponent<MissionManager>().updateMissionPopup();
        }

        else
        {
            // Ids other than GEM_01 to GEM_03 leave _gem at 0, so the count is unchanged but the
            // completion message is still shown.
            int _gem = 0;
            if (itemID == GameData.ITEM_ID.GEM_01)
                _gem = Singleton<GameData>.Instance.SHOP_GEM_1;
            else if (itemID == GameData.ITEM_ID.GEM_02)
                _gem = Singleton<GameData>.Instance.SHOP_GEM_2;
            else if (itemID == GameData.ITEM_ID.GEM_03)
                _gem = Singleton<GameData>.Instance.SHOP_GEM_3;

            Singleton<UserData>.Instance.gemCount += _gem;
            Singleton<UserData>.Instance.updateGemCount();
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateGem();

            // Also writes the new total straight into the open shop's label, since updateGem
            // refreshes a separate display.
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().GemShopUI.GetComponent<GemShopManager>().gemLabel.text = Singleton<UserData>.Instance.gemCount.ToString();

            Debug.Log("INAPP ADD GEM");
        }

        AndroidPluginManager.GetInstance().AndroidMessageBoxWithLanguage(Singleton<LanguageMgr>.Instance.LanguageType, GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_COMPLETE);
    }

    void HandleOnHttpRequest(int id, string resData)
    {

        StopCoroutine("checkConnectTime");

        Debug.Log("INAPP RESPONSE DATA = " + resData);

        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().GemShopUI.GetComponent<GemShopManager>().hideConnectPanel();

        // An empty response counts as a failed purchase. The id is marked as provided so no later
        // response can grant it.
        if (resData == string.Empty)
        {
            Singleton<RequestServer>.Instance.isProvideDic[id] = true;

            AndroidPluginManager.GetInstance().AndroidMessageBoxWithLanguage(Singleton<LanguageMgr>.Instance.LanguageType, GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_FAILED);
        }

        else
        {

            JsonData jsonData = JsonMapper.ToObject(resData);

            // The server's "error" value must be exactly -1 to approve; any other number marks the
            // id as settled and reports failure.
            int isProvidable = Convert.ToInt32(jsonData["error"].ToString());

            if (isProvidable != -1)
            {
                Singleton<RequestServer>.Instance.isProvideDic[id] = true;

                AndroidPluginManager.GetInstance().AndroidMessageBoxWithLanguage(Singleton<LanguageMgr>.Instance.LanguageType, GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_FAILED);
            }

            else
            {
                int itemIndex = Convert.ToInt32(jsonData["itemIndex"].ToString());

                // itemIndex is cast directly to ITEM_ID, so server indices must match the enum's
                // numeric values.
                GameData.ITEM_ID itemID = (GameData.ITEM_ID)itemIndex;

                _provideItem(id, itemID);
            }
        }
    }

    private bool isNeedCoin()
    {
        return true;
    }

    /// <summary>
    /// Sets the game counter to one below adsMaxCount and adds 15 to startTime.
    /// </summary>
    private void reloadInterstitial(string message)
    {
        Debug.Log("RELOAD INTERSTITIAL");

        Singleton<GameData>.Instance.nGameCount = Singleton<GameData>.Instance.adsMaxCount - 1;
        Singleton<GameData>.Instance.startTime += 15f;
    }

    private void UnlockPet(string petID)
    {
        if(!Singleton<GameData>.Instance.getIsUnlockPet(GameData.PET_ID.PET_RAIKY))
        {
            // Writes the entry for PET_RAIKY regardless of the petID argument, then serializes the
            // whole dictionary into USER_PET and saves it.
            Singleton<UserData>.Instance.petDictionary[GameData.PET_ID.PET_RAIKY] = "1/0";
            Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.USER_PET, Singleton<SaveData>.Instance.getDictionaryToString(Singleton<UserData>.Instance.petDictionary));
            Singleton<SaveData>.Instance.updateSaveData();

            if(Singleton<GameData>.Instance.UIScene == GameData.UI_SCENE.UI_PET_SHOP)
            {
                // The pet shop selection is refreshed only when that screen is open.
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().PetShopUI.GetComponent<PetShopManager>().selectedPet(GameData.PET_ID.PET_RAIKY);
            }
        }
    }

    private void networkConnect(string isConnect)
    {
        // Only the exact text "false" acts; any other message, including "true", leaves the flag
        // unchanged.
        if(isConnect == "false")
        {
            Singleton<GameData>.Instance.isConnectedNetwork = false;


            // In REALTIME mode the player is also disconnected and marked as having left.
            if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME)
            {
                GPGSManager.getInstance().DisconnectPlayer();
                GPGSManager.getInstance().isLeftPlayer = true;
            }

            Debug.Log("GPGS IS DISCONNECTED");
        }
    }

    private void ChangeTime(string time)
    {
        Debug.Log("CHANGE TIME = " + time);
    }

    private void DeviceLanguages(string language)
    {
        Debug.Log("******************* DeviceLanguages");
        Debug.Log("Language : " + language);

        Singleton<LanguageMgr>.Instance.AppLanguageType(language);

        Singleton<LanguageMgr>.Instance.LanguageText();

        // Swaps the title and banner sprites to the names LanguageMgr returns for the newly set
        // language.
        Title.transform.GetComponent<UISprite>().spriteName = Singleton<LanguageMgr>.Instance.LanguageMainTitleString(Singleton<LanguageMgr>.Instance.LanguageType);

        SeldarioBunner.GetComponent<UISprite>().spriteName = Singleton<LanguageMgr>.Instance.LanguageBunnerString(Singleton<LanguageMgr>.Instance.LanguageType);

        // All three load flags are cleared before the language check, so a non-Korean language
        // leaves Tnk off.
        Singleton<UserData>.Instance.isLoadInterstitial = false;
        Singleton<UserData>.Instance.isLoadInterstitialPopup = false;
        Singleton<UserData>.Instance.isLoadTnk = false;

        // Only Korean prepares the three Tnk interstitial placements and enables isLoadTnk, which
        // SetDeviceID depends on.
        if(Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
        {
            TnkAd.Plugin.Instance.prepareInterstitialAd("infinitestairs_start", "tnkhandler_start");
            TnkAd.Plugin.Instance.prepareInterstitialAd("infinitestairs_interstitial", "tnkhandler_interstitial");
            TnkAd.Plugin.Instance.prepareInterstitialAd("infinitestairs_close", "tnkhandler_close");
            Singleton<UserData>.Instance.isLoadTnk = true;
            Debug.Log("TNK IS LOADED");
        }

    }

    private void SetCountryCode(string countryCode)
    {
        Singleton<UserData>.Instance.countryCode = countryCode;
        Debug.Log("COUNTRY CODE = " + countryCode);
    }

    private void isRemoveAdMop(string message)
    {
    }

    private void isInAppRemoveAds(string message)
    {
    }

    /// <summary>
    /// The price is the base amount plus a percentage bonus. For example, ITEM_COIN_1 = 100 and
    /// ITEM_COIN_BONUS_1 = 20 give 100 + 100 * 0.2 = 120. Dividing by 100f keeps the percentage
    /// fractional before Convert.ToInt32 rounds the result.
    /// </summary>
    private void completeBuyCoin(string itemIndex)
    {
        int _itemIndex = Convert.ToInt32(itemIndex);

        int _coin = 0;
        if (_itemIndex == 1)
            _coin = Convert.ToInt32(Singleton<GameData>.Instance.ITEM_COIN_1 + Singleton<GameData>.Instance.ITEM_COIN_1 * (Singleton<GameData>.Instance.ITEM_COIN_BONUS_1 / 100f));
        else if (_itemIndex == 2)
            _coin = Convert.ToInt32(Singleton<GameData>.Instance.ITEM_COIN_2 + Singleton<GameData>.Instance.ITEM_COIN_2 * (Singleton<GameData>.Instance.ITEM_COIN_BONUS_2 / 100f));
        else if (_itemIndex == 3)
            _coin = Convert.ToInt32(Singleton<GameData>.Instance.ITEM_COIN_3 + Singleton<GameData>.Instance.ITEM_COIN_3 * (Singleton<GameData>.Instance.ITEM_COIN_BONUS_3 / 100f));

        // Indices other than 1, 2 or 3 leave _coin at 0, so nothing is added or refreshed.
        if (_coin > 0)
        {
            Singleton<UserData>.Instance.coinCount += _coin;
            Singleton<UserData>.Instance.updateCoinCount();
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateCoin();
        }


    }

    
}
