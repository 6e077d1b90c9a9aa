/*
 * Runs the invite popup. Opening it asks the server for the player's invite code and invite count.
 * A code typed on the on-screen keyboard is sent to the server to redeem another player's invite.
 * Replies arrive asynchronously at the two handlers subscribed in Start, which update the panel,
 * UserData and save data or show an Android message box. Keyboard input is polled from Update
 * while _isOpenKeyboard is set, so entering a code spans several frames.
 */
using UnityEngine;
using System;

using LitJson;


public class InviteManager : MonoBehaviour
{
    public GameObject invitePanel;
    public UILabel inviteCodeLabel;
    public UISprite inviteCountSprite;

    /// <summary>
    /// Set by openInsertCode so the whole invite popup closes once the typed code has been handled;
    /// onInsertCodeButton alone leaves it false.
    /// </summary>
    private bool _isInsertCode;
    private int _inviteUpdate;
    private bool _isOpenKeyboard;
    private string _inputText;
    private TouchScreenKeyboard _keyboard;

	// Use this for initialization
	void Start ()
    {
        _isInsertCode = false;

        // Server replies arrive only through these events, so they must be subscribed before
        // openInvite or a code submission sends a request.
        Singleton<RequestServer>.Instance.OnHttpRequestInviteCount += HandleOnHttpRequestInviteCount;
        Singleton<RequestServer>.Instance.OnHttpRequestInviteUser += HandleOnHttpRequestInviteUser;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (_isOpenKeyboard)
        {
            _openKeyboard();
        }
	}

    public void onInsertCodeButton()
    {
        if (_isOpenKeyboard == false)
        {
            _keyboard = TouchScreenKeyboard.Open("");

            _isOpenKeyboard = true;
        }
    }

    public void onInviteUserButton()
    {
        AndroidPluginManager.GetInstance().AndroidInviteUser();
    }

    private void _openKeyboard()
    {
        if (_keyboard.done)
        {
            _inputText = _keyboard.text;

            _isOpenKeyboard = false;

            // Upper-casing lets a code typed in lower case match, e.g. "ab12cd34" is compared and
            // sent as "AB12CD34".
            _inputText = _inputText.ToUpper();

            // Only exactly 8 characters are checked and sent; any other length, including an empty
            // entry, shows the length error without a request.
            if (_inputText.Length == 8)
            {
                // The player's own code is refused locally; this return also skips the
                // _isInsertCode step below, so the popup stays open in that case.
                if (_inputText == Singleton<UserData>.Instance.inviteCode)
                {
                    AndroidPluginManager.GetInstance().AndroidMessageBox(GameData.MESSAGE_TYPE.INVITE_ERROR_MY_CODE);

                    return;
                }

                // The connecting panel stays up until HandleOnHttpRequestInviteUser hides it on
                // each of its outcomes.
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().ConnectPanel.SetActive(true);

                Singleton<RequestServer>.Instance.requestInviteUser(Singleton<UserData>.Instance.uuid, _inputText);
            }
            else
            {
                AndroidPluginManager.GetInstance().AndroidMessageBox(GameData.MESSAGE_TYPE.INVITE_ERROR_CODE_LENGTH);
            }


            // After an entry started from openInsertCode, the popup closes whether the code was
            // sent or rejected for its length.
            if (_isInsertCode == true)
            {
                onExitInvite();

                _isInsertCode = false;
            }
        }
    }

    public void onExitInvite()
    {
        invitePanel.SetActive(false);

        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().isOpenInvitePopup = false;
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().invitePopup.SetActive(false);
    }

    public void openInvite()
    {
        // Only sends the request; the panel is shown in HandleOnHttpRequestInviteCount after a
        // successful reply, so nothing appears on a network or server error.
        Singleton<RequestServer>.Instance.requestInviteCount(Singleton<UserData>.Instance.uuid, Singleton<UserData>.Instance.inviteCode);
    }

    public void openInsertCode()
    {
        _isInsertCode = true;

        onInsertCodeButton();
    }

    private void HandleOnHttpRequestInviteCount(int id, string resData)
    {
        if (resData == string.Empty)
        {
            Debug.Log("INVITE RESPONSE NETWORK ERROR");

            onExitInvite();

            AndroidPluginManager.GetInstance().AndroidMessageBox(GameData.MESSAGE_TYPE.NETWORK_ERROR);

            return;
        }
 
        JsonData jd = JsonMapper.ToObject(resData);
        // The server reports success with error equal to -1; any other value is treated as a
        // failure.
        int errCode = Convert.ToInt32(jd["error"].ToString());

        // 서버 ERROR
        if (errCode != -1)
        {
            Debug.Log("INVITE RESPONSE ERROR");

            AndroidPluginManager.GetInstance().AndroidMessageBox(GameData.MESSAGE_TYPE.INVITE_ERROR);

            onExitInvite();

            return;
        }

        // 서버 SUCCESS
        Debug.Log("INVITE RESPONSE SUCCESS");

        // 초대코드  &  초대횟수
        string code = jd["invite_code"].ToString();
        int count = Convert.ToInt32(jd["invite_count"].ToString());

        invitePanel.SetActive(true);

        Singleton<UserData>.Instance.inviteCode = code;
        
        inviteCodeLabel.text = code;

        // The count picks one of three sprites: 0, 1 and 2 map to ui_invite_count_1, _2 and _3.
        // Any other value, such as 3, shows the character unlock popup and closes the invite popup
        // instead.
        if (count == 0)
        {
            inviteCountSprite.spriteName = "ui_invite_count_1";
        }
        else if (count == 1)
        {
            inviteCountSprite.spriteName = "ui_invite_count_2";
        }
        else if (count == 2)
        {
            inviteCountSprite.spriteName = "ui_invite_count_3";
        }
        else
        {
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().showShopCharacterUnlockPopup();
            onExitInvite();
        }

        // The code from the server replaces the stored one and is written to save data, so later
        // self-code checks in _openKeyboard compare against it.
        Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.INVITE_CODE, Singleton<UserData>.Instance.inviteCode);
        Singleton<SaveData>.Instance.updateSaveData();
        

        Debug.Log("INVITE CODE = " + code + "   COUNT = " + count);
    }

    private void HandleOnHttpRequestInviteUser(int id, string resData)
    {
        if (resData == string.Empty)
        {
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().ConnectPanel.SetActive(false);

            AndroidPluginManager.GetInstance().AndroidMessageBox(GameData.MESSAGE_TYPE.NETWORK_ERROR);

            return;
        }


        JsonData jd_invite_user = JsonMapper.ToObject(resData);
        int inviteErr = Convert.ToInt32(jd_invite_user["error"].ToString());

        if (inviteErr != -1)
        {
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().ConnectPanel.SetActive(false);

            // 초대코드 확인후 에러
            AndroidPluginManager.GetInstance().AndroidMessageBox(GameData.MESSAGE_TYPE.INVITE_ERROR);
            
            return;
        }


        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().ConnectPanel.SetActive(false);

        AndroidPluginManager.GetInstance().AndroidMessageBox(GameData.MESSAGE_TYPE.INVITE_SUCCESS);
    }
}
