/*
 * Sets up and activates Google Play Games when the object starts, then asks GPGSManager to log in.
 * Each frame after that, a timer-paced state machine runs on state kept in GPGSManager. While a
 * server process is active, each time nowRequestTime passes messageUpdateTime, it acts on
 * requestState and resets the timer. Depending on the state, it sends match, player or play data,
 * or opens and closes the match and result panels. When no server process is active but a quick
 * match has started, the same timer is compared against maxDisconnectTime instead, to disconnect
 * with a network error.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

public class GPGSProcess : MonoBehaviour
{
	/// <summary>
	/// The configuration must be initialized before Activate, and the login is requested only after
	/// activation.
	/// </summary>
	private void Start()
	{
		// GPGS 초기화 설정
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.WithInvitationDelegate(invitationReceiveDelegate)
			.WithMatchDelegate(matchDelegate)
			.EnableSavedGames()
			.Build();

		// GPGS 초기화
		PlayGamesPlatform.InitializeInstance(config);

		// GPGS 활성화
		PlayGamesPlatform.Activate();
		GPGSManager.getInstance().tryLogin();
	}

	public void matchDelegate(TurnBasedMatch match, bool shouldAutoLaunch)
	{
	}
	public void invitationReceiveDelegate(Invitation invitation, bool shouldAutoAccept)
	{
	}

	/// <summary>
	/// Every branch reads and writes GPGSManager's singleton fields directly, so requestState and
	/// nowRequestTime are shared with whatever other code changes them.
	/// </summary>
	void _requestServerProcess()
	{
		if (GPGSManager.getInstance().isOnServerProcess)
		{
			// gpgs message 갱신 주기
			if (GPGSManager.getInstance().nowRequestTime > GPGSManager.getInstance().messageUpdateTime)
			{
				// Only SHOW_MATCH_PANEL, INIT_GAME, SHOW_RESULT_TEXT and SHOW_RESULT_PANEL change
				// requestState here. The other states stay put and repeat their send on every
				// interval.
				switch (GPGSManager.getInstance().requestState)
				{
					// gpgs 초기
					case GPGSManager.REQUEST_STATE.INSERT_ROOM:
						break;

					// 매칭 완료 대기
					case GPGSManager.REQUEST_STATE.CHECK_ENEMY_IN:
						GPGSManager.getInstance().sendCheckEnemy();
						break;

					// 유저 정보 전송
					case GPGSManager.REQUEST_STATE.SEND_MY_DATA:
						GPGSManager.getInstance().sendMyData();
						break;

					// 게임 시작 대기
					case GPGSManager.REQUEST_STATE.READY_OK:
						GPGSManager.getInstance().sendCheckReady();
						break;

					// PVP 매칭 패널 보여지기 시작
					case GPGSManager.REQUEST_STATE.SHOW_MATCH_PANEL:
						_showMatchPanel();
						// Moving to the COMPLETE state makes the panel open only once, because the
						// COMPLETE case does nothing.
						GPGSManager.getInstance().requestState = GPGSManager.REQUEST_STATE.COMPLETE_SHOW_MATCH_PANEL;
						break;

					case GPGSManager.REQUEST_STATE.COMPLETE_SHOW_MATCH_PANEL:
						break;

					// PVP 매칭 패널 카운트후 게임 시작
					case GPGSManager.REQUEST_STATE.INIT_GAME:
						// The current mode is saved as the previous mode only when it is not
						// already REALTIME, so running this state again cannot overwrite the saved
						// mode with REALTIME.
						if (Singleton<GameData>.Instance.SelectMode != GameData.MODE_ID.REALTIME)
						{
							Singleton<GameData>.Instance.SelectPreviousMode = Singleton<GameData>.Instance.SelectMode;
							Singleton<GameData>.Instance.SelectMode = GameData.MODE_ID.REALTIME;
						}
						// 티켓 1개 감소
						if (Singleton<UserData>.Instance.pvpTicketCount > 0)
						{
							// The ticket count is reduced only when it is above zero, so it never
							// goes negative. The new value is saved right away.
							Singleton<UserData>.Instance.pvpTicketCount--;
							Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.PVP_TICKET, Singleton<UserData>.Instance.pvpTicketCount.ToString());
							Singleton<SaveData>.Instance.updateSaveData();
						}
						
						// 매칭 완료후 컨넥팅시간 초기화
						GPGSManager.getInstance().connectTime = 0.0f;
						GPGSManager.getInstance().initGame();    // 게임 초기화
						GPGSManager.getInstance().requestState = GPGSManager.REQUEST_STATE.PLAY_GAME;
						Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().matchGamePanel.GetComponent<PvpInfoPopup>().stopMatching();    // 매치 카운팅 닫기 시작
						Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().matchPanel.SetActive(false);    // 매치 패널 닫기
						GPGSManager.getInstance().isUpdateResultPanel = false;
						break;

					// 게임 진행
					case GPGSManager.REQUEST_STATE.PLAY_GAME:
						// 계단의 숫자가 다르거나 플레이어의 상태가 다를때
						GPGSManager.CONTINUE_TYPE tempCT = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Player.GetComponent<PlayerMove>().continueType;

						// Play data is sent when the stair count has changed since the last send,
						// or whenever the player is not in CONTINUE. For example, if the last send
						// recorded 12 and the count is now 13, it sends and records 13.
						if (GPGSManager.getInstance().updateEnemyStairs != Singleton<GameData>.Instance.StaircaseCount || tempCT != GPGSManager.CONTINUE_TYPE.CONTINUE)
						{
							GPGSManager.getInstance().sendPlayData();
							GPGSManager.getInstance().updateEnemyStairs = Singleton<GameData>.Instance.StaircaseCount;
						}
						break;

					// 게임 결과문 보여지기 시작
					case GPGSManager.REQUEST_STATE.SHOW_RESULT_TEXT:
						Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().readyPanel.SetActive(true);
						Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().readyPanel.GetComponent<RealTimeGamePopup>().showGamePopup();
						GPGSManager.getInstance().requestState = GPGSManager.REQUEST_STATE.COMPLETE_SHOW_RESULT_TEXT;
						break;

					case GPGSManager.REQUEST_STATE.COMPLETE_SHOW_RESULT_TEXT:
						break;

					// 게임 결과창 보여지기 시작
					case GPGSManager.REQUEST_STATE.SHOW_RESULT_PANEL:
						Debug.Log("GPGS REQUEST SHOW RESULT PANEL");
						// A last play-data update goes out before the stop popup and the switch to
						// the realtime game-over UI.
						GPGSManager.getInstance().sendPlayData();
						Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().readyPanel.GetComponent<RealTimeGamePopup>().stopGamePopup();
						Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_OVER_REALTIME;
						Singleton<GameData>.Instance.ChangeUI = true;
						GPGSManager.getInstance().requestState = GPGSManager.REQUEST_STATE.COMPLETE_SHOW_RESULT_PANEL;
						break;

					case GPGSManager.REQUEST_STATE.COMPLETE_SHOW_RESULT_PANEL:
						break;
				}
				// The check runs before deltaTime is added, so the timer grows by one frame's time
				// per call until it passes messageUpdateTime.
				GPGSManager.getInstance().nowRequestTime = 0.0f;    // 서버전송 타임 초기화
			}
			GPGSManager.getInstance().nowRequestTime += Time.deltaTime;
		}
		else
		{
			if (GPGSManager.getInstance().isStartQuickMatch)
			{
				// 타임아웃 시간 초과시 연결 해제
				if (GPGSManager.getInstance().nowRequestTime > GPGSManager.getInstance().maxDisconnectTime)
				{
					// nowRequestTime is not reset in this branch, so it keeps counting for as long
					// as isStartQuickMatch stays set.
					GPGSManager.getInstance().GPGSDisconnect();
					AndroidPluginManager.GetInstance().AndroidMessageBoxWithLanguage(Singleton<LanguageMgr>.Instance.LanguageType, GameData.TRANSLATE_MESSAGE_TYPE.NETWORK_ERROR);
				}
				GPGSManager.getInstance().nowRequestTime += Time.deltaTime;
			}
		}
	}

	private void Update()
	{
		_requestServerProcess();
	}

	void _showMatchPanel()
	{
		// The stored enemyInfo is handed to the match popup to show the opponent found.
		Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().matchGamePanel.GetComponent<PvpInfoPopup>().completeEnemyMatching(GPGSManager.getInstance().enemyInfo);
	}
}
