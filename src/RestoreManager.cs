/*
 * Switches the restore/save popup between its displays, picking Korean assets when LanguageMgr
 * reports Korean and English assets for every other language. showClosePopup shows only the saving
 * text. showRestorePopup shows the background with the restore-complete text. runRestoreText hides
 * the background and plays the localized restore animation.
 */
using UnityEngine;

public class RestoreManager : MonoBehaviour {
    public GameObject restoreAnimation;
    public GameObject restoreBg;
    public GameObject restoreText;
    public GameObject savingText;

    public void showClosePopup() {
        savingText.SetActive( true );
        if( Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN ) {
            savingText.GetComponent<UISprite>().spriteName = "ui_saving_kr";
        } else {
            savingText.GetComponent<UISprite>().spriteName = "ui_saving_en";
        }

        restoreAnimation.SetActive( false );
        restoreBg.SetActive( false );
    }

    public void runRestoreText() {
        restoreBg.SetActive( false );
        if( Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN ) {
            // The clip is played on the animator, but restoreAnimation is not activated here, so
            // it runs only if that object is already active.
            restoreAnimation.GetComponent<tk2dSpriteAnimator>().Play( "restore_kr" );
        } else {
            restoreAnimation.GetComponent<tk2dSpriteAnimator>().Play( "restore_en" );
        }
    }

    public void showRestorePopup() {
        restoreAnimation.SetActive( false );
        restoreBg.SetActive( true );
        if( Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN ) {
            restoreText.GetComponent<UISprite>().spriteName = "ui_restore_kr_complete";
        } else {
            restoreText.GetComponent<UISprite>().spriteName = "ui_restore_en_complete";
        }
    }

    public void onOkButton() {
        // The OK button ends the application instead of returning to the game.
        Application.Quit();
    }
}
