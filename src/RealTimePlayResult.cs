/*
 * Fills the PvP result panel after a real-time match. It compares the local stair count with the
 * enemy's, turns a departure by either side into a forced loss or win, and updates the win and
 * lose counts held on GPGSManager's playerInfo and enemyInfo. It also credits the win reward and
 * saves the player's counts. Awake hands two private methods to GPGSManager as callbacks, so the
 * description text and rematch buttons can change after the panel is built. isUpdateResultPanel
 * marks a match as already counted. Once the panel is filled, Update reveals the bottom buttons
 * after a one-second delay.
 */
using UnityEngine;

public class RealTimePlayResult : MonoBehaviour
{
	public UILabel playerScoreLabel;
	public UILabel playerNameLabel;
	public UISprite playerIconSprite;
	public UISprite playerLevelSprite;
	public UILabel playerWinCountLabel;
	public GameObject playerWinSprite;
	public GameObject playerLoseSprite;
	public GameObject playerDrawSprite;
	public GameObject playerFailedSprite;
	public UILabel playerRewardLabel;

	public UILabel enemyScoreLabel;
	public UILabel enemyNameLabel;
	public UISprite enemyIconSprite;
	public UISprite enemyLevelSprite;
	public UILabel enemyWinCountLabel;
	public GameObject enemyWinSprite;
	public GameObject enemyLoseSprite;
	public GameObject enemyDrawSprite;
	public GameObject enemyFailedSprite;
	public UILabel enemyRewardLabel;


	public GameObject descriptionLabel;
	public GameObject bottomUI;
	public GameObject exitButton;
	public GameObject rematchButton;
	public GameObject rematchButtonOff;
	public GameObject restartButton;
	public UILabel pvpTicketCountLabel;
	public UILabel pvpTicketCountRematchLabel;
	public UISprite rematchButtonText;

	/// <summary>
	/// _isStartShowBottom and _nowTime form a one-shot timer. updateResult arms it, and Update
	/// shows bottomUI once the accumulated time reaches 1.0 second, then disarms it.
	/// </summary>
	private bool _isStartShowBottom;
	private float _nowTime;


	void Awake()
	{
		// These callbacks let GPGSManager drive the description text and the rematch button state
		// while this panel is open.
		GPGSManager.getInstance().setActionDescriptionText(_updateDescriptionText);
		GPGSManager.getInstance().setActionActiveMatchButton(_activeRematchButton);
	}

	void Update()
	{
		if(_isStartShowBottom){
			// The check runs before the increment, so at about 60 fps the bottom UI appears on the
			// frame after roughly 61 frames have added up to 1.0 second.
			if(_nowTime >= 1.0f){
				_completeOpenResultPopup();
			}

			_nowTime += Time.deltaTime;
		}
	}

