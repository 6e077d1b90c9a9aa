/*
 * Handles the answers on the quit popup.
 */
using UnityEngine;

public class ExitManager : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
    }

    public void showExitPopup()
    {
    }

    public void onSelectYesButton()
    {
        // When the save check is set and a user ID is known, the app switches to the restore popup
        // and saves instead of quitting; otherwise it quits at once.
        if (GPGSGameSave.getInstance().isCheckSaveVersion
            && GPGSManager.getInstance().playerInfo.userID != string.Empty)
        {
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().ExitUI.SetActive(false);
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().RestoreUI.SetActive(true);
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().RestoreUI.GetComponent<RestoreManager>().showClosePopup();
            GPGSGameSave.getInstance().saveGame(Singleton<SaveData>.Instance.getSaveData(), default(System.TimeSpan), Singleton<UserData>.Instance.saveVersion);
        }
        else
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// No loads an interstitial ad if none is loaded yet, then returns to the start scene.
    /// </summary>
    public void onSelectNoButton()
    {
        if (Singleton<UserData>.Instance.isLoadInterstitial == false)
            TnkAd.Plugin.Instance.prepareInterstitialAd("infinitestairs_close", "tnkhandler_close");

        Singleton<GameData>.Instance.ChangeUI = true;
        Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;
    }
}
