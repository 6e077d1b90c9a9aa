/*
 * Bridges Unity game code to the Android host activity. Awake reads UnityPlayer's static
 * currentActivity once, and most wrappers then call a Java method on that object by name through
 * AndroidJavaObject.Call, passing their arguments in order. Enum arguments cross either as decimal
 * strings or as raw ints, depending on the method. The achievement and leaderboard methods skip
 * the activity and go to GPGSManager, with the leaderboard choice driven by
 * GameData.Instance.SelectMode. GetInstance creates the component lazily, and the static jc and
 * strLog are shared by every instance.
 */
using UnityEngine;
using System;

public class AndroidPluginManager : MonoBehaviour 
{
#region Variables
    /// <summary>
    /// Target of every Call in this class; it is null until Awake runs, so wrappers used earlier
    /// throw.
    /// </summary>
    private AndroidJavaObject _activity;

    /// <summary>
    /// Static handle to UnityPlayer's Java class; each Awake, on any instance, replaces it.
    /// </summary>
    public static AndroidJavaClass jc;
    /// <summary>
    /// Holds the last string given to SetLog, shared by all instances.
    /// </summary>
    public static string strLog = string.Empty;

    private static AndroidPluginManager _instance = null;
    /// <summary>
    /// Builds a GameObject holding this component on first use. Unity runs Awake inside
    /// AddComponent, so the returned instance already has _activity set. Awake never assigns
    /// _instance, so a copy placed in a scene is not the one returned here.
    /// </summary>
    public static AndroidPluginManager GetInstance()
    {
        if (_instance == null)
        {
            GameObject obj = new GameObject("AndroidPluginManager");
            _instance = obj.AddComponent<AndroidPluginManager>();
        }

        return _instance;
    }

#endregion

    void Awake ()
    {
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // Read once here; later calls reuse this reference rather than querying UnityPlayer again.
        _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
    }

    public void AndroidQuickGame()             { _activity.Call("AndroidQuickGame"); } 
    public void AndroidShowCloseAd() { _activity.Call("AndroidShowCloseAd"); }

    public void AndroidPluginShare(string strMessage, int nCharacter)
    {
        // The Java method is named AndroidShare and must accept a string then an int, in that
        // order.
        _activity.Call("AndroidShare", strMessage, nCharacter); 
    } 

    public void AndroidSendAnalyticsEvent(string category, string action, string label)
    {
        _activity.Call("AndroidSendAnalyticsEvent", category, action, label); 
    } 

    public void AndroidIsActiveViscuitAds()             { _activity.Call("AndroidIsActiveViscuitAds"); } 
    public void AndroidShowViscuitAds()                 { _activity.Call("AndroidShowViscuitAds");     } 
    public void AndroidPluginInApp(string id)           { _activity.Call("AndroidInApp", id);          } 
    public void AndroidPluginPublicKey(string str)      { _activity.Call("AndroidPublicKey", str);     } 

    public void AndroidShowOfferWall()
    {
        _activity.Call("AndroidShowOfferWall");                     
    }

    /// <summary>
    /// Sends string.Empty as its single argument, so the Java side must take one string parameter.
    /// </summary>
    public void AndroidUpdateProvidedPet() { _activity.Call("AndroidUpdateProvidedPet", string.Empty); }

    // 이메일 보내기
    public void AndroidSendEmail()                      { _activity.Call("AndroidSendEmail", string.Empty);} 
    public void AndroidInviteUser()                     
    {
        // The string "-1" suppresses the call entirely; any other code is forwarded as is.
        if(UserData.Instance.inviteCode != "-1")
            _activity.Call("AndroidInviteUser", UserData.Instance.inviteCode);
    } 
    public void AndroidMessageBox(GameData.MESSAGE_TYPE messageType)
    {
        // The enum crosses as a decimal string: a member whose value is 3 arrives in Java as "3".
        _activity.Call("AndroidMessageBox", Convert.ToInt32(messageType).ToString());
    }

    public void AndroidMessageBoxWithLanguage(LanguageMgr.LANGUAGE_TYPE languageType, GameData.TRANSLATE_MESSAGE_TYPE messageType)
    {
        // Both enums become decimal strings, sent language first and message second.
        _activity.Call("AndroidMessageBoxWithLanguage", Convert.ToInt32(languageType).ToString(), Convert.ToInt32(messageType).ToString());
    }

    public void AndroidMessageBoxWithEvent(LanguageMgr.LANGUAGE_TYPE languageType, GameData.EVENT_MESSAGE_TYPE messageType)
    {
        _activity.Call("AndroidMessageBoxWithEvent", Convert.ToInt32(languageType).ToString(), Convert.ToInt32(messageType).ToString());
    }