	public void updateResult()
	{
		// After a match has been counted, calling again only refreshes the leave message and
		// buttons. This keeps the win or loss counts and the gem reward from being applied twice.
		if(GPGSManager.getInstance().isUpdateResultPanel){
			if(GPGSManager.getInstance().isLeftEnemy){
				_activeRematchButton(GPGSManager.RESULT_MATCH_BUTTON_TYPE.ACTIVE_MATCH_OFF);
				_updateDescriptionText(Singleton<LanguageMgr>.Instance.getEnemyLeaveRoom());
			}
			else if(GPGSManager.getInstance().isLeftPlayer){
				_activeRematchButton(GPGSManager.RESULT_MATCH_BUTTON_TYPE.ACTIVE_MATCH_OFF);
				_updateDescriptionText(Singleton<LanguageMgr>.Instance.getPlayerLeaveRoom());
			}

			return;
		}
		
		bottomUI.SetActive(false);

		_activeRematchButton(GPGSManager.RESULT_MATCH_BUTTON_TYPE.ACTIVE_MATCH);

		descriptionLabel.SetActive(false);


		int enemyScore = 0;
		// The enemy score stays 0 when the enemy left or no enemy object exists, which makes a
		// player still on 0 stairs a draw.
		if(!GPGSManager.getInstance().isLeftEnemy && Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().PlayerEnemy != null){
			enemyScore = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().PlayerEnemy.GetComponent<PlayerEnemyMove>().stairsCount;
		}

		int playerScore = Singleton<GameData>.Instance.StaircaseCount;

		string playerName = GPGSManager.getInstance().playerInfo.name;
		string enemyName = GPGSManager.getInstance().enemyInfo.name;

		GameData.CharacterAniInfo playerCharInfo = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter];
		string playerIconName = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].skinList[playerCharInfo.selectedSkinIndex].aniName.iconName;
		string enemyIconName = "";

		if(Singleton<GameData>.Instance.Music){
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().stopBGM();
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().OverUI.GetComponent<ResultPopupManager>().GameOverSound.audio.Play();
		}

		// The enemy's own skin icon is used only if the local user owns that character. Otherwise
		// the shadow icon stands in.
		if(Singleton<UserData>.Instance.existCharacter(GPGSManager.getInstance().enemyInfo.charID)){
			enemyIconName = Singleton<GameData>.Instance.CharacterPath[GPGSManager.getInstance().enemyInfo.charID].skinList[GPGSManager.getInstance().enemyInfo.skinIndex].aniName.iconName;
		}	
		else{
			enemyIconName = "ui_icon_shadow";
		}

		// player info
		enemyScoreLabel.text = enemyScore.ToString();
		playerScoreLabel.text = playerScore.ToString();

		playerNameLabel.text = playerName;
		enemyNameLabel.text = enemyName;

		// Every outcome sprite on both sides is hidden first, so a reused panel keeps nothing from
		// an earlier result.
		playerLoseSprite.SetActive(false);
		playerWinSprite.SetActive(false);
		playerDrawSprite.SetActive(false);
		playerFailedSprite.SetActive(false);
		
		enemyLoseSprite.SetActive(false);
		enemyWinSprite.SetActive(false);
		enemyDrawSprite.SetActive(false);
		enemyFailedSprite.SetActive(false);

		bool isDraw = false;
		bool isWin = false;

		// For example, 12 against 12 is a draw, 15 against 9 a win, and 9 against 15 a loss.
		if(playerScore == enemyScore){
			isDraw = true;
		}
		else if(playerScore > enemyScore){
			isWin = true;
		}
		else{
			isWin = false;
		}

		playerIconSprite.spriteName = playerIconName;
		enemyIconSprite.spriteName = enemyIconName;

		enemyScoreLabel.enabled = true;
		playerScoreLabel.enabled = true;

		// A departure overrides the score comparison. The enemy leaving always counts as a player
		// win, and the player leaving as a loss. The enemy case is checked first.
		if(GPGSManager.getInstance().isLeftEnemy){
			enemyScoreLabel.enabled = false;
			enemyFailedSprite.SetActive(true);
			_activeRematchButton(GPGSManager.RESULT_MATCH_BUTTON_TYPE.ACTIVE_MATCH_OFF);
			_updateDescriptionText(Singleton<LanguageMgr>.Instance.getEnemyLeaveRoom());
			isDraw = false;
			isWin = true;
		}
		else if(GPGSManager.getInstance().isLeftPlayer){
			playerScoreLabel.enabled = false;
			playerFailedSprite.SetActive(true);
			_activeRematchButton(GPGSManager.RESULT_MATCH_BUTTON_TYPE.ACTIVE_MATCH_OFF);
			_updateDescriptionText(Singleton<LanguageMgr>.Instance.getPlayerLeaveRoom());
			isDraw = false;
			isWin = false;
		}

		// A draw changes no counts and credits no reward.
		if(isDraw){
			playerDrawSprite.SetActive(true);
			enemyDrawSprite.SetActive(true);

			playerRewardLabel.text = "0";
			enemyRewardLabel.text = "0";
		}
		else if(isWin){	// Player Score > Enemy Score
			playerWinSprite.SetActive(true);
			enemyLoseSprite.SetActive(true);

			// The losing opponent's icon is dimmed.
			enemyIconSprite.spriteName = Singleton<GameData>.Instance.CharacterPath[GPGSManager.getInstance().enemyInfo.charID].aniName.iconNameOff;

			// nowWinCount feeds the win-count label, while winCount selects the level sprite and
			// is the value saved.
			GPGSManager.getInstance().playerInfo.nowWinCount++;
			GPGSManager.getInstance().playerInfo.winCount++;
			GPGSManager.getInstance().enemyInfo.loseCount++;

			Singleton<GameData>.Instance.isWinPvp = true;
			Singleton<UserData>.Instance.dailyCount++;

			playerRewardLabel.text = GPGSManager.PVP_REWARD.ToString();
			enemyRewardLabel.text = "0";

			// Gems are credited only to the local player on a win. On a loss, the enemy reward
			// label is display only.
			Singleton<UserData>.Instance.gemCount += GPGSManager.PVP_REWARD;
			Singleton<UserData>.Instance.updateGemCount();
		}
		else{							// Player Score < Enemy Score
			playerLoseSprite.SetActive(true);
			enemyWinSprite.SetActive(true);

			// The losing player's icon is dimmed.
			playerIconSprite.spriteName = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].aniName.iconNameOff;

			GPGSManager.getInstance().enemyInfo.nowWinCount++;
			GPGSManager.getInstance().enemyInfo.winCount++;
			GPGSManager.getInstance().playerInfo.loseCount++;

			playerRewardLabel.text = "0";
			enemyRewardLabel.text = GPGSManager.PVP_REWARD.ToString();
		}

		// update win count
		playerWinCountLabel.text = GPGSManager.getInstance().playerInfo.nowWinCount.ToString();
		enemyWinCountLabel.text = GPGSManager.getInstance().enemyInfo.nowWinCount.ToString();

		// update win level
		playerLevelSprite.spriteName = GPGSManager.getInstance().getPvpLevelName(GPGSManager.getInstance().playerInfo.winCount);
		enemyLevelSprite.spriteName = GPGSManager.getInstance().getPvpLevelName(GPGSManager.getInstance().enemyInfo.winCount);

		// update win data
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.WIN_COUNT, GPGSManager.getInstance().playerInfo.winCount.ToString());
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.LOSE_COUNT, GPGSManager.getInstance().playerInfo.loseCount.ToString());
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.DAILY_COUNT, Singleton<UserData>.Instance.dailyCount.ToString());
		
		Singleton<SaveData>.Instance.updateSaveData();

		// Marks this match as counted, which turns later updateResult calls into leave-message
		// refreshes only.
		GPGSManager.getInstance().isUpdateResultPanel = true;

		pvpTicketCountLabel.text = Singleton<UserData>.Instance.pvpTicketCount.ToString();

		if(Singleton<UserData>.Instance.pvpTicketCount <= 0){
			_activeRematchButton(GPGSManager.RESULT_MATCH_BUTTON_TYPE.ACTIVE_MATCH_OFF);
		}

		_isStartShowBottom = true;
		_nowTime = 0.0f;
	}

	private void _completeOpenResultPopup()
	{
		bottomUI.SetActive(true);
		_isStartShowBottom = false;
	}

	private void _updateDescriptionText(string text)
	{
		descriptionLabel.SetActive(true);
		descriptionLabel.GetComponent<UILabel>().text = text;
	}

	/// <summary>
	/// Hides all three buttons and the ticket label first, then shows one state. With no tickets
	/// left it always shows the disabled button, whatever type was asked for. A type other than the
	/// three handled leaves everything hidden.
	/// </summary>
	private void _activeRematchButton(GPGSManager.RESULT_MATCH_BUTTON_TYPE type)
	{
		rematchButton.SetActive(false);
		rematchButtonOff.SetActive(false);
		restartButton.SetActive(false);
		pvpTicketCountLabel.enabled = false;

		if(Singleton<UserData>.Instance.pvpTicketCount <= 0){
			rematchButtonOff.SetActive(true);
			pvpTicketCountLabel.enabled = true;
			return;
		}

		if(type == GPGSManager.RESULT_MATCH_BUTTON_TYPE.ACTIVE_MATCH){
			// default both player
			pvpTicketCountRematchLabel.text = Singleton<UserData>.Instance.pvpTicketCount.ToString();
			rematchButtonText.spriteName = Singleton<LanguageMgr>.Instance.getPvpResultRematchText();
			rematchButton.SetActive(true);
		}
		else if(type == GPGSManager.RESULT_MATCH_BUTTON_TYPE.ACTIVE_RESTART){
			// request player
			// wait restart player
			pvpTicketCountLabel.enabled = true;
			restartButton.SetActive(true);
		}
		else if(type == GPGSManager.RESULT_MATCH_BUTTON_TYPE.ACTIVE_MATCH_OFF){
			pvpTicketCountLabel.enabled = true;
			rematchButtonOff.SetActive(true);
		}
	}

	
	/// <summary>
	/// Ends the PvP session: resets GPGS and leaves the room, destroys the enemy object and clears
	/// its reference, and shows an interstitial once the game count reaches adsMaxCount. It then
	/// restores SelectMode from SelectPreviousMode before going home.
	/// </summary>
	public void onExit()
	{	
		GPGSManager.getInstance().initGPGS();
		GPGSManager.getInstance().leaveRoom();

		if (Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().PlayerEnemy != null)
		{
			Object.Destroy(Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().PlayerEnemy);

			Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().PlayerEnemy = null;
		}

		if(Singleton<GameData>.Instance.nGameCount >= Singleton<GameData>.Instance.adsMaxCount){
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().showInterstitialAd(false);
		}

		Singleton<GameData>.Instance.SelectMode = Singleton<GameData>.Instance.SelectPreviousMode;
		Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onHomeButtonTouch();
	}

	public void onReMatch()
	{
		// If the other side already asked for a rematch, this tap accepts it by sending restart.
		// Otherwise it sends this player's own request and shows the waiting text.
		if(GPGSManager.getInstance().isRequestRematch){
			// accept request
			Debug.Log("GPGS SEND RESTART GAME");
			GPGSManager.getInstance().sendRestartGame();
		}
		else{
			// request rematch
			Debug.Log("GPGS SEND REQUEST REMATCH");
			_updateDescriptionText(Singleton<LanguageMgr>.Instance.getRequestRematch());
			GPGSManager.getInstance().sendRequestRematch();
		}
	}

	public void onReStart()
	{
		// receive rematch
		if(GPGSManager.getInstance().isRequestRematch){
			GPGSManager.getInstance().sendRestartGame();
		}
	}
}
