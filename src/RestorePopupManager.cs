/*
 * Asks whether to restore saved data, ignoring both buttons until just over one second of frame
 * time has passed. Yes hides the popup and loads the save through GPGSGameSave. No stores the
 * current player's ID in SaveData, writes it, and hides the popup.
 */
using UnityEngine;

public class RestorePopupManager : MonoBehaviour {
    private float _nowTime;
    private bool _isInputButton;

    public UILabel restoreLabel;

    private void Start() {
        restoreLabel.text = Singleton<LanguageMgr>.Instance.getRestorePopup();
    }

    private void Update() {
        if( !_isInputButton ) {
            // The check runs before this frame's time is added, so the buttons unlock on the frame
            // after the total passes 1 second.
            if( _nowTime > 1f ) {
                _isInputButton = true;
            }
            _nowTime += Time.deltaTime;
        }
    }

    public void onSelectYesButton() {
        if( !_isInputButton ) {
            return;
        }

        gameObject.SetActive( false );
        GPGSGameSave.getInstance().loadGameData();
    }

    public void onSelectNoButton() {
        if( !_isInputButton ) {
            return;
        }
        
        Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.GPGS_USER_ID, GPGSManager.getInstance().playerInfo.userID );
        Singleton<SaveData>.Instance.updateSaveData();
        gameObject.SetActive( false );
    }
}