    // 페이스북
    public void AndroidPluginFaceBook(string _picUrl, string _appUrl, string _name, string _caption, string _description)     
    {
        // All five strings are passed positionally, so their order must match the Java signature.
        _activity.Call("AndroidFaceBook", _picUrl, _appUrl, _name, _caption, _description); 
    }

    // 리뷰 남기기 페이지 이동
    public void AndroidPluginReview()                  { _activity.Call("AndroidReview");                               }
    public void AndroidPluginMoveCollaborationPage()                  { _activity.Call("AndroidMoveCollaborationPage");                               }
    // 스토어 정보 갱신
    public void AndroidPluginRestore()                 { _activity.Call("AndroidRestore");                              } 

    public void CallAndroid(string strMessage)
    {
    } 

    public  void AndroidPluginShowInterstitial()                                    { _activity.Call("AndroidShowInterstitial");                       }
    public void AndroidPluginShowInMobiInterstitial()                               { _activity.Call("AndroidShowInMobiInterstitial");                 }
    public void AndroidPluginShowValuepotionInterstitial()                          { _activity.Call("AndroidShowValuepotionInterstitial"); }

    // Android Log
    public void SetLog(string _strLog)
    { 
        // This logs the value being replaced, because strLog is assigned only on the next line.
        Debug.Log("Set UnityLog : " + strLog);
        strLog = _strLog;
    }

    public void AndroidPluginShowTapjoyOfferwall()                                  { _activity.Call("AndroidShowTapjoyOfferwall"); }
    public void AndroidPluginShowValuePotionOfferwall()                             { _activity.Call("AndroidOpenValuepotionOfferwall"); }
    public void AndroidPluginBuyItem(GameData.ITEM_ID itemID)
    {
        // The selection is stored before the Java call, so GameData already holds this item when
        // the purchase starts.
        GameData.Instance.selectedItemID = itemID;
        // Unlike the message-box methods, the enum crosses here as a raw int rather than a string.
        _activity.Call("AndroidBuyItem", (int)itemID);
    }

    public void AndroidPluginShowAchievements()
    {
        // The achievement and leaderboard UIs come from GPGSManager, not from the activity.
        GPGSManager.getInstance().showAchievementUI();
    }
    
    public void AndroidPluginShowLeaderboard()
    {
        GPGSManager.getInstance().showLeaderboardUI();
    }    
    
    /// <summary>
    /// The NORMAL board receives the score in every mode but time attack; the selected mode's
    /// board gets it as well, so in NORMAL or any unlisted mode the score is posted to NORMAL twice.
    /// </summary>
    public void AndroidPluginSetLeaderboard(int score)                                          
    {
        // Every mode but time attack (whose score is a time) also posts to the stairs board.
        if(GameData.Instance.SelectMode != GameData.MODE_ID.TIME_ATTACK)
            GPGSManager.getInstance().setScore(GameData.MODE_ID.NORMAL, score);
        
        // Time-attack scores are scaled by ten before posting, so a score of 42 is sent as 420.
        if(GameData.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK)
        {
            GPGSManager.getInstance().setScore(GameData.MODE_ID.TIME_ATTACK, score * 10);
        }
        else if(GameData.Instance.SelectMode == GameData.MODE_ID.WAVE)
        {
            GPGSManager.getInstance().setScore(GameData.MODE_ID.WAVE, score);
        }
        else if(GameData.Instance.SelectMode == GameData.MODE_ID.THIEF)
        {
            GPGSManager.getInstance().setScore(GameData.MODE_ID.THIEF, score);
        }
        else if(GameData.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT)
        {
            GPGSManager.getInstance().setScore(GameData.MODE_ID.MEGAVOLT, score);
        }
        else if(GameData.Instance.SelectMode == GameData.MODE_ID.HARD)
        {
            GPGSManager.getInstance().setScore(GameData.MODE_ID.HARD, score);
        }
        else
        {
            GPGSManager.getInstance().setScore(GameData.MODE_ID.NORMAL, score);
        }
    }
    
    public void AndroidPluginSetAchievement(string achID)                                       
    {
        GPGSManager.getInstance().setAchievement(achID);
        GPGSManager.getInstance().setAchievement(achID);
    }

    /// <summary>
    /// Forwards the exit request to the activity's AndroidExit method.
    /// </summary>
    public void AndroidPluginExit() { _activity.Call("AndroidExit"); }
}
