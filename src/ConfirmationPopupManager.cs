/*
 * Sets the purchase popup's text sprite to "ui_popup_buy_" plus the current language code, so each
 * language needs a matching sprite.
 */
using UnityEngine;

public class ConfirmationPopupManager : MonoBehaviour {

    public UISprite popupText;

	// Use this for initialization
	void Start () {
	    string languageCode = Singleton<LanguageMgr>.Instance.getLanguageCode();
        string spriteName = "ui_popup_buy_" + languageCode;

        popupText.spriteName = spriteName;
	}
}
