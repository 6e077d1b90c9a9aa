/*
 * Fills the lock popup for a locked mode or map. It shows that type's icon, reads the unlock
 * threshold from UISpriteMgr, and draws the player's total score against it as a gauge and a
 * "score/needed" label. Closing the popup hides it and clears GameData's lock-popup flag.
 */
using UnityEngine;

public class PopupLockManager : MonoBehaviour {

    public UISprite popupLockIconMode;
    public UISprite popupLockIconMap;
    public UISprite popupLockText;
    public UILabel popupLockTotalLabel;
    public UISprite popupLockGauge;
    public UILabel popupLockGaugeLabel;


    private void Start() {

    }

    public void initPopup( PopupLockManager.POPUP_LOCK_TYPE type ) {
        int needScore = 0;

        // Both icons are hidden first, so only the icon for the requested type stays visible.
        popupLockIconMap.enabled = false;
        popupLockIconMode.enabled = false;

        if( type == PopupLockManager.POPUP_LOCK_TYPE.MODE ) {
            needScore = Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MODE_UNLOCK_COUNT;
            popupLockIconMode.enabled = true;
        } else if( type == PopupLockManager.POPUP_LOCK_TYPE.MAP ) {
            needScore = Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MAP_UNLOCK_COUNT;
            popupLockIconMap.enabled = true;
        }

        // Score over threshold, e.g. 40 of 100 gives 0.4; 150 of 100 gives 1.5, which is capped to
        // 1 below so the gauge shows full.
        float fillAmount = ( float )Singleton<UserData>.Instance.TotalScore / ( float )needScore;

        if( fillAmount >= 1f ) {
            fillAmount = 1f;
        }

        popupLockGauge.fillAmount = fillAmount;
        popupLockTotalLabel.text = needScore.ToString();
        // With a score of 150 and a threshold of 100, the label reads "150/100", since only the
        // gauge fill is capped.
        string lockMessage = Singleton<UserData>.Instance.TotalScore.ToString() + '/' + needScore.ToString();
        popupLockGaugeLabel.text = lockMessage;

        // The lock text sprite name is the fixed prefix plus the current language code.
        string spriteName = "ui_lock_text_" + Singleton<LanguageMgr>.Instance.getLanguageCode();
        popupLockText.spriteName = spriteName;
    }

    public void onExitPopup() {
        gameObject.SetActive( false );
        Singleton<GameData>.Instance.isActiveLockPopup = false;
    }

    public enum POPUP_LOCK_TYPE {
        MODE,
        MAP
    }
}
