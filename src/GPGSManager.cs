/*
 * Runs Google Play Games sign-in, achievements, leaderboards and a one-on-one real-time match, and
 * converts PvP win counts into levels. One shared instance from getInstance is passed to
 * CreateQuickGame as the real-time listener, so the platform calls its room and message methods. A
 * match starts with startQuickGame. Once the room connects, this class moves _requestState from
 * CHECK_ENEMY_IN through SEND_MY_DATA and READY_OK to SHOW_MATCH_PANEL, and each step advances
 * only when the peer's matching *_COMPLETE acknowledgement arrives. Messages are JSON objects
 * whose "type" field holds a GPGS_DATA_TYPE number as text, sent reliably to every participant. A
 * disconnect either resets all match state or, once play has begun, jumps to the result panel.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using LitJson;

/// <summary>
/// A plain C# object rather than a component: getInstance creates it, and passing it to
/// CreateQuickGame makes it the receiver of room and message callbacks.
/// </summary>
public class GPGSManager : RealTimeMultiplayerListener {
    
    // GPGSMANAGER FOR SINGLETON
    private static GPGSManager _gpgsManager;

    /// <summary>
    /// Order matters: GPGSDisconnect and DisconnectEnemy treat every state up to
    /// COMPLETE_SHOW_MATCH_PANEL as "before play", so inserting or moving a member changes which
    /// side of that test it falls on.
    /// </summary>
    public enum REQUEST_STATE {
        INSERT_ROOM,
        CHECK_ENEMY_IN,
        SEND_MY_DATA,
        READY_OK,
        SHOW_MATCH_PANEL,
        COMPLETE_SHOW_MATCH_PANEL,
        INIT_GAME,
        PLAY_GAME,
        SHOW_RESULT_TEXT,
        COMPLETE_SHOW_RESULT_TEXT,
        SHOW_RESULT_PANEL,
        COMPLETE_SHOW_RESULT_PANEL,
        REQUEST_REMATCH,
        COMPLETE_REQUEST_REMATCH,
    }

    public enum RealTimeState {
        NULL,
        SETTING_UP,
        SETUP_FAILED,
        ABORTED,
        FINISHED,
        PLAYING,
    }

    /// <summary>
    /// The integer position of each member is what travels in the "type" field, so both peers must
    /// share this exact order; the receiver discards numbers that are not defined here.
    /// </summary>
    public enum GPGS_DATA_TYPE {
        CHECK_ENEMY_IN,
        CHECK_ENEMY_IN_COMPLETE,
        SEND_MY_DATA,
        SEND_MY_DATA_COMPLETE,
        CHECK_READY,
        CHECK_READY_COMPLETE,
        PLAY_DATA,
        REQUEST_REMATCH,
        REQUEST_REMATCH_COMPLETE,
        RESTART_GAME,
        RESTART_GAME_COMPLETE,
        LEAVE_ROOM,
    }

    /// <summary>
    /// Passed to the match-button callback; in this class only ACTIVE_MATCH_OFF is sent, when a
    /// rematch request is acknowledged.
    /// </summary>
    public enum RESULT_MATCH_BUTTON_TYPE {
        ACTIVE_MATCH,
        ACTIVE_RESTART,
        ACTIVE_MATCH_OFF,
    }

    /// <summary>
    /// Sent as its integer value in the "continue" field of play data and checked with
    /// Enum.IsDefined on receipt, so the order is part of the message format.
    /// </summary>
    public enum CONTINUE_TYPE {
        CONTINUE,
        DROP_TURN,
        DROP_HP,
    }
    
    /// <summary>
    /// Describes one side of the match: this device's player in _playerInfo and the opponent in
    /// _enemyInfo. Identity and record fields persist across matches; only the per-room flags are
    /// cleared by initInfo.
    /// </summary>
    public class PlayerInfo {
        private GameData.CHAR_ID _charID;
        private GameData.PET_ID _petID;
        private string _name;
        private int _winCount;
        private int _loseCount;
        private int _nowWinCount;
        private string _userID;
        private bool _isRequestReMatch;
        private bool _isInRoom;
        private bool _isDrop;
        private int _skinIndex;

        public PlayerInfo() {
            initInfo();
        }

        /** PROPERTIES START */
        public GameData.CHAR_ID charID {
            get { return _charID; }
            set { _charID = value; }
        }

        public GameData.PET_ID petID {
            get { return _petID; }
            set { _petID = value; }
        }

        public string name {
            get { return _name; }
            set { _name = value; }
        }

        public int winCount {
            get { return _winCount; }
            set { _winCount = value; }
        }

        public int loseCount {
            get { return _loseCount; }
            set { _loseCount = value; }
        }

        public int nowWinCount {
            get { return _nowWinCount; }
            set { _nowWinCount = value; }
        }

        public string userID {
            get { return _userID; }
            set { _userID = value; }
        }

        public bool isInRoom {
            get { return _isInRoom; }
            set { _isInRoom = value; }
        }

        public bool isRequestReMatch {
            get { return _isRequestReMatch; }
            set { _isRequestReMatch = value; }
        }

        public bool isDrop {
            get { return _isDrop; }
            set { _isDrop = value; }
        }

        public int skinIndex {
            get { return _skinIndex; }
            set { _skinIndex = value; }
        }

        /** PROPERTIES END */

        public void initInfo() {
            // Only the three per-room flags are reset. nowWinCount is zeroed separately by
            // initGPGS and left alone by initRematch, so a rematch keeps the running score.
            _isInRoom = false;
            _isRequestReMatch = false;
            _isDrop = false;
        }
    }

    /** MEMBER VARIABLE START */    
    // PLAYER INFO
    private PlayerInfo _playerInfo = new PlayerInfo();
    /// <summary>
    /// Filled from the peer's SEND_MY_DATA message. The enemyInfo property has no setter, so this
    /// object stays the same and only its fields change.
    /// </summary>
    private PlayerInfo _enemyInfo = new PlayerInfo();

    // BOOLEAN DATA
    private bool _isStartQuickMatch;
    /// <summary>
    /// Set when the opponent's REQUEST_REMATCH arrives; cleared by initRematch and initGPGS.
    /// </summary>
    private bool _isRequestRematch;
    /// <summary>
    /// Guards OnPeersDisconnected so the opponent's departure is handled once per match; only
    /// initGPGS clears it.
    /// </summary>
    private bool _isLeftEnemy;
    private bool _isLeftPlayer;

    // EVENT ACTION
    private System.Action<string> _actionDescriptionText;
    /// <summary>
    /// Both UI callbacks are registered from outside through the set methods below, and every use
    /// is null-checked, so a message that arrives before registration just skips the UI update.
    /// </summary>
    private System.Action<RESULT_MATCH_BUTTON_TYPE> _activeMatchButton;
    
    // STATUS DATA
    private REQUEST_STATE _requestState;

    // PING
    private bool _isOnServerProcess;
    /// <summary>
    /// startQuickGame sets this to DATA_UPDATE_TIME (0.5 s) at the start of each match.
    /// </summary>
    private float _messageUpdateTime = 0.0f;
    /// <summary>
    /// startQuickGame resets this to 0 so no stair count carries over from a previous match.
    /// </summary>
    private int _updateEnemyStairs = 0;
    private bool _isLoginGPGS;
    
    // DISCONNECT
    private float _nowDisconnectTime;
    private bool _isUpdateResultPanel = false;

    // REQUEST TIME
    private float _nowRequestTime = 0.0f;

    // TIME
    private float _connectTime = 0.0f;
    private float _nowTime = 0.0f;
    private bool _isPlayGame = false;
    /// <summary>
    /// Starts at MAX_DISCONNECT_TIME (20 s). startQuickGame switches it to 60 s for numbered rooms
    /// and back to 20 s for plain quick matches.
    /// </summary>
    private float _maxDisconnectTime = MAX_DISCONNECT_TIME;
    /** MEMBER VARIABLE END */

    public static float MAX_DISCONNECT_TIME = 20.0f;
    public static float MAX_DISCONNECT_FRIEND_TIME = 60.0f;
    public static float DATA_UPDATE_TIME = 0.5f;
    /// <summary>
    /// Upper bound used by getPvpLevel and getAccruePvpLevelCount.
    /// </summary>
    public static int MAX_PVP_LEVEL = 12;
    public static int PVP_REWARD = 3;
    public static int MAX_PVP_TICKET = 99;
    public static int DAILY_MISSION_COUNT = 10;
    public static int DAILY_MISSION_REWARD = 1000;

    /** PROPERTIES START */
    public REQUEST_STATE requestState {
        get { return _requestState; }
        set { _requestState = value; }
    }

    public bool isOnServerProcess {
        get { return _isOnServerProcess; }
        set { _isOnServerProcess = value; }
    }

    public float messageUpdateTime {
        get { return _messageUpdateTime; }
        set { _messageUpdateTime = value; }
    }

    public int updateEnemyStairs {
        get { return _updateEnemyStairs; }
        set { _updateEnemyStairs = value; }
    }

    public PlayerInfo playerInfo {
        get { return _playerInfo; }
        set { _playerInfo = value; }
    }

    public PlayerInfo enemyInfo {
        get { return _enemyInfo; }
    }

    public bool isLoginGPGS {
        get { return _isLoginGPGS; }
        set { _isLoginGPGS = value; }
    }

    public float nowDisconnectTime {
        get { return _nowDisconnectTime; }
        set { _nowDisconnectTime = value; }
    }

    public bool isUpdateResultPanel {
        get { return _isUpdateResultPanel; }
        set { _isUpdateResultPanel = value; }
    }

    public float maxDisconnectTime {
        get { return _maxDisconnectTime; }
    }
    /** PROPERTIES END */

    public static GPGSManager getInstance() {
        // Creates the instance on first use; later calls return the same object, so all match
        // state in it is shared by every caller.
        if (_gpgsManager == null) {
            _gpgsManager = new GPGSManager();
        }

        return _gpgsManager;
    }

    public bool isPlayGame {
        get { return _isPlayGame; }
        set { _isPlayGame = value; }
    }

    public bool isRequestRematch {
        get { return _isRequestRematch; }
        set { _isRequestRematch = value; }
    }

    public bool isLeftEnemy {
        get { return _isLeftEnemy; }
        set { _isLeftEnemy = value; }
    }

    public bool isLeftPlayer {
        get { return _isLeftPlayer; }
        set { _isLeftPlayer = value; }
    }

    public bool isStartQuickMatch {
        get { return _isStartQuickMatch; }
        set { _isStartQuickMatch = value; }
    }

    public float nowRequestTime {
        get { return _nowRequestTime; }
        set { _nowRequestTime = value; }
    }
    
    public float connectTime {
        get{ return _connectTime; }
        set { _connectTime = value; }
    }

    /// <summary>
    /// Logs a heartbeat about every half second: Time.deltaTime is added after each fixed-update
    /// wait, and the sum is reset once it reaches 0.5.
    /// </summary>
    IEnumerator ServerRequest() {
        while (true) {
            if (_nowTime >= 0.5f) {
                Debug.Log("GPGS MANAGER PROCESS");
                _nowTime = 0.0f;
            }
            _nowTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
    }

    /** TRY GOOGLE PLAY SERVICE LOGIN START */
    public void tryLogin() {
        // The callback runs when the platform finishes sign-in. Only on success are the name and
        // id copied into _playerInfo and saved; until then those fields keep whatever they held.
        Social.localUser.Authenticate(
            (bool success) => {
                if (success) {
                    _isLoginGPGS = true;
                    Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updatePvpTicketUI();
                    Debug.Log("GPGS LOGIN SUCCESS");
                    Debug.Log("GPGS LOGIN USER NAME = " + Social.localUser.userName);
                    Debug.Log("GPGS LOGIN USER ID = " + Social.localUser.id);
                    
                    string tUserName = Social.localUser.userName;
                    string tUserID = Social.localUser.id;

                    Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.PLAYER_NAME, tUserName);
                    Singleton<SaveData>.Instance.updateSaveData();

                    _playerInfo.name = tUserName;
                    _playerInfo.userID = tUserID;

                    // The cloud save is opened only when the platform returned a non-empty id.
                    if (_playerInfo.userID != string.Empty) {
                        GPGSGameSave.getInstance().openSaveGame("infinitestairs_savedata");
                    }
                }
                else {
                    _isLoginGPGS = false;
                    Debug.Log("GPGS LOGIN FAILED");
                }
            }
        );
    }
    /** TRY GOOGLE PLAY SERVICE LOGIN END */

    /** ANDROID_MESSAGE ACTION DELEGATE START */
    public void setActionDescriptionText(System.Action<string> actionDescriptionText) {
        _actionDescriptionText = actionDescriptionText;
    }

    public void setActionActiveMatchButton(System.Action<RESULT_MATCH_BUTTON_TYPE> activeMatchButton) {
        _activeMatchButton = activeMatchButton;
    }
    /** ANDROID_MESSAGE ACTION DELEGATE END */

    public void initRematch() {
        // Prepares a rematch in the same room: the state goes straight to INIT_GAME without the
        // handshake, per-room flags clear, and win counts and nowWinCount stay.
        _requestState = REQUEST_STATE.INIT_GAME;
        _playerInfo.initInfo();
        _enemyInfo.initInfo();
        _isPlayGame = false;
        _isRequestRematch = false;
    }

    public void initGPGS() {
        // Returns to the pre-match state INSERT_ROOM. Unlike initRematch, it also zeroes both
        // nowWinCount values and the server-process, quick-match, leave and result-panel flags.
        _requestState = REQUEST_STATE.INSERT_ROOM;
        _playerInfo.initInfo();
        _enemyInfo.initInfo();
        _playerInfo.nowWinCount = 0;
        _enemyInfo.nowWinCount = 0;
        _isOnServerProcess = false;
        _isPlayGame = false;
        _isRequestRematch = false;
        _isLeftEnemy = false;
        _isLeftPlayer = false;
        _isStartQuickMatch = false;
        _isUpdateResultPanel = false;
    }

    /** 업적 설정, 업적 보이기 */
    public void setAchievement(string achID) {
        // Reporting 100 fully unlocks the achievement. When signed out, only a sign-in is
        // attempted and this achievement is not reported by this call. The callback ignores the
        // result.
        if (_isLoginGPGS) {
            Social.ReportProgress(achID, 100.0f, (bool isSuccess) => {
            });
        }
        else {
            tryLogin();
        }
    }

    public void setScore(GameData.MODE_ID modeID, int score) {
        if (_isLoginGPGS) {
            string lbID = string.Empty;

            // Maps each game mode to its leaderboard id; a mode without a case reaches ReportScore
            // with lbID unchanged.
            switch (modeID) {
                case GameData.MODE_ID.NORMAL :
                    lbID = "YOUR_LEADERBOARD_ID_NORMAL";
                    break;
                case GameData.MODE_ID.TIME_ATTACK :
                    lbID = "YOUR_LEADERBOARD_ID_TIME_ATTACK";
                    break;
                case GameData.MODE_ID.WAVE :
                    lbID = "YOUR_LEADERBOARD_ID_WAVE";
                    break;
                case GameData.MODE_ID.THIEF :
                    lbID = "YOUR_LEADERBOARD_ID_THIEF";
                    break;
                case GameData.MODE_ID.MEGAVOLT :
                    lbID = "YOUR_LEADERBOARD_ID_MEGAVOLT";
                    break;
                case GameData.MODE_ID.HARD :
                    lbID = "YOUR_LEADERBOARD_ID_HARD";
                    break;
                default :
                    break;
            }

            // The outcome is ignored, so a failed report is not retried here.
            Social.ReportScore(score, lbID, (bool isSuccess) => {
            });
        }
        else {
            tryLogin();
        }
    }

    public void showAchievementUI() {
        // As with the other platform calls, a signed-out player gets a sign-in attempt and no UI;
        // calling again after sign-in opens it.
        if (_isLoginGPGS) {
            Social.ShowAchievementsUI();
        }
        else {
            tryLogin();
        }
    }

    public void showLeaderboardUI() {
        if (_isLoginGPGS) {
            Social.ShowLeaderboardUI();
        }
        else {
            tryLogin();
        }
    }

    // 배열 문자열 변환
    private string _byteToString(byte[] strByte) {
        // Sent and received messages both go through Encoding.Default, so the JSON text is encoded
        // and decoded by the same conversion on each device.
        return Encoding.Default.GetString(strByte);
    }

    // 문자열 배열 변환
    private byte[] _stringToByte(string str) {
        return Encoding.Default.GetBytes(str);
    }

    /** 빠른 게임 시작 */
    public void startQuickGame(uint roomNumber = 0) {
        // Clears the per-match timers and the enemy stair counter before matching.
        _updateEnemyStairs = 0;
        _messageUpdateTime = DATA_UPDATE_TIME;
        _isStartQuickMatch = true;
        _nowDisconnectTime = 0.0f;
        _nowRequestTime = 0.0f;
        uint role = 2;

        // A nonzero room number (a friend room, or 1 for the hard match) is offset by 1000 so it
        // never shares a role with the plain quick-match values 2 and 3. Example: room 5 becomes
        // role 1005. These matches also get the longer disconnect limit.
        if (roomNumber != 0) {
            role = roomNumber + 1000;
            _maxDisconnectTime = MAX_DISCONNECT_FRIEND_TIME;
        }
        else {
            // Plain quick matches split players by variant: role 2 for most, 3 for those with more
            // than 10 rounds and more wins than losses. Example: 8 wins and 4 losses is 12 rounds
            // with 8 > 4, so role 3; 5 wins and 5 losses stays 2.
            int totalRoundCount = _playerInfo.winCount + _playerInfo.loseCount;

            if (totalRoundCount > 10 && _playerInfo.winCount > _playerInfo.loseCount) {
                role = 3;
            }

            _maxDisconnectTime = MAX_DISCONNECT_TIME;
        }

        // Asks for exactly one opponent (minimum and maximum both 1). The platform pairs only
        // players who passed the same variant, so role decides who can meet.
        PlayGamesPlatform.Instance.RealTime.CreateQuickGame(1, 1, role, this);   
    }
    
    /** 배열 메시지 전송 */
    public void sendByteMessage(byte[] message) {
        // Sends raw bytes reliably to everyone, without the JSON wrapping the other senders use.
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, message);  
    }

    /** 메시지 전송 */
    public void sendMessage(string message) {
        byte[] tempMessage = _stringToByte(message);
        bool isReliable = true;

        // Reliable delivery to every participant; with one opponent in the room this reaches just
        // that player.
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(isReliable, tempMessage);
    }

    public void sendMessageWithUserID(string message, string userID) {
        byte[] tempMessage = _stringToByte(message);
        bool isReliable = true;

        // Sends to the single participant whose id is given instead of to the whole room.
        PlayGamesPlatform.Instance.RealTime.SendMessage(isReliable, userID, tempMessage);
    }

    /** 방 연결 중 - 미사용 */
    public void OnRoomSetupProgress(float percent) {
        Debug.Log("GPGS ON ROOM SETUP PROGRESS = " + percent);
    }

    /** 방 연결 성공 여부 */
    public void OnRoomConnected(bool isConnected) {
        Debug.Log("GPGS ON ROOM CONNECTED = " + isConnected);

        // A connected room starts the handshake at CHECK_ENEMY_IN; replies handled in
        // OnRealTimeMessageReceived move it on from there.
        if (isConnected) {
            _isOnServerProcess = true;
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().matchGamePanel.GetComponent<PvpInfoPopup>().enemyInsertRoom();
            _requestState = REQUEST_STATE.CHECK_ENEMY_IN;
        }
        else {
            // A failed setup reaches GPGSDisconnect while the state is still before the match
            // panel, so everything is reset to INSERT_ROOM.
            GPGSDisconnect();
        }
    }

    /** 방 나가기 요청 - 방퇴장을 받음*/
    public void leaveRoom() {
        Debug.Log("GPGS ON LEAVE ROOM");
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
    }

    /** 방 떠남 성공 */
    public void OnLeftRoom() {
        Debug.Log("GPGS ON LEFT ROOM");
    }

    /** 참여자가 방을 나감 - 미사용 */
    public void OnParticipantLeft(Participant participant) {
        Debug.Log("GPGS ON PARTICIPANT LEFT");
    }

    /** 상대가 방에 접속함 - 미사용 */
    public void OnPeersConnected(string[] userIds) {
        Debug.Log("GPGS ON PEERS CONNECTED");
    }

    /** 사용자 연결 끊김(백그라운드) */
    public void DisconnectPlayer() {
        // Shows the disconnect message first, then tears the match down the same way as any other
        // disconnect.
        AndroidPluginManager.GetInstance().AndroidMessageBoxWithLanguage(Singleton<LanguageMgr>.Instance.LanguageType, GameData.TRANSLATE_MESSAGE_TYPE.DISCONNECT);
        GPGSDisconnect();
    }

    /** 상대 연결 끊김(게임 시작) */
    public void DisconnectEnemy() {
        // GPGSDisconnect runs first, and the check after it still separates the cases. A pre-play
        // state is reset to INSERT_ROOM, which still passes and shows the exit message. An in-play
        // state becomes SHOW_RESULT_PANEL, which fails, so the result panel appears with no popup.
        GPGSDisconnect();

        if (_requestState <= REQUEST_STATE.COMPLETE_SHOW_MATCH_PANEL) {
            AndroidPluginManager.GetInstance().AndroidMessageBoxWithLanguage(Singleton<LanguageMgr>.Instance.LanguageType, GameData.TRANSLATE_MESSAGE_TYPE.EXIT_USER);
        }
    }

    /** 연결 끊기 */
    public void GPGSDisconnect() {
        // Both matching and ready popups are stopped whatever the state.
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().matchGamePanel.GetComponent<PvpInfoPopup>().stopMatching();
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().readyPanel.GetComponent<RealTimeGamePopup>().stopGamePopup();

        // Relies on the REQUEST_STATE order. A match that had not begun is wiped, while one in
        // progress ends with GamePlay false and the result panel state.
        if (_requestState <= REQUEST_STATE.COMPLETE_SHOW_MATCH_PANEL) {
            initGPGS();
            Debug.Log("GPGS RESPONSE LEAVE ROOM MAIN MENU");
        }
        else {
            Singleton<GameData>.Instance.GamePlay = false;
            _requestState = REQUEST_STATE.SHOW_RESULT_PANEL;
            Debug.Log("GPGS RESPONSE LEAVE ROOM PLAY GAME");
        }
        
        // Resets the request timer, then leaves the room in both branches.
        _nowRequestTime = 0.0f;
        leaveRoom();
    }

    /** 상대방 연결 끊김 */
    public void OnPeersDisconnected(string[] userIds) {
        // The flag makes repeated peer-disconnect callbacks handle the departure once; it stays
        // set until initGPGS.
        if (!_isLeftEnemy) {
            _isLeftEnemy = true;
            DisconnectEnemy();
        }
    }

    /** SEND DATA */

    // 상대방 접속 체크
    public void sendCheckEnemy() {
        // Each message from here is a JSON object whose "type" is the enum number as text;
        // CHECK_ENEMY_IN becomes {"type":"0"}.
        JsonData checkInSendData = new JsonData();
        checkInSendData["type"] = (Convert.ToInt32(GPGS_DATA_TYPE.CHECK_ENEMY_IN)).ToString();
        sendMessage(checkInSendData.ToJson());
    }

    // 내 정보 보냄
    public void sendMyData() {
        Debug.Log("GPGS SEND MY DATA");
        Debug.Log("GPGS SEND MY DATA SET DISPLAY NAME");

        // Character, pet, record, name and skin all go as text. The receiver parses them back with
        // Convert.ToInt32 and drops the whole message if char or pet is not a defined enum value.
        GameData.CHAR_ID tempCharID = Singleton<GameData>.Instance.SelectCharacter;
        GameData.PET_ID tempPetID = Singleton<GameData>.Instance.SelectPet;
        int tempWin = _playerInfo.winCount;
        int tempLose = _playerInfo.loseCount;
        JsonData myData = new JsonData();

        string sGPGS_DATA_TYPE = (Convert.ToInt32(GPGS_DATA_TYPE.SEND_MY_DATA)).ToString();
        string sInt_CHAR_ID = (Convert.ToInt32(tempCharID)).ToString();
        string sInt_PET_ID = (Convert.ToInt32(tempPetID)).ToString();
        string sInt_tempWin = tempWin.ToString();
        string sInt_tempLose = tempLose.ToString();
        string sinit_tempName = _playerInfo.name;
        // The skin sent is the one chosen for the currently selected character.
        string sInt_tempSkin = Singleton<UserData>.Instance.charSkinSelectDictionary[tempCharID].ToString();

        myData["type"] = sGPGS_DATA_TYPE;
        myData["char"] = sInt_CHAR_ID;
        myData["pet"] = sInt_PET_ID;
        myData["win"] = sInt_tempWin;
        myData["lose"] = sInt_tempLose;
        myData["name"] = sinit_tempName;
        myData["skin"] = sInt_tempSkin;

        Debug.Log(string.Format("GPGS SEND" + "   TYPE = {0}" + "  CHAR = {1}" + "  PET = {2}" + "  WIN = {3}" + "  LOSE = {4}" + "  NAME = {5}",
                                 sGPGS_DATA_TYPE, sInt_CHAR_ID, sInt_PET_ID, sInt_tempWin, sInt_tempLose, sinit_tempName));
        Debug.Log("GPGS SEND MY DATA COMPLETE");
        getInstance().sendMessage(myData.ToJson());
    }

    // 상대방 플레이 준비 체크
    public void sendCheckReady() {
        JsonData checkReadySendData = new JsonData();
        checkReadySendData["type"] = (Convert.ToInt32(GPGS_DATA_TYPE.CHECK_READY)).ToString();
        getInstance().sendMessage(checkReadySendData.ToJson());
    }

    // 플레이 데이터 보냄
    public void sendPlayData() {
        // Reports this player's stair count and continue type; the receiver passes both to the
        // enemy avatar's updateStairsCount.
        CONTINUE_TYPE tempContinueType = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Player.GetComponent<PlayerMove>().continueType;
        JsonData playData = new JsonData();
        playData["type"] = Convert.ToInt32(GPGS_DATA_TYPE.PLAY_DATA).ToString();
        playData["continue"] = Convert.ToInt32(tempContinueType).ToString();
        playData["cnt"] = Singleton<GameData>.Instance.StaircaseCount.ToString();
        getInstance().sendMessage(playData.ToJson());
    }

    // 상대방 재경기 요청
    public void sendRequestRematch() {
        // The state is set before sending so that the peer's REQUEST_REMATCH_COMPLETE finds
        // REQUEST_REMATCH and is accepted.
        _requestState = REQUEST_STATE.REQUEST_REMATCH;
        JsonData sendReMatchData = new JsonData();
        sendReMatchData["type"] = (Convert.ToInt32(GPGS_DATA_TYPE.REQUEST_REMATCH)).ToString();
        getInstance().sendMessage(sendReMatchData.ToJson());
    }

    // 게임 처음부터 시작
    public void sendRestartGame() {
        // The peer restarts on receipt and answers RESTART_GAME_COMPLETE, which makes this side
        // run restartGame too, so both sides reset.
        JsonData sendReStartData = new JsonData();
        sendReStartData["type"] = (Convert.ToInt32(GPGS_DATA_TYPE.RESTART_GAME)).ToString();
        getInstance().sendMessage(sendReStartData.ToJson());
    }

    /// <summary>
    /// Acknowledgements carry only a type; on the requesting side they advance _requestState in
    /// OnRealTimeMessageReceived.
    /// </summary>
    private void _sendCheckEnemyComplete() {
        JsonData checkInSendData = new JsonData();
        checkInSendData["type"] = (Convert.ToInt32(GPGS_DATA_TYPE.CHECK_ENEMY_IN_COMPLETE)).ToString();
        sendMessage(checkInSendData.ToJson());
    }

    private void _sendReceivePlayerDataComplete() {
        JsonData myDataCompleteSendData = new JsonData();
        myDataCompleteSendData["type"] = (Convert.ToInt32(GPGS_DATA_TYPE.SEND_MY_DATA_COMPLETE)).ToString();
        sendMessage(myDataCompleteSendData.ToJson());
    }

    private void _sendReadyComplete() {
        JsonData readyCompleteSendData = new JsonData();
        readyCompleteSendData["type"] = (Convert.ToInt32(GPGS_DATA_TYPE.CHECK_READY_COMPLETE)).ToString();
        sendMessage(readyCompleteSendData.ToJson());
    }

    private void _sendRequestRematchComplete() {
        JsonData sendReMatchData = new JsonData();
        sendReMatchData["type"] = (Convert.ToInt32(GPGS_DATA_TYPE.REQUEST_REMATCH_COMPLETE)).ToString();
        sendMessage(sendReMatchData.ToJson());
    }

    private void _sendRestartGameComplete() {
        JsonData sendReStartData = new JsonData();
        sendReStartData["type"] = (Convert.ToInt32(GPGS_DATA_TYPE.RESTART_GAME_COMPLETE)).ToString();
        sendMessage(sendReStartData.ToJson());
    }

    private void _sendLeaveRoom() {
        JsonData leaveData = new JsonData();
        leaveData["type"] = (Convert.ToInt32(GPGS_DATA_TYPE.LEAVE_ROOM)).ToString();
        sendMessage(leaveData.ToJson());
    }
    
    /** 게임 플레이 시작 */
    private void _playGame() {
        // Reached only from CHECK_READY_COMPLETE while in READY_OK; moving to SHOW_MATCH_PANEL
        // ends the handshake.
        _requestState = REQUEST_STATE.SHOW_MATCH_PANEL;
    }

    public void initGame() {
        // Builds the opponent avatar from enemyInfo, so it reflects the peer's choices only after
        // its SEND_MY_DATA has been stored.
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().createPlayerEnemy(_enemyInfo.charID, _enemyInfo.petID, _enemyInfo.winCount, _enemyInfo.loseCount, _enemyInfo.skinIndex);
    }

    private bool jsonDataContainsKey(JsonData jsonData, string key) {
        // Tests key presence through JsonData's IDictionary view so an optional field can be
        // checked before it is read. A null, non-object or non-dictionary value counts as absent.
        if (jsonData == null) {
            return false;
        }

        if (!jsonData.IsObject) {
            return false;
        }

        System.Collections.IDictionary dictionary = jsonData as System.Collections.IDictionary;
        if (dictionary == null) {
            return false;
        }

        if (dictionary.Contains(key)) {
            return true;
        }

        return false;
    }

    /** 데이터 수신 **/
    public void OnRealTimeMessageReceived(bool isReliable, string userId, byte[] receiveData) {
        // A null payload is dropped before any decoding.
        if (receiveData == null) {
            return;
        }

        string receive = _byteToString(receiveData);
        JsonData receiveJsonData;
        int tempTypeValue;

        // Parsing and the type read share one try block: bad JSON, a missing "type" or non-numeric
        // text all log and discard the message.
        try {
            receiveJsonData = JsonMapper.ToObject(receive);
            tempTypeValue = Convert.ToInt32(receiveJsonData["type"].ToString());
        }
        catch (Exception e) {
            Debug.Log("GPGS RECEIVE MALFORMED MESSAGE = " + e.Message);
            return;
        }

        // A number outside the enum, such as 12 when the members run 0 to 11, is discarded rather
        // than cast.
        if (!Enum.IsDefined(typeof(GPGS_DATA_TYPE), tempTypeValue)) {
            Debug.Log("GPGS RECEIVE UNKNOWN TYPE = " + tempTypeValue);
            return;
        }

        GPGS_DATA_TYPE tempGPGSDataType = (GPGS_DATA_TYPE)tempTypeValue;

        // Requests are answered every time, while each *_COMPLETE advances _requestState only from
        // the expected prior state, so a repeated or late acknowledgement cannot skip or rewind a
        // step.
        if (tempGPGSDataType == GPGS_DATA_TYPE.CHECK_ENEMY_IN) {
            _sendCheckEnemyComplete();
        }
        else if (tempGPGSDataType == GPGS_DATA_TYPE.CHECK_ENEMY_IN_COMPLETE) {
            if (_requestState == REQUEST_STATE.CHECK_ENEMY_IN) {
                _requestState = REQUEST_STATE.SEND_MY_DATA;
            }
        }
        else if (tempGPGSDataType == GPGS_DATA_TYPE.SEND_MY_DATA) {
            // If any required field is missing or not numeric, nothing is stored and no
            // acknowledgement is sent, so the sender's state stays at SEND_MY_DATA.
            int tempCharValue;
            int tempPetValue;
            int tempWin;
            int tempLose;
            string tempName;
            int tempSkin = 0;

            try {
                tempCharValue = Convert.ToInt32(receiveJsonData["char"].ToString());
                tempPetValue = Convert.ToInt32(receiveJsonData["pet"].ToString());
                tempWin = Convert.ToInt32(receiveJsonData["win"].ToString());
                tempLose = Convert.ToInt32(receiveJsonData["lose"].ToString());
                tempName = receiveJsonData["name"].ToString();

                // "skin" is optional; without it the opponent gets skin 0.
                if (jsonDataContainsKey(receiveJsonData, "skin")) {
                    tempSkin = Convert.ToInt32(receiveJsonData["skin"].ToString());
                }
            }
            catch (Exception e) {
                Debug.Log("GPGS RECEIVE MALFORMED PLAYER DATA = " + e.Message);
                return;
            }

            // Undefined character or pet numbers are rejected before the cast, again without an
            // acknowledgement.
            if (!Enum.IsDefined(typeof(GameData.CHAR_ID), tempCharValue) || !Enum.IsDefined(typeof(GameData.PET_ID), tempPetValue)) {
                Debug.Log("GPGS RECEIVE UNKNOWN CHAR OR PET = " + tempCharValue + " / " + tempPetValue);
                return;
            }

            // Only the lower bound is enforced here: "skin":"-3" is stored as 0.
            if (tempSkin < 0) {
                tempSkin = 0;
            }

            GameData.CHAR_ID tempCHAR_ID = (GameData.CHAR_ID)tempCharValue;
            GameData.PET_ID tempPET_ID = (GameData.PET_ID)tempPetValue;
            _enemyInfo.charID = tempCHAR_ID;
            _enemyInfo.petID = tempPET_ID;
            _enemyInfo.winCount = tempWin;
            _enemyInfo.loseCount = tempLose;
            _enemyInfo.name = tempName;
            _enemyInfo.skinIndex = tempSkin;

            // The acknowledgement goes out only after enemyInfo is fully updated.
            _sendReceivePlayerDataComplete();
        }
        else if (tempGPGSDataType == GPGS_DATA_TYPE.SEND_MY_DATA_COMPLETE) {
            if (_requestState == REQUEST_STATE.SEND_MY_DATA) {
                _requestState = REQUEST_STATE.READY_OK;
            }
        }
        else if (tempGPGSDataType == GPGS_DATA_TYPE.CHECK_READY) {
            _sendReadyComplete();
        }
        else if (tempGPGSDataType == GPGS_DATA_TYPE.CHECK_READY_COMPLETE) {
            if (_requestState == REQUEST_STATE.READY_OK) {
                _playGame();
            }
        }
        else if (tempGPGSDataType == GPGS_DATA_TYPE.PLAY_DATA) {
            int tempContinueValue;
            int tempCount;

            try {
                tempContinueValue = Convert.ToInt32(receiveJsonData["continue"].ToString());
                tempCount = Convert.ToInt32(receiveJsonData["cnt"].ToString());
            }
            catch (Exception e) {
                Debug.Log("GPGS RECEIVE MALFORMED PLAY DATA = " + e.Message);
                return;
            }

            // Unknown continue types drop the message; the stair count itself is passed on as
            // received.
            if (!Enum.IsDefined(typeof(CONTINUE_TYPE), tempContinueValue)) {
                Debug.Log("GPGS RECEIVE UNKNOWN CONTINUE TYPE = " + tempContinueValue);
                return;
            }

            CONTINUE_TYPE tempContinueType = (CONTINUE_TYPE)tempContinueValue;
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().PlayerEnemy.GetComponent<PlayerEnemyMove>().updateStairsCount(tempContinueType, tempCount);
        }
        else if (tempGPGSDataType == GPGS_DATA_TYPE.REQUEST_REMATCH) {
            // A flag is set here and the request is acknowledged with REQUEST_REMATCH_COMPLETE.
            _isRequestRematch = true;

            if (_actionDescriptionText != null) {
                _actionDescriptionText(Singleton<LanguageMgr>.Instance.getResponseRematch());
            }

            _sendRequestRematchComplete();
        }
        else if (tempGPGSDataType == GPGS_DATA_TYPE.REQUEST_REMATCH_COMPLETE) {
            // The acknowledgement only counts while this side is waiting on its own rematch
            // request and the opponent has not asked too (then the match button accepts). It
            // disables the match button so the request cannot be sent twice.
            if (_requestState == REQUEST_STATE.REQUEST_REMATCH && !_isRequestRematch) {
                if (_actionDescriptionText != null) {
                    _actionDescriptionText(Singleton<LanguageMgr>.Instance.getRequestRematch());
                }

                if (_activeMatchButton != null) {
                    _activeMatchButton(RESULT_MATCH_BUTTON_TYPE.ACTIVE_MATCH_OFF);
                }

                _requestState = REQUEST_STATE.COMPLETE_REQUEST_REMATCH;
            }
        }
        else if (tempGPGSDataType == GPGS_DATA_TYPE.RESTART_GAME) {
            restartGame();
            _sendRestartGameComplete();
        }
        else if (tempGPGSDataType == GPGS_DATA_TYPE.RESTART_GAME_COMPLETE) {
            // restartGame acts only while isPlayGame is true, and initRematch clears it, so a
            // second restart message in the same round has no effect.
            restartGame();
        }
        else if (tempGPGSDataType == GPGS_DATA_TYPE.LEAVE_ROOM) {
            
        }
    }

    public void restartGame() {
        if (getInstance().isPlayGame) {
            initRematch();
        }
    }

    // 레벨 별 필요한 승리 수
    public int getNextPvpLevelCount(int level) {
        // Wins needed to leave a level: 50 for level 1 and for any number without a branch (0,
        // negatives, 12 and above). For example, level 3 needs 200 more wins.
        int nextLevelCount = 50;

        if (level == 2) {
            nextLevelCount = 100;
        }
        else if (level == 3) {
            nextLevelCount = 200;
        }
        else if (level == 4) {
            nextLevelCount = 250;
        }
        else if (level == 5) {
            nextLevelCount = 300;
        }
        else if (level == 6) {
            nextLevelCount = 400;
        }
        else if (level == 7) {
            nextLevelCount = 450;
        }
        else if (level == 8) {
            nextLevelCount = 500;
        }
        else if (level == 9) {
            nextLevelCount = 600;
        }
        else if (level == 10) {
            nextLevelCount = 650;
        }
        else if (level == 11) {
            nextLevelCount = 700;
        }

        return nextLevelCount;
    }

    // 승리 수에 따른 레벨 변환
    public int getPvpLevel(int winCount) {
        // Adds each level's requirement to a running total and climbs while winCount reaches it.
        // With 400 wins, the totals 50, 150 and 350 are reached and 600 is not, so the result is
        // level 4. The cap ends the loop; 4200 wins or more gives 12.
        int nowLevel = 1;
        int nowWinCount = 0;

        while (true) {
            nowWinCount += getNextPvpLevelCount(nowLevel);

            if (winCount >= nowWinCount) {
                nowLevel++;

                if (nowLevel >= MAX_PVP_LEVEL) {
                    nowLevel = MAX_PVP_LEVEL;
                    break;
                }
            }
            else {
                break;
            }
        }

        return nowLevel;
    }

    public int getAccruePvpLevelCount(int level) {
        int accrueWinCount = 0;

        // Returns the win total at which a level begins, the same running total getPvpLevel uses.
        // Level 4 gives 50 + 100 + 200 = 350, level 1 or lower gives 0, and levels past the cap
        // stop at 4200.
        for (int i = 1; i < level && i < MAX_PVP_LEVEL; i++) {
            accrueWinCount += getNextPvpLevelCount(i);
        }

        return accrueWinCount;
    }

    public string getPvpLevelName(int winCount) {
        // For example, 400 wins gives "ui_pvp_level4".
        return "ui_pvp_level" + getPvpLevel(winCount);
    }
}
