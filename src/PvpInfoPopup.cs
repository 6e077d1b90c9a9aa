/*
 * Shows the PvP matching popup. updatePopup fills in the local player and a waiting spinner,
 * enemyInsertRoom marks an opponent as arriving, and completeEnemyMatching fills in the opponent.
 * After a match, Update counts 1.5 seconds and then sets the GPGS request state to INIT_GAME every
 * frame until stopMatching clears the flag and hides the popup.
 */
using UnityEngine;

public class PvpInfoPopup : MonoBehaviour
{
	public UISprite playerIconSprite;
    public GameObject playerLevelIcon;
	public UILabel playerNameLabel;
	public UILabel playerWinLabel;
	public UISprite enemyIconSprite;
    public GameObject enemyLevelIcon;
    public GameObject enemyWinSprite;
	public UILabel enemyNameLabel;
	public UILabel enemyWinLabel;
	
	public GameObject enemyShadowIcon;
	public GameObject descriptionLabel;
	public GameObject matchingAnimation;
    public GameObject matchTitle;
    public GameObject pvpPanel;
    public GameObject pvpFriendPanel;
    public UILabel pvpFriendRoomNameLabel;
    
    public GameObject exitButton;

    private float _nowTime;
    private bool _isShowMatchPanel;
    private bool _isActivePvpPanel;
    
    readonly float MATCH_PANEL_SHOW_TIME = 1.5f;
    
    public bool isActivePvpPanel
    {
        get { return _isActivePvpPanel; }
    }
    
    void Update()
    {
        if (!_isShowMatchPanel)
            return;

        if (_nowTime >= MATCH_PANEL_SHOW_TIME)
        {
            _closePanel();
        }
        
        _nowTime += Time.deltaTime;
    }

    /// <summary>
    /// Leaving only disconnects from GPGS; the popup itself is not hidden here.
    /// </summary>
    public void onExitMatching()
    {
        GPGSManager.getInstance().GPGSDisconnect();
    }
	
	public void stopMatching()
    {
        _nowTime = 0.0f;
        _isShowMatchPanel = false;
        _isActivePvpPanel = false;
        this.gameObject.SetActive(false);
    }
    
    public void enemyInsertRoom()
    {
        exitButton.SetActive(false);
        matchingAnimation.SetActive(false);
        enemyShadowIcon.SetActive(true);
        
        // Korean shows a fixed arrival message; other languages show no text.
        if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN )
            descriptionLabel.GetComponent<UILabel>().text = "상대방 입장 중...";
        else
            descriptionLabel.GetComponent<UILabel>().text = string.Empty;
    }
	
	public void updatePopup(string roomName = "")
    {
        _isActivePvpPanel = true;

        enemyShadowIcon.SetActive(false);
        enemyLevelIcon.SetActive(false);
        enemyNameLabel.enabled = false;
        matchingAnimation.SetActive(true);
        enemyWinSprite.SetActive(false);
        enemyWinLabel.enabled = false;
        exitButton.SetActive(true);
        
        descriptionLabel.SetActive(true);
        descriptionLabel.GetComponent<UILabel>().text = Singleton<LanguageMgr>.Instance.getConnectingRoom();

        GPGSManager.PlayerInfo myInfo = GPGSManager.getInstance().playerInfo;
        GameData.CharacterAniInfo charAniInfo = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter];
        
        // The player icon comes from the selected skin of the selected character.
        playerIconSprite.spriteName = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].skinList[charAniInfo.selectedSkinIndex].aniName.iconName;
        
        // The level sprite is chosen from the win count.
        playerLevelIcon.GetComponent<UISprite>().spriteName = GPGSManager.getInstance().getPvpLevelName(myInfo.winCount);
        playerNameLabel.text = myInfo.name;
        playerWinLabel.text = myInfo.winCount.ToString();
        
        // An empty room name keeps the default layout. A named room moves the title up and the
        // panel down, and shows the friend panel with the name.
        if (roomName == string.Empty)
        {
            matchTitle.transform.localPosition = new Vector3(0f,37f,0f);
            pvpPanel.transform.localPosition = new Vector3(0f,0f,0f);
            pvpFriendPanel.SetActive(false);
        }
        else
        {
            matchTitle.transform.localPosition = new Vector3(0f,45f,0f);
            pvpPanel.transform.localPosition = new Vector3(0f,-5f,0f);
            pvpFriendPanel.SetActive(true);
            
            pvpFriendRoomNameLabel.text = roomName;
        }
        
        matchingAnimation.GetComponent<tk2dSpriteAnimator>().Play("pvp_matching");
    }
    
    public void completeEnemyMatching(GPGSManager.PlayerInfo enemyInfo)
    {
        _nowTime = 0f;
        _isShowMatchPanel = true;
        
        enemyLevelIcon.SetActive(true);
        descriptionLabel.SetActive(false);
        enemyNameLabel.enabled = true;
        enemyWinLabel.enabled = true;
        enemyWinSprite.SetActive(true);
        enemyShadowIcon.SetActive(false);
        matchingAnimation.SetActive(false);
        
        // An opponent character the local user doesn't own shows the shadow icon instead.
        if (Singleton<UserData>.Instance.existCharacter(enemyInfo.charID))
        {
            enemyIconSprite.spriteName = Singleton<GameData>.Instance.CharacterPath[enemyInfo.charID].skinList[enemyInfo.skinIndex].aniName.iconName;
        }
        else 
        {
            enemyIconSprite.spriteName = "ui_icon_shadow";
        }
        
        enemyLevelIcon.GetComponent<UISprite>().spriteName = GPGSManager.getInstance().getPvpLevelName(enemyInfo.winCount);
        enemyNameLabel.text = enemyInfo.name;
        enemyWinLabel.text = enemyInfo.winCount.ToString();
    }
    
    private void _closePanel()
    {
        GPGSManager.getInstance().requestState = GPGSManager.REQUEST_STATE.INIT_GAME;
    }
}
