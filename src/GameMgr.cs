/*
 * Runs one stair-climbing session. It builds the stage, player and pet from prefabs and turns each
 * up or turn tap into a one-step climb. Each frame it drains or advances a mode-specific meter,
 * and it plays elevator dashes as a timed state machine that climbs many steps at once. Start
 * seeds every per-run field and is called again by onResetButtonTouch. Update only polls the
 * coupon keyboard until bStart is set by the first climb or a dash, then hands each frame to the
 * updater for GameData.SelectMode. Progress (StaircaseCount, mode, map, pause and fail flags)
 * lives on the shared GameData and UserData singletons, which other components also read and
 * write. The same component also answers menu, shop, popup, coupon, share and lifecycle events.
 */
using System.Linq;

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Sounds from playBuySound and the elevator go through the component's audio property with
/// PlayOneShot, so the object needs an AudioSource.
/// </summary>
public class GameMgr : MonoBehaviour 
{
	//==================================================================================
	// DashButtonInfo 구조체
	//==================================================================================
	public struct DashButtonInfo 
	{
		/// <summary>
		/// Step count and price for a dash option. The two-argument constructor is private, so code
		/// outside the struct can only create one with both fields at zero and assign them
		/// afterwards.
		/// </summary>
		public int maxCount;
		public int price;
		
		private DashButtonInfo( int _maxCount, int _price )
		{
			this.maxCount = _maxCount;
			this.price = _price;
		}
	}

	/// <summary>
	/// One recorded climb: the player's local position after the step, whether the step was a turn,
	/// and the player's walking flag. _upCharacter and _turnCharacter append one per climb, and the
	/// pet replays them later.
	/// </summary>
	public struct PosInfo
	{
		public Vector3 position;
		public bool isTurn;
		public bool walking;
		
		public PosInfo(Vector3 _position, bool _isTurn, bool _walking)
		{
			this.position = _position;
			this.isTurn = _isTurn;
			this.walking = _walking;
		}
	}

	/// <summary>
	/// Serializable so the Inspector can fill GuageBarList. Each instance wraps one hard-mode gauge
	/// segment, and name must hold that segment's normal sprite name, because initEffect restores
	/// it after a flash.
	/// </summary>
	[System.Serializable]
	public class GuageBarInfo 
	{
		public UISprite		guageBar;
		public string		name;

		/// <summary>
		/// True only between setEffect and the next initEffect, so the normal sprite is written
		/// back once per flash rather than every time initEffect is called.
		/// </summary>
		private bool		_isEffect;
		/// <summary>
		/// Mirrors the last value passed to setActive; _updateHardModeGuage checks it before
		/// zeroing a segment that lies beyond the current gauge.
		/// </summary>
		private bool		_isActive;

		public GuageBarInfo()
		{
		}

		public bool isActive
		{
			get { return _isActive; }
		}

		// method
		public void setEffect()
		{
			// Swaps the segment to the flash sprite. The flag lets the timed reset in
			// _updateHardMode know there is something to undo.
			guageBar.spriteName = "ui_gauge_hardmode_effect";
			_isEffect = true;
		}

		public void initEffect()
		{
			// Without this guard a reset would also write name onto segments that never flashed,
			// which is harmless only if name always matches their current sprite.
			if( _isEffect )
			{
				guageBar.spriteName = name;
				_isEffect = false;
			}
		}

		public void setActive( bool isActive )
		{
			if( isActive )
			{
				guageBar.enabled = true;
			}
			else
			{
				guageBar.enabled = false;
			}

			// Stored after the sprite change so isActive always agrees with what setActive last
			// applied.
			_isActive = isActive;
		}
	}

	// 대시 index
	public enum DASH_INDEX {
		/// <summary>
		/// Dash stages stepped by _runDash. Each stage waits on _dashIndexTime: START 0.3 s, then
		/// HIDE_PLAYER 0.9 s, then COMPLETE_IN_ANI 0.5 s. DASH_ON lasts until _dashMaxCount steps
		/// are climbed.
		/// </summary>
		DASH_START					= 0,		// 대시 시작 
		DASH_HIDE_PLAYER			= 1,		// 캐릭터 숨기기
		DASH_COMPLETE_IN_ANI		= 2,		// 입장 모션 완료
		DASH_ON						= 3,		// 대시 ON
	}

	/// <summary>
	/// Live scene instances. Start and the stage-rebuilding methods create them from the prefabs
	/// below and parent them under this object, so destroying this object takes them with it.
	/// </summary>
	public GameObject Player;				// 플레이어
	public GameObject Pet;					// 펫
	public GameObject Stage;				// 스테이지	
	
	/// <summary>
	/// A new instance is made by each _onStartDash. After the out animation it is only deactivated,
	/// and it is destroyed on reset.
	/// </summary>
	public GameObject	Elevator;			// 엘레베이터
	/// <summary>
	/// Exists only in thief mode; updateGameManager destroys any previous one and creates a new one
	/// when SelectMode is THIEF.
	/// </summary>
	public GameObject	Thief;				// 도둑

	/// <summary>
	/// Opponent in realtime mode. createPlayerEnemy destroys any previous instance before spawning
	/// a new one.
	/// </summary>
	public GameObject PlayerEnemy;			// 실시간 대결할 상대 Character

	//==================================================================================
	// Prefab
	//==================================================================================
	public GameObject StagePrefab;
	public GameObject PlayerPrefab;
	public GameObject PetPrefab;
	public GameObject ElevatorPrefab;
	public GameObject ElevatorHighPrefab;
	public GameObject ThiefPrefab;
	public GameObject PlayerEnemyPrefab;
	/// <summary>
	/// Instantiated once per call to updatePlayerName or updateEnemyName and parented to the
	/// character, so repeated calls stack labels.
	/// </summary>
	public GameObject PlayerNamePrefab;
	/// <summary>
	/// Highlight objects toggled by updateGameModeButton. Any mode other than NORMAL shows the hard
	/// one.
	/// </summary>
	public GameObject NormalButtonOn;
	public GameObject HardButtonOn;

	/// <summary>
	/// Shows the bonus-map countdown as seconds and hundredths, written by _updateBonusTimeLabel.
	/// </summary>
	public GameObject bonusTimeLabel;

	public AudioClip SoundBuy;

	/// <summary>
	/// Shown while a coupon request is in flight and hidden again when HandleOnHttpRequest runs.
	/// </summary>
	public GameObject ConnectPanel;

	//==================================================================================
	// Variable
	//==================================================================================
	// Array
	List<PosInfo>	positionList		= new List<PosInfo>();

	/// <summary>
	/// Hard-mode gauge segments in fill order. Each stands for 1.0 of _nowGauge, so a gauge of 2.4
	/// fills segments 0 and 1 and shows 0.4 in segment 2.
	/// </summary>
	public List<GuageBarInfo>	GuageBarList = new List<GuageBarInfo>();
	/// <summary>
	/// Candidate thief step intervals. In thief mode _checkIncreaseSpeed appends one when
	/// StaircaseCount is 0, 50, … 400, which is at most nine per run, and _updateThiefMode draws
	/// the next interval from it.
	/// </summary>
	List<float>		_thiefSpeedList		= new List<float>();

	//==================================================================================
	// float
	//==================================================================================
	private float	increaseGuageSpeed = 0f;
	/// <summary>
	/// Stage block width and height read from StageMgr. Half the height is subtracted from a
	/// block's centre to stand a character on it.
	/// </summary>
	public Vector2	StaircaseSize;							// 계단의 크기

	/// <summary>
	/// Gauge drained per second of play (fill units in normal and realtime, segment units in hard
	/// mode). With 0.12, a half-full bar empties in about 4.2 seconds without climbs.
	/// </summary>
	private float	GuageSpeed;
	/// <summary>
	/// Fill added per successful climb; Start sets it to 0.13.
	/// </summary>
	private float	AddGuageSpeed;	
	/// <summary>
	/// Set true on every climb; the per-mode updaters then restore the normal gauge sprites after
	/// about 0.05 s counted in _gaugeEffectTime.
	/// </summary>
	private bool	_isActiveGaugeEffect	= false;	// 게이지 깜박임 효과
	private float	_gaugeEffectTime		= 0f;

	/// <summary>
	/// Speed ramp: after every _maxCount climbs GuageSpeed grows by _addSpeed until it reaches
	/// _maxAddSpeed, and then _isCheckAddSpeed turns the ramp off. Start restores these same
	/// defaults.
	/// </summary>
	private float	_addSpeed		= 0.08f;
	private float	_maxAddSpeed	= 1.1f;
	private int		_maxCount		= 20;
	private bool	_isCheckAddSpeed	= true;

	/// <summary>
	/// Bonus-map countdown in seconds. The bonus branch of _updateNormalMode shows it as a fraction
	/// of 10 on GuageBar, and onBonusButtonTouch sets it back to 10.
	/// </summary>
	private float		_bonusMaxTime		= 10f;

	/// <summary>
	/// Hard-mode gauge in segment units. It is clamped between 0 and the capacity taken from
	/// abillityList for the hard-mode upgrade level.
	/// </summary>
	private float		_nowGauge;

	/// <summary>
	/// Single-bar gauge used by every mode except hard; its fillAmount is what PlayerMove.GetGuage
	/// receives.
	/// </summary>
	public UISprite GuageBar;				// 게이지 바
	public UISprite GuageBar2;
	public UISprite GuageLayer;
	public UISprite GuageHardModeBar;		// 게이지 바 HardMode
	public UISprite GuageHardModeBar2;		// 게이지 바 HardMode
	public UISprite GuageHardModeLayer;		// 게이지 바 HardMode
	public GameObject guageSpeedLabel;

	public UILabel	guiCount;				// 계단 개수
	/// <summary>
	/// Background scroll speed after the first ten stairs; _upCharacter uses -0.61 before that.
	/// </summary>
	private float	fScrollSpeed;			// 계단이 한칸 올라 갔을때 배경이 내려오는 속도   
	public GameObject TurnButton;			// 턴 버튼
	public GameObject UpButton;				// 업 버튼
	public GameObject TestBG;				// 테스트 

	public GameObject NormalModePanel;
	public GameObject HardModePanel;
	public GameObject HardModeUpgradePanel;
	public GameObject TimeModePanel;
	public GameObject WaveModePanel;
	public GameObject ThiefModePanel;
	public GameObject ThiefModeInfoPanel;
	public GameObject MegavoltModePanel;
	public GameObject RealTimeModePanel;
	public UILabel timeModeLabel;
	public UILabel realTimeModeEnemyScore;
	public GameObject WaveModeWarning;
	public GameObject WaveModeDanger;

	public bool bSelect;					// 아직 고르지 않은 상태
	/// <summary>
	/// False until the first climb or a dash starts the run. Update does no gameplay work while it
	/// is false, and the end of a dash clears it so the next tap restarts through _updateTutorial.
	/// </summary>
	private bool bStart;					// 게임 플레이 시작
	//==================================================================================
	// bool
	//==================================================================================
	private bool	_isActiveTutorial	= false;
	
	private float		_addWaveSpeed	= 0.05f;
	/// <summary>
	/// Wave effect rise per frame in local units. It is added without Time.deltaTime, so the real
	/// speed depends on frame rate.
	/// </summary>
	private float		_waveSpeed;						// 웨이브 이펙트 속도

	/// <summary>
	/// Ensures HandleOnHttpRequest is added to OnHttpRequest only once for the life of this
	/// component, however many coupons are entered.
	/// </summary>
	private bool		_isRegisterCouponHandler	= false;

	// Resource
	//==================================================================================
	// private GameObject
	//==================================================================================
	public GameObject gameItemBg;
	
	// 게임 플레이 튜도리얼
	public GameObject Tutorial;
	public GameObject Medal;
	public GameObject MedalHard;
	public GameObject gameCoinOn;

	public bool	isOpenInvitePopup;
	public GameObject	invitePopup;

	public GameObject bonusBg;
	public GameObject bonusTextB;
	public GameObject bonusTextO;
	public GameObject bonusTextN;
	public GameObject bonusTextU;
	public GameObject bonusTextS;

	//==================================================================================
	// number
	//==================================================================================
	private float	_realTimePlayNowTime	= 0f;

	/// <summary>
	/// Climbs since the last speed step; compared against _maxCount in _checkIncreaseSpeed.
	/// </summary>
	private int		_nowStairsCount	= 0;
	private bool	_isActiveScoreNew	= false;
	/// <summary>
	/// While true, Update calls _runDash every frame that is not paused.
	/// </summary>
	private bool	_isStartDash = false;

	private DASH_INDEX _dashIndex = DASH_INDEX.DASH_START;
	private float		_dashIndexTime	= 0f;
	/// <summary>
	/// Steps already climbed in the current dash, counted against _dashMaxCount.
	/// </summary>
	private int		_nowDashCount	= 0;	// 계단을 올라가는 수
	private float	_dashTime		= 0f;

	/// <summary>
	/// Stair count the pet has caught up to. The pet replays a recorded step only while this is
	/// more than two behind StaircaseCount, and the end of a dash jumps it to the current count.
	/// </summary>
	private int		_petStairsCount		= 0;

	/// <summary>
	/// Set by onCouponButtonTouch and cleared by _openKeyboard once the on-screen keyboard reports
	/// done.
	/// </summary>
	private bool	_isOpenKeyboard		= false;	// 쿠폰 키보드 열림
	private string	_inputText			= string.Empty;
	private TouchScreenKeyboard _keyboard;

	public GameObject UIPopupLockPanel;

	public GameObject matchPanel;
	public GameObject matchGamePanel;
	public GameObject readyPanel;
	public GameObject readyAnimation;

	/// <summary>
	/// Steps the current dash climbs. Callers set it before _onStartDash, which compares it with
	/// ELEVATOR_HIGH_MAX_COUNT to pick the elevator animations.
	/// </summary>
	int		_dashMaxCount		= 0;

	//===============================================================
	// 게임 시작
	//===============================================================

	bool	_isStartGame		= false;

	// 엘레베이터 타입
	private bool		_isElevatorHigh		= false;

	public bool isActiveTutorial
	{
		get { return _isActiveTutorial; }
		set { _isActiveTutorial = value; }
	}

	/// <summary>
	/// Exposes bStart so other components can read or change whether Update runs gameplay.
	/// </summary>
	public bool isGameStart
	{
		get { return bStart; }
		set { bStart = value; }
	}

	public bool isStartDash
	{
		get { return _isStartDash; }
		set { _isStartDash = value; }
	}

	/// <summary>
	/// Exposes the hard-mode gauge total in segment units.
	/// </summary>
	public float nowGauge
	{
		get { return _nowGauge; }
		set { _nowGauge = value; }
	}

	// 게임 시작
	void Start()
	{
		// Runs once when Unity starts the component and again from onResetButtonTouch, so every
		// per-run field is reset here. The Stage must exist before StaircaseSize and the start
		// positions are read from it.
		Singleton<GameData>.Instance.Failed = false;
		bSelect = true;
		bStart = false;
		_isStartGame	= false;

		TurnButton.SetActive(true);
		UpButton.SetActive(true);

		_isOpenKeyboard		= false;
		_inputText			= string.Empty;

		// 대시 시간 및 카운트 초기화
		_isStartDash			= false;

		_dashIndex				= DASH_INDEX.DASH_START;
		_dashIndexTime			= 0f;
		AddGuageSpeed = 0.13f;
		fScrollSpeed = 0.15f;
		// Picks the drain from UserData.gameMode, not GameData.SelectMode: 0.5 for time attack or
		// realtime, 0.12 otherwise.
		_initGuageSpeed();
		_gaugeEffectTime		= 0f;

		_isActiveTutorial		= true;

		// A run starts with the single bar half full.
		GuageBar.fillAmount			= 0.5f;
		_isActiveScoreNew			= false;

		_nowDashCount		= 0;

		_dashTime			= 0f;

		// Registers this object on GameData; the megavolt updater and other components reach the
		// manager and its Stage through this reference.
		Singleton<GameData>.Instance.GameMgr = this.gameObject;
		

		// 스테이지 프리팹 생성
		Stage = Instantiate(StagePrefab) as GameObject;
		Stage.transform.parent = this.transform;

		Player = Instantiate(PlayerPrefab) as GameObject;
		Player.transform.parent = this.transform;
		// Needs Player to exist, because the chosen animation set is handed to its PlayerMove.
		updateCharacterAniName();

		Pet = Instantiate(PetPrefab) as GameObject;
		Pet.transform.parent = this.transform;

		Singleton<GameData>.Instance.StaircaseCount = 0;

		//캐릭터 위치 설정
		StaircaseSize = new Vector2(Stage.GetComponent<StageMgr>().fWidth,
									Stage.GetComponent<StageMgr>().fHeight); 

		Vector3 vecPosition = Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.StaircaseCount].objBlock.transform.position;
		// Stands the player 0.34 to the right of block 0's centre and (height/2 − 0.6) below it;
		// the pet uses the same height 2.5 to the right.
		Player.GetComponent<PlayerMove>().transform.position = vecPosition - new Vector3(-0.34f, StaircaseSize.y / 2 - 0.6f, 0f);
		Pet.transform.position = vecPosition - new Vector3(-2.5f, StaircaseSize.y / 2 - 0.6f, 0f);
		// Hides block 0, the one the characters start on.
		Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.StaircaseCount].objBlock.transform.renderer.enabled = false;


		guiCount.text = Singleton<GameData>.Instance.StaircaseCount.ToString();

		Singleton<GameData>.Instance.BestScore = Singleton<UserData>.Instance.BestScore;

		// 펫 비활성화
		if( Singleton<UserData>.Instance.selectedPetID == GameData.PET_ID.PET_EMPTY )
		{
			// Only the renderer is turned off, so with no pet selected the pet object stays active
			// and still receives position updates.
			Pet.transform.renderer.enabled = false;
		}

		// Cleared so recorded steps line up with StaircaseCount for the new run.
		positionList.Clear();

		isOpenInvitePopup	= false;

		_nowStairsCount = 0;
		_addSpeed = 0.08f;
		_maxAddSpeed = 1.1f;
		_maxCount = 20;
		_isCheckAddSpeed = true;

		// 도둑 리스트 클리어
		_thiefSpeedList.Clear();

		// Inside, _updateStage replaces the Stage created above with a fresh instance and resets
		// the background for SelectMap; in thief mode it also creates the thief.
		updateGameManager();

		// The pet starts at stair 0 along with the player.
		_petStairsCount = 0;

		// The wave rises 1.7 units per frame and speeds up by 0.12 per step, starting from y −300.
		_waveSpeed		= 1.7f;
		_addWaveSpeed	= 0.12f;
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectWave.transform.localPosition = new Vector3(0, -300, 0);

		Tutorial.SetActive( true );
	}

	public void hideUpTurnButton()
	{
		UpButton.SetActive( false );
		TurnButton.SetActive( false );
	}

	public void showUpTurnButton()
	{
		UpButton.SetActive( true );
		TurnButton.SetActive( true );
	}

	public void updateCharacterAniName()
	{
		GameData.CharacterAniName charAni;

		// Skin index 0 selects the character's base animation set; any other index selects that
		// entry of its skinList.
		int nIndex = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].selectedSkinIndex;
		if( nIndex == 0 )
		{
			charAni = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].aniName;
		}
		else
		{
			charAni = Singleton<GameData>.Instance.CharacterPath[Singleton<GameData>.Instance.SelectCharacter].skinList[nIndex].aniName;
		}
		Player.GetComponent<PlayerMove>().setAniName( charAni );
	}

	

	public void createPlayerEnemy( GameData.CHAR_ID charID, GameData.PET_ID petID, int winCount, int loseCount, int skinIndex )
	{
		// Resets the stage first; in realtime mode this also repositions any old opponent, which
		// is then destroyed just below.
		updateGameManager();

		if( PlayerEnemy != null )
		{
			Destroy( PlayerEnemy );
			PlayerEnemy	= null;
		}

		PlayerEnemy		= Instantiate( PlayerEnemyPrefab ) as GameObject;
		PlayerEnemy.transform.parent	= this.transform;
		// The opponent gets the character and skin only; petID and the win and lose counts are not
		// read here.
		PlayerEnemy.GetComponent<PlayerEnemyMove>().setCharacterID( charID, skinIndex );

		// With SelectMode REALTIME, the combined character-and-pet animation is never chosen, so
		// the base names are written back.
		_updateCombinePet();

		_initPlayerEnemy();
		
		// Switches the UI to in-game and plays the player's speed effect before the overrides
		// below.
		_readyGamePlay();

		// Overrides the drain set by _initGuageSpeed and the ramp step. These must come last,
		// since nothing after this in the match setup resets them.
		GuageSpeed		= 0.32f;
		_addSpeed		= 0.04f;
	}

	public void updatePlayerName( string name )
	{
		// A new label is created on every call and parented to the player so it follows the
		// character.
		GameObject nameLabel	= Instantiate( PlayerNamePrefab ) as GameObject;
		nameLabel.transform.parent	= this.Player.transform;
		nameLabel.GetComponent<UILabel>().text	= name;
	}

	public void updateEnemyName( string name )
	{
		GameObject nameLabel	= Instantiate( PlayerNamePrefab ) as GameObject;
		nameLabel.transform.parent	= PlayerEnemy.transform;
		nameLabel.GetComponent<UILabel>().text	= name;
	}

	public void initHardMode()
	{
		// Upgrade level n (0-based) selects abillityList[n] as the gauge capacity, which is also
		// the starting value.
		int hardModeLevel	= Singleton<UserData>.Instance.upgradeDictionary[GameData.UPGRADE_TYPE.HARD_MODE] + 1;
		_nowGauge	= Singleton<GameData>.Instance.abillityList[hardModeLevel - 1];

		for( int i = 0; i < GuageBarList.Count; i++ )
		{
			GuageBarList[i].setActive( false );
		}

		// Fills segments from the capacity. For 2.5, segments 0 and 1 are full, segment 2 shows
		// 0.5, and the rest stay disabled. GuageBarList needs at least as many entries as the
		// capacity rounded up.
		float guageCount	= Singleton<GameData>.Instance.abillityList[hardModeLevel - 1];
		int barIndex		= 0;
		while( true )
		{
			if( guageCount <= 1f )
			{
				GuageBarList[barIndex].setActive( true );
				GuageBarList[barIndex].guageBar.fillAmount	= guageCount;
				break;
			}
			else
			{
				GuageBarList[barIndex].setActive( true );
				GuageBarList[barIndex].guageBar.fillAmount	= 1f;
				guageCount--;
				barIndex++;
			}
		}

		// Hard-mode ramp step and base drain, in segment units per second.
		_addSpeed		= 0.06f;
		GuageSpeed		= 0.86f;

		// In debug mode the current drain is shown on a label, which _checkIncreaseSpeed keeps
		// updated.
		if( Singleton<GameData>.Instance.isDebugMode )
		{
			guageSpeedLabel.SetActive( true );
			guageSpeedLabel.GetComponent<UILabel>().text = GuageSpeed.ToString();
		}
	}

	private void _initPlayerEnemy()
	{
		// 시작시 위치값 초기화		
		Vector3 pos	= Player.transform.position;
		// Places the opponent 2.3 units to the right of the player at the same height and depth.
		PlayerEnemy.transform.position	= new Vector3( pos.x + 2.3f, pos.y, pos.z );
	}

	// 게임 플레이에 관한 Update
	void Update() 
	{
		// Before the run starts, only the coupon keyboard is polled, so coupon entry works only on
		// the ready screen.
		if( !bStart )
		{
			if( _isOpenKeyboard )
			{
				_openKeyboard();
			}

			return;
		}

		// Time.timeScale is also 0 while paused, but this return also keeps the dash state machine
		// still.
		if( Singleton<GameData>.Instance.Pause )
		{
			return;
		}

		// 캐릭터가 죽지 않았다면
		if( !Singleton<GameData>.Instance.Failed && Singleton<GameData>.Instance.GamePlay )
		{
			// Each mode updater runs only while the player has not failed and GamePlay is set.
			switch( Singleton<GameData>.Instance.SelectMode )
			{
				case GameData.MODE_ID.NORMAL:
					_updateNormalMode();
					break;

				case GameData.MODE_ID.TIME_ATTACK:
					_updateTimeAttackMode();
					break;

				case GameData.MODE_ID.WAVE:
					_updateWaveMode();
					break;

				case GameData.MODE_ID.THIEF:
					_updateThiefMode();
					break;

				case GameData.MODE_ID.MEGAVOLT:
					_updateMegavoltMode();
					break;

				case GameData.MODE_ID.HARD:
					_updateHardMode();
					break;

				case GameData.MODE_ID.REALTIME:
					_updateRealtimeMode();
					break;
			}
		}

		// 엘레베이터를 타고 올라갈때
		if( _isStartDash )
		{
			// Runs even when the mode update above is skipped for failure or GamePlay.
			// _dashIndexTime grows after the call, so a stage reset to 0 starts timing on the next
			// frame.
			_runDash();

			_dashIndexTime += Time.deltaTime;
		}
	}

	public void playBuySound()
	{
		// Uses the Sound setting; the elevator sounds check Music instead.
		if( Singleton<GameData>.Instance.Sound )
		{
			audio.PlayOneShot( SoundBuy );
		}
	}

	private void _updateBonusTimeLabel()
	{
		// Formats the countdown as SS.CC. For 7.456 s, seconds are 7 → "07" and hundredths
		// (int)(745.6 % 100) = 45 → "45", giving "07.45".
		int nSecond = (int)_bonusMaxTime % 60;
		int nmSecond	= (int)(_bonusMaxTime * 100 % 100);

		string strSecond = nSecond.ToString();
		if( nSecond < 10 )
		{
			strSecond	= "0" + strSecond;
		}

		string strmSecond = nmSecond.ToString();
		if( nmSecond < 10 )
		{
			strmSecond	= "0" + strmSecond;
		}

		string strTime = strSecond + "." + strmSecond;
		bonusTimeLabel.GetComponent<UILabel>().text = strTime;
	}

	private void _updateRealtimeMode()
	{
		// Realtime mode drains the bar each frame and reports it; the flash reset below matches
		// the normal-mode one.
		GuageBar.fillAmount -= GuageSpeed * Time.deltaTime;
		Player.GetComponent<PlayerMove>().GetGuage( GuageBar.fillAmount );

		if( _isActiveGaugeEffect )
		{
			if( _gaugeEffectTime <= 0.05f )
			{
				_gaugeEffectTime	+= Time.deltaTime;
			}
			else
			{
				GuageBar.spriteName = "ui_guageBar";
				GuageLayer.spriteName = "ui_guageBG";

				_gaugeEffectTime	= 0f;
			}
		}
	}

	private void _addHardModeGaugeBar( float add )
	{
		// Capacity comes from the same upgrade lookup as initHardMode. With capacity 3 and gauge
		// 2.95, adding 0.13 clamps to 3.
		int hardModeLevel = Singleton<UserData>.Instance.upgradeDictionary[GameData.UPGRADE_TYPE.HARD_MODE] + 1;
		float maxGauge = Singleton<GameData>.Instance.abillityList[hardModeLevel - 1];

		_nowGauge += add;
		if( _nowGauge >= maxGauge )
		{
			_nowGauge	= maxGauge; 
		}

		_updateHardModeGuage();
	}

	private int _getNowHardGuageIndex()
	{
		// Returns the segment holding the top of the gauge. 2.4 gives 2, 2.0 gives 1 (a whole
		// value ends on a full segment), and 0 or 0.5 give 0.
		int barIndex = 0;
		float guageCount = _nowGauge;
		while( true )
		{
			if( guageCount <= 1f )
			{
				break;
			}
			else
			{
				guageCount--;
				barIndex++;
			}
		}
		return barIndex;
	}

	private void _updateHardModeGuage()
	{
		// 게이지 업데이트
		float nowGauge	= _nowGauge;
		// Walks the segments in order: full ones take 1, the one holding the remainder takes it,
		// and later ones are zeroed only if active. For 1.3 this gives 1, 0.3, then 0 for each
		// active segment after.
		for( int i = 0; i < GuageBarList.Count; i++ )
		{
			if( nowGauge == 0f )
			{
				if( GuageBarList[i].isActive )
				{
					GuageBarList[i].guageBar.fillAmount	= 0f;
				}
			}
			else if( nowGauge <= 1f )
			{
				GuageBarList[i].guageBar.fillAmount = nowGauge;
				nowGauge	= 0f;
			}
			else
			{
				GuageBarList[i].guageBar.fillAmount = 1f;
				nowGauge-=1f;
			}
		}
	}

	private void _subHardModeGaugeBar( float sub )
	{
		// 게이지 감소
		_nowGauge -= sub;
		
		// The gauge stops at 0; it is never negative.
		if( _nowGauge <= 0f )
		{
			_nowGauge	= 0f;
		}

		_updateHardModeGuage();
	}

	private void _addGaugeBar( float add )
	{
		// No clamping here; the value is added straight to the sprite's fillAmount.
		GuageBar.fillAmount += add;
	}

	private void _subGaugeBar( float sub )
	{
		GuageBar.fillAmount -=  sub;
	}

	// 일반 모드일때
	private void _updateNormalMode()
	{
		// On the bonus map the bar shows the remaining time out of 10 s instead of draining, and
		// PlayerMove receives a gauge value only once the time has run out.
		if( Singleton<GameData>.Instance.SelectMap == GameData.MAP_ID.MAP_BONUS )
		{
			if( _bonusMaxTime <= 0f )
			{
				GuageBar.fillAmount	= 0f;
				Player.GetComponent<PlayerMove>().GetGuage( GuageBar.fillAmount );
			}
			else
			{
				GuageBar.fillAmount = _bonusMaxTime / 10;
				_updateBonusTimeLabel();
				_bonusMaxTime -= Time.deltaTime;
			}
		}
		else
		{
			// 캐릭터 게이지 감소
			_subGaugeBar( GuageSpeed * Time.deltaTime );
			// PlayerMove is told the fill every frame.
			Player.GetComponent<PlayerMove>().GetGuage( GuageBar.fillAmount );
		}

		// 계단을 올라갔을 때 이펙트 재생

		if( _isActiveGaugeEffect )
		{
			// About 0.05 s after a climb's flash, the normal gauge sprites come back. The flag
			// stays set, so this reset repeats every 0.05 s.
			if( _gaugeEffectTime <= 0.05f )
			{
				_gaugeEffectTime	+= Time.deltaTime;
			}
			else
			{
				GuageBar.spriteName = "ui_guageBar";
				GuageLayer.spriteName = "ui_guageBG";
				
				_gaugeEffectTime	= 0f;
			}
		}
	}

	private void _initHardModeGuageEffect()
	{
		for( int i = 0; i < GuageBarList.Count; i++ )
		{
			GuageBarList[i].initEffect();
		}
	}

	public void _updateHardMode()
	{	
		// 캐릭터 게이지 감소
		_subHardModeGaugeBar( GuageSpeed * Time.deltaTime );
		// PlayerMove receives GuageHardModeBar's fillAmount, not _nowGauge or a GuageBarList
		// segment.
		Player.GetComponent<PlayerMove>().GetGuage( GuageHardModeBar.fillAmount );

		// 계단을 올라갔을 때 이펙트 재생
		if( _isActiveGaugeEffect )
		{
			// Clears every segment's flash once about 0.05 s has passed.
			if( _gaugeEffectTime <= 0.05f )
			{
				_gaugeEffectTime	+= Time.deltaTime;
			}
			else
			{
				_initHardModeGuageEffect();
				_gaugeEffectTime	= 0f;
			}
		}
	}

	private void _updateTimeAttackMode()
	{
		// Time attack has no gauge drain: the clock counts up, and the label is refreshed only
		// after each 0.05 s gap rather than every frame.
		Singleton<GameData>.Instance.timeModeStartTime += Time.deltaTime;
		Singleton<GameData>.Instance.characterEffectDelay += Time.deltaTime;
		
		if( _gaugeEffectTime <= 0.05f )
		{
			_gaugeEffectTime	+= Time.deltaTime;
		}
		else
		{
			updateTimeMode();
			_gaugeEffectTime	= 0f;
		}
	}

	// 웨이브 모드
	private void _updateWaveMode()
	{
		// Wave mode moves the wave effect up by _waveSpeed each frame and gives PlayerMove its
		// height; each climb pushes it back down in _scoreEffect.
		Singleton<GameData>.Instance.characterEffectDelay += Time.deltaTime;

		// The effect object is looked up through GameData.UIMgr every frame.
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectWave.transform.localPosition += new Vector3( 0, _waveSpeed, 0 );
		Player.GetComponent<PlayerMove>().checkWave( Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectWave.transform.localPosition.y );
	}

	// 메가볼트 모드
	private void _updateMegavoltMode()
	{
		// Megavolt runs a cycle. Each time voltNowTime reaches voltMaxTime, the stage warning
		// alternates between activeVoltWarning and reActiveVoltWarning and the warning count
		// rises. After four warnings the next expiry plays the volt animation and waits
		// voltEffectTime, and the expiry after that restores voltDefaultTime.
		Singleton<GameData>.Instance.voltNowTime += Time.deltaTime;
		Singleton<GameData>.Instance.voltMainTime += Time.deltaTime;
		Singleton<GameData>.Instance.characterEffectDelay += Time.deltaTime;

		if( Singleton<GameData>.Instance.voltNowTime >= Singleton<GameData>.Instance.voltMaxTime )
		{
			
			if( Singleton<GameData>.Instance.voltWarningCount == 4 )
			{
				// Goes through GameData.GameMgr, which Start pointed at this object, so this is
				// this component's own Stage.
				Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().playVoltAnimation();
				Singleton<GameData>.Instance.voltWarningCount	= 0; 
				Singleton<GameData>.Instance.voltMaxTime	= Singleton<GameData>.Instance.voltEffectTime;
				Singleton<GameData>.Instance.voltNowTime = 0f; 
				Singleton<GameData>.Instance.isPlayVoltAnimation	= true; 
			}
			else
			{
				// The first expiry after the animation switches the interval back to the default
				// before warning again.
				if( Singleton<GameData>.Instance.isPlayVoltAnimation )
				{
					Singleton<GameData>.Instance.voltMaxTime	= Singleton<GameData>.Instance.voltDefaultTime;
					Singleton<GameData>.Instance.isPlayVoltAnimation	= false;
				}

				if( Singleton<GameData>.Instance.isOnVoltWarning )
				{
					Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().reActiveVoltWarning();
					Singleton<GameData>.Instance.isOnVoltWarning = false;
				}
				else
				{
					Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().activeVoltWarning();
					Singleton<GameData>.Instance.isOnVoltWarning = true;
				}

				Singleton<GameData>.Instance.voltNowTime = 0f; 
				Singleton<GameData>.Instance.voltWarningCount++;
			}
		}
	}

	public void updateGameManager()
	{
		// Any thief from the previous setup is removed before the stage is rebuilt.
		if( Thief != null )
		{
			Destroy( Thief );
			Thief = null;
		}

		// Rebuilds the Stage and sets StaircaseCount back to 0, so callers must not rely on blocks
		// or counts from before.
		_updateStage();

		if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.THIEF )
		{
			Thief	= Instantiate( ThiefPrefab ) as GameObject;
			Thief.transform.parent = this.transform;
			
			// The thief starts on block 2, two stairs ahead of the player.
			Singleton<GameData>.Instance.thiefModeCount	= 2;
			updateStartThiefPosition();
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME )
		{	
			if( PlayerEnemy != null )
			{
				_initPlayerEnemy();
				PlayerEnemy.GetComponent<PlayerEnemyMove>().playStandardAnimation();
			}	
		}
	}

	// 도둑 모드
	private void _updateThiefMode()
	{
		// The thief takes a step once thiefTime exceeds thiefSpeed, and the timer then restarts.
		Singleton<GameData>.Instance.thiefTime += Time.deltaTime;
		Singleton<GameData>.Instance.characterEffectDelay += Time.deltaTime;

		if( Singleton<GameData>.Instance.thiefTime > Singleton<GameData>.Instance.thiefSpeed )
		{
			int index	= 0;
			if( _thiefSpeedList.Count > 1 )
			{
				// Unity's integer Random.Range excludes its upper bound, so this picks from 0 to
				// Count−2. With three entries, only the first two can be drawn.
				index	= Random.Range( 0, _thiefSpeedList.Count-1 );
			}
			Singleton<GameData>.Instance.thiefSpeed	= _thiefSpeedList[index];

			_upThief();
			Singleton<GameData>.Instance.thiefTime	= 0f;
		}
	}

	private void _upThief()
	{
		// The thief waits once it is more than 10 stairs ahead. For thief at 15 and player at 4,
		// the gap of 11 skips the step.
		if( Singleton<GameData>.Instance.thiefModeCount - Singleton<GameData>.Instance.StaircaseCount > 10 )
		{
			return;
		}

		Singleton<GameData>.Instance.thiefModeCount++;

		// A turn flagged on the previous block is used up by this step; otherwise the thief moves
		// straight up.
		if( Singleton<GameData>.Instance.isTurnThief )
		{
			Thief.GetComponent<ThiefMove>().ThiefTurn( true );
			Singleton<GameData>.Instance.isTurnThief	= false;
		}
		else
		{
			Thief.GetComponent<ThiefMove>().ThiefUp( false );
		}

		// Checks the block just reached, so the next step knows to turn.
		if( Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.thiefModeCount].turn )
		{
			Singleton<GameData>.Instance.isTurnThief = true;
		}
		
		_updateThiefPosition();
					
	}

	private void _updateThiefPosition()
	{
		// Stands the thief on its current block by subtracting half a block height from the
		// block's centre.
		Vector3 vecPosition = Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.thiefModeCount].objBlock.transform.position;
		Thief.transform.position = vecPosition - new Vector3( 0f, StaircaseSize.y / 2, 0f );

		if( Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.thiefModeCount].turn )
		{
			Singleton<GameData>.Instance.isTurnThief = true;
		}

		Thief.transform.position	= vecPosition - new Vector3( 0f, StaircaseSize.y / 2, 0f );
	}

	public void updateStartThiefPosition()
	{
		_updateThiefPosition();
		// Mirrors the thief horizontally (x scale −1) when its block is not on the left side.
		if( !Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.thiefModeCount].isLeft )
		{
			Thief.transform.localScale	= new Vector3( -1f, 1f, 1f );
		}
		else
		{
			Thief.transform.localScale	= new Vector3( 1f, 1f, 1f );
		}
	}

	// 도둑을 잡았는지 확인하기
	private void _updateCatchThief()
	{
		// Gap between thief and player; an overshoot is clamped to 0, so reaching or passing the
		// thief's stair counts as a catch.
		int minusCount		= Singleton<GameData>.Instance.thiefModeCount - Singleton<GameData>.Instance.StaircaseCount;

		if( minusCount < 0 )
		{
			minusCount	= 0;
		}

		if( minusCount == 0 )
		{
			Singleton<GameData>.Instance.isCatchThief	= true;
			Thief.GetComponent<ThiefMove>().ThiefCatch();
		}
	}

	// 쿠폰
	private void _openKeyboard()
	{
		// Polled from Update only while bStart is false. Only an 8-character entry sends a
		// request; any other length just closes the keyboard.
		if (_keyboard.done) {
			_inputText	= _keyboard.text;
			_isOpenKeyboard = false;
			// 8자리 번호면 쿠폰 사용 요청
			if ( _inputText.Length == 8 )
			{
				// The handler is registered lazily on the first coupon and kept afterwards.
				if(!_isRegisterCouponHandler)
				{
					Singleton<RequestServer>.Instance.OnHttpRequest += new RequestServer.HttpRequestDelegate( HandleOnHttpRequest );
					_isRegisterCouponHandler	= true;
				}
				Singleton<RequestServer>.Instance.requestCoupon(_inputText);
				ConnectPanel.SetActive(true);
				// Touch on the UI camera stays off until HandleOnHttpRequest turns it back on.
				GameObject.Find("Camera").GetComponent<UICamera>().useTouch = false;
			}
		}
	}

	private void HandleOnHttpRequest( int id, string resData )
	{
		// Touch and the connect panel are restored before any early return, so a failed reply
		// never leaves the UI locked.
		GameObject.Find("Camera").GetComponent<UICamera>().useTouch = true;
		ConnectPanel.SetActive(false);
		// An empty reply is treated as a network failure.
		if(resData == string.Empty)
		{
			// 네트워크 연결 실패
			_showMessageBox( GameData.MESSAGE_TYPE.NETWORK_ERROR );
			return;
		}

		// The id argument is not examined; resData is parsed as a coupon reply. Convert.ToInt32
		// throws if a field is not numeric text.
		JsonData resJsonData = JsonMapper.ToObject(resData);

		int coupon_error	= System.Convert.ToInt32(resJsonData["error"].ToString());

		// An error of −1 means success. 2 is reported as an already-used coupon, and any other
		// value as unusable.
		if( coupon_error != -1 )
		{ 
			// 사용된 쿠폰
			if( coupon_error == 2 )
			{
				_showMessageBox( GameData.MESSAGE_TYPE.COUPON_USED );
			}
			else
			{
				_showMessageBox( GameData.MESSAGE_TYPE.COUPON_NOT_USE );
			}
			return;
		}
		
		// 쿠폰 타입
		int coupon_type		= System.Convert.ToInt32(resJsonData["itemtype"].ToString());
		// itemtype picks the reward and itemcount its amount. Coins, gems and PvP tickets are
		// added, while total, best, win and lose values are replaced outright.
		int coupon_count	= System.Convert.ToInt32(resJsonData["itemcount"].ToString());

		// 코인
		if( coupon_type == 1 )
		{
			// Coins are added, saved through updateCoinCount, and the label named "main_coin" is
			// refreshed by looking it up.
			Singleton<UserData>.Instance.coinCount	+= coupon_count;
			Singleton<UserData>.Instance.updateCoinCount();
			
			GameObject.Find("main_coin").GetComponent<UILabel>().text	= Singleton<UserData>.Instance.coinCount.ToString();
		}
		// total
		else if( coupon_type == 2 )
		{
			// Replaces the total score with the coupon amount rather than adding to it.
			Singleton<UserData>.Instance.TotalScore	= coupon_count;
			Singleton<UserData>.Instance.updateTotalScore();
		}
		// best
		else if( coupon_type == 3 )
		{
			Singleton<UserData>.Instance.BestScore	= coupon_count;
			Singleton<UserData>.Instance.updateBestScore();
		}
		// 젬
		else if( coupon_type == 10 )
		{
			Singleton<UserData>.Instance.gemCount	+= coupon_count;
			Singleton<UserData>.Instance.updateGemCount();
		}
		// 미션 초기화
		else if( coupon_type == 11 )
		{
			Singleton<UserData>.Instance.initMission();
		}
		// 펫
		else if( coupon_type >= 100 && coupon_type < 200 )
		{
			// Types 100–199 grant pets: the pet id is the type minus 100, so 103 grants PET_ID 3
			// with coupon_count as the amount.
			Singleton<UserData>.Instance.updatePetCount( (GameData.PET_ID)(coupon_type - 100), coupon_count );
		}
		// 대전
		else if( coupon_type == 901 )
		{
			// The ticket total is written to SaveData and saved right away, then the ticket UI is
			// refreshed.
			Singleton<UserData>.Instance.pvpTicketCount	+= coupon_count;
			Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.PVP_TICKET, Singleton<UserData>.Instance.pvpTicketCount.ToString() );
			Singleton<SaveData>.Instance.updateSaveData();
			
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updatePvpTicketUI();		
		}
		else if( coupon_type == 902 )
		{
			// Win and lose counts are replaced on GPGSManager's player info and then saved.
			GPGSManager.getInstance().playerInfo.winCount	= coupon_count;
			Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.WIN_COUNT, 
				GPGSManager.getInstance().playerInfo.winCount.ToString() );
			Singleton<SaveData>.Instance.updateSaveData();
		}
		else if( coupon_type == 903 )
		{
			GPGSManager.getInstance().playerInfo.loseCount	= coupon_count;
			Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.LOSE_COUNT, 
				GPGSManager.getInstance().playerInfo.loseCount.ToString() );
			Singleton<SaveData>.Instance.updateSaveData();
		}

		// Reached for every success reply, including types that match none of the branches above.
		_showMessageBox( GameData.MESSAGE_TYPE.COUPON_COMPLETE );
	}

	public void onCouponButtonTouch()
	{
		// Opens the keyboard with empty text; _openKeyboard reads the result on later frames.
		if( !_isOpenKeyboard )
		{
			_keyboard = TouchScreenKeyboard.Open(string.Empty);
			_isOpenKeyboard = true;
		}
	}

	// 엘리베이터 대쉬 버튼
	public void onDashButtonTouch()
	{
		// The elevator costs coins. With 300 coins and price 200, the dash starts and 100 remain;
		// with too few coins the coin shop opens instead.
		int itemPrice		= Singleton<GameData>.Instance.gameItemInfoDic[GameData.GAME_ITEM.ELEVATOR].price;
		int elevatorMaxCount	= Singleton<GameData>.Instance.ELEVATOR_MAX_COUNT;
		if( Singleton<UserData>.Instance.coinCount >= itemPrice )
		{
			// _dashMaxCount must be set before _onStartDash, which reads it to choose the elevator
			// type.
			_dashMaxCount	= elevatorMaxCount;
			_onStartDash();
			// The deduction happens after the dash has started, and the in-game coin label is
			// found by name.
			Singleton<UserData>.Instance.coinCount	= Singleton<UserData>.Instance.coinCount - itemPrice;
			Singleton<UserData>.Instance.updateCoinCount();

			GameObject.Find("game_coin").GetComponent<UILabel>().text	= Singleton<UserData>.Instance.coinCount.ToString();
		}
		else
		{
			Singleton<GameData>.Instance.showCoinShop();
		}
	}

	public void onDashHighButtonTouch()
	{	
		// Same flow as the normal elevator, with the high elevator's coin price and step count.
		int itemPrice		= Singleton<GameData>.Instance.gameItemInfoDic[GameData.GAME_ITEM.ELEVATOR_HIGH].price;
		int elevatorMaxCount	= Singleton<GameData>.Instance.ELEVATOR_HIGH_MAX_COUNT;
		if( Singleton<UserData>.Instance.coinCount >= itemPrice )
		{
			_dashMaxCount	= elevatorMaxCount;
			_onStartDash();
			Singleton<UserData>.Instance.coinCount	= Singleton<UserData>.Instance.coinCount - itemPrice;
			Singleton<UserData>.Instance.updateCoinCount();

			GameObject.Find("game_coin").GetComponent<UILabel>().text	= Singleton<UserData>.Instance.coinCount.ToString();
		}
		else
		{
			Singleton<GameData>.Instance.showCoinShop();
		}
	}

	// 대쉬 진행
	private void _runDash()
	{
		// Advances one dash stage per frame. The elevator enters; after 0.3 s the player and pet
		// hide; after another 0.9 s the elevator plays its out clip; 0.5 s later it hides and
		// steps begin.
		switch( _dashIndex )
		{
			// 대시 시작
			case DASH_INDEX.DASH_START :
				if( _dashIndexTime >= 0.3f )
				{
					Player.SetActive( false );
					Player.GetComponent<PlayerMove>().setActiveEffect( false );
					Pet.SetActive( false );

					_dashIndex = DASH_INDEX.DASH_HIDE_PLAYER;
					_dashIndexTime 		= 0f;
				}
				break;

			// 캐릭터 숨기기
			case DASH_INDEX.DASH_HIDE_PLAYER :
				if( _dashIndexTime >= 0.9f )
				{
					_completeElevatorInAnimation();
					_dashIndex		= DASH_INDEX.DASH_COMPLETE_IN_ANI;
					_dashIndexTime			= 0f;
				}
				break;
			
			// 입장 모션 완료 
			case DASH_INDEX.DASH_COMPLETE_IN_ANI :
				if( _dashIndexTime >= 0.5f )
				{
					Elevator.SetActive( false );
					_isStartDash	= true;
					_dashIndex		= DASH_INDEX.DASH_ON;
					_dashIndexTime			= 0f;
				}
				break;
			
			// 캐릭터 올리기 시작
			default :
				if( _nowDashCount < _dashMaxCount )
				{
					// A step fires once at least 0.02 s has built up. At 60 fps (about 0.0167 s a
					// frame) that is every second frame, so 50 steps take about 100 frames,
					// roughly 1.7 s.
					if( _dashTime >= 0.02f )
					{
						// Each step follows the current block's turn flag, so the dash always
						// takes the right move. It goes through _upCharacter or _turnCharacter, so
						// gauge, score, coins and the pet record update per step.
						bool turn	= Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.StaircaseCount].turn;
						if( turn )
						{
							_turnCharacter();
						}
						else
						{
							_upCharacter();
						}

						_dashTime	= 0f;
						_nowDashCount++;
					}

					_dashTime	+= Time.deltaTime;
				}
				else
				{
					// Ending the dash clears bStart, so Update pauses gameplay until the next tap
					// restarts it through _updateTutorial.
					bStart			= false;
					_isStartDash	= false;

					// 이펙트 초기화
					GuageBar.spriteName = "ui_guageBar";
					// The gauge flash is cleared so the bar does not keep the effect sprite after
					// the dash.
					GuageLayer.spriteName = "ui_guageBG";
					_gaugeEffectTime		= 0f;

					// 펫 올리기
					PlayerMove player	= Player.GetComponent<PlayerMove>();
					// The pet is placed on the player's final position and flipped when their x
					// scales differ, since it did not follow during the dash.
					PetMove pet			= Pet.GetComponent<PetMove>();

					bool isTurn	= false;
					if( player.transform.localScale.x != pet.transform.localScale.x )
					{
						isTurn	= true;
					}
					
					Pet.GetComponent<PetMove>().setPosition( player.transform.localPosition, isTurn );

					// Moves the pet counter up so the pet does not replay the steps recorded
					// during the dash.
					_petStairsCount	= Singleton<GameData>.Instance.StaircaseCount;

					// 코인 멀티플 표시
					Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateMultipleCoinUI();
					// Brings the elevator back to drop the player off; the rest is chained through
					// animation callbacks.
					_completeStartDash();
				}
				break;
		}
	}

	// 대쉬 시작하는 함수
	private void _onStartDash()
	{
		// Setting bStart makes Update run this dash and the mode updater from the next frame; the
		// tutorial and the up and turn buttons are hidden for the ride.
		bStart	= true;
		if( bStart )
		{
			_hideTutorial();
		}

		TurnButton.SetActive( false );
		UpButton.SetActive( false );
		_isElevatorHigh	= false;

		// 엘리베이터 타입 구분
		if( _dashMaxCount == Singleton<GameData>.Instance.ELEVATOR_HIGH_MAX_COUNT )
		{
			// Both elevator sizes use ElevatorPrefab; only the clip names differ, chosen by this
			// flag.
			_isElevatorHigh	= true;
		}

		// 엘리베이터 업 시킴
		Elevator = Instantiate( ElevatorPrefab ) as GameObject;
		Elevator.transform.parent = this.transform;

		Vector3 elevatorPos	= Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.StaircaseCount].objBlock.transform.position;
		// The elevator appears 0.5 right of, 2.5 below and 1 behind the current block.
		Elevator.transform.position = elevatorPos + new Vector3( 0.5f, -2.5f, 1f );

		string aniName	= "item_elevator_in";
		if( _isElevatorHigh )
		{
			aniName	= "item_elevator2_in";
		}
		Elevator.GetComponent<tk2dSpriteAnimator>().Play( aniName );

		// Elevator sounds check the Music setting.
		if( Singleton<GameData>.Instance.Music )
		{
			audio.PlayOneShot( Elevator.GetComponent<UIElevator>().soundIn );
		}

		// 코인 멀티플 텍스쳐 숨기기
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().hideMultipleCoinUI();

		// Set last, once the elevator and UI are ready.
		_isStartDash = true;
	}

	// 대쉬 시작이 끝난 함수
	private void _completeStartDash()
	{
		Elevator.SetActive( true );
		Vector3 elevatorPos	= Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.StaircaseCount].objBlock.transform.position;
		// The drop-off elevator sits 3 below the block the dash ended on.
		Elevator.transform.position = elevatorPos + new Vector3( -0f, -3f, 1f );

		string aniName	= "item_elevator_in";
		if( _isElevatorHigh )
		{
			aniName	= "item_elevator2_in";
		}
		Elevator.GetComponent<tk2dSpriteAnimator>().Play( aniName );

		// Assignment replaces any earlier callback, so only completeDashInAnimation runs when this
		// clip ends.
		Elevator.GetComponent<tk2dSpriteAnimator>().AnimationCompleted		= completeDashInAnimation;

		if( Singleton<GameData>.Instance.Music )
		{
			audio.PlayOneShot( Elevator.GetComponent<UIElevator>().soundStop );
		}
	}

	private void completeDashInAnimation( tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip )
	{
		// Runs when the drop-off entry clip finishes: the player, pet and buttons come back before
		// the elevator leaves.
		Player.SetActive( true );
		Player.GetComponent<PlayerMove>().setActiveEffect( true );
		Pet.SetActive( true );

		TurnButton.SetActive( true );
		UpButton.SetActive( true );

		string aniName	= "item_elevator_out";
		if( _isElevatorHigh )
		{
			aniName	= "item_elevator2_out";
		}
		Elevator.GetComponent<tk2dSpriteAnimator>().Play( aniName );

		// Chains the next stage: completeDashOutAnimation runs when the out clip ends.
		Elevator.GetComponent<tk2dSpriteAnimator>().AnimationCompleted		= completeDashOutAnimation;

		if( Singleton<GameData>.Instance.Music )
		{
			audio.PlayOneShot( Elevator.GetComponent<UIElevator>().soundOut );
		}
	}

	private void completeDashOutAnimation( tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip )
	{
		// Hides the elevator and clears the callback so later clips on this animator trigger
		// nothing.
		Elevator.SetActive( false );
		Elevator.GetComponent<tk2dSpriteAnimator>().AnimationCompleted		= null;
	}

	private void _completeElevatorInAnimation()
	{
		// Called when the hide stage ends; no callback is set, because _runDash's 0.5 s timer
		// hides the elevator.
		string aniName	= "item_elevator_out";
		if( _isElevatorHigh )
		{
			aniName	= "item_elevator2_out";
		}
		Elevator.GetComponent<tk2dSpriteAnimator>().Play( aniName );

		if( Singleton<GameData>.Instance.Music )
		{
			audio.PlayOneShot( Elevator.GetComponent<UIElevator>().soundOut );
		}
	}
	
	private void startOutAnimation( tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip )
	{
		Elevator.SetActive( false );
		_isStartDash		= true;
		Elevator.GetComponent<tk2dSpriteAnimator>().AnimationCompleted		= null;
	}

	//===============================================================
	// 일반 모드 및 타임어택 모드
	//===============================================================
	public void updateTimeMode()
	{
		// Formats the time-attack clock as m:ss.cc. For 75.456 s: seconds 15, minutes 1,
		// hundredths (int)(7545.6 % 100) = 45, giving "1:15.45".
		int sec		= (int)Singleton<GameData>.Instance.timeModeStartTime % 60;
		int min		= (int)Singleton<GameData>.Instance.timeModeStartTime / 60;
		int msec	= (int)(Singleton<GameData>.Instance.timeModeStartTime * 100f % 100f);

		// From 10 minutes on, the label is pinned at 9:59.99.
		if( min > 9 )
		{
			min		= 9;
			sec		= 59;
			msec	= 99;
		}

		string sSec		= sec.ToString();
		if( sec < 10 )
		{
			sSec		= "0" + sSec;
		}

		string sMsec	= msec.ToString();
		if( msec < 10 )
		{
			sMsec		= "0" + sMsec;
		}
		
		string strTime		= min.ToString() + ":" + sSec + "." + sMsec;
		timeModeLabel.text	= strTime;
	}

	//===============================================================
	// Show message box
	//===============================================================
	private void _showMessageBox( GameData.MESSAGE_TYPE messageType )
	{
		// Every message box goes through AndroidPluginManager.
		AndroidPluginManager.GetInstance().AndroidMessageBox( messageType );
	}

	//===============================================================
	// 진행속도 상승
	//===============================================================
	private void _checkIncreaseSpeed()
	{
		// Called once per climb before StaircaseCount is incremented, so the thresholds test the
		// count before the current step.
		if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME )
		{
			if( _isCheckAddSpeed )
			{
				// With 0.12 drain, +0.08 every 20 climbs: the first step lands on the 21st climb,
				// because the counter increments after this test. Once GuageSpeed is at or over
				// _maxAddSpeed, it is pinned there and the ramp stops for good.
				if( _nowStairsCount >= _maxCount )
				{
					if( GuageSpeed < _maxAddSpeed )
					{
						GuageSpeed += _addSpeed;
					}
					else
					{
						GuageSpeed = _maxAddSpeed;	
						_isCheckAddSpeed = false;
					}

					_nowStairsCount = 0;
				}

				if( Singleton<GameData>.Instance.StaircaseCount > 500 )
				{
					_maxCount = 100;
					_addSpeed = 0.01f;
				}
				else if( Singleton<GameData>.Instance.StaircaseCount >= 320 )
				{
					// From 320 stairs, _maxCount 0 and _addSpeed 0 make every climb a step of
					// zero, so the speed holds; above 500 it resumes at 0.01 every 100 climbs.
					_maxCount = 0;
					_addSpeed = 0f;
				}

				_nowStairsCount++;
			}
		}
		else
		{
			if( _isCheckAddSpeed )
			{			
				if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.WAVE )
				{
					// 웨이브속도 증가
					if( _nowStairsCount >= _maxCount )
					{
						// Wave mode speeds up the rising wave instead of the gauge, every
						// _maxCount climbs.
						_waveSpeed	+= _addWaveSpeed;
						_nowStairsCount = 0;
					}

					// The wave step shrinks with height: 0.1 from 100 stairs, 0.02 from 200, and
					// 0.01 every 100 climbs from 500. Wave mode never clears _isCheckAddSpeed, so
					// it keeps ramping.
					if( Singleton<GameData>.Instance.StaircaseCount >= 500 )
					{
						_addWaveSpeed	= 0.01f;
						_maxCount		= 100;
					}
					else if( Singleton<GameData>.Instance.StaircaseCount >= 200 )
					{
						_addWaveSpeed	= 0.02f;
					}
					else if( Singleton<GameData>.Instance.StaircaseCount >= 100 )
					{
						_addWaveSpeed	= 0.1f;
					}
				}
				else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.THIEF )
				{
					// 해당 구간이 되어야 하는 이유.
					// 속도가 느려지는 텀이 발생한다. 그래서 워프해서 당겨짐
					// 따라서 스타트 카운트 50개당 한번씩 증가하도록 조정해서 그 텀을 줄여줌
					if( Singleton<GameData>.Instance.StaircaseCount <= 400 && 
						Singleton<GameData>.Instance.StaircaseCount % 50 == 0 )
					{
						// Each such stair shifts thiefDefaultSpeed by an amount based on
						// ThiefScore and adds the result to the candidate intervals.
						Singleton<GameData>.Instance.thiefDefaultSpeed	= 
							Singleton<GameData>.Instance.thiefDefaultSpeed +
							Singleton<GameData>.Instance.getThiefDecreaseSpeed( Singleton<UserData>.Instance.ThiefScore );

						_thiefSpeedList.Add( Singleton<GameData>.Instance.thiefDefaultSpeed );
					}
				}
				else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT )
				{
					// 메가볼트모드 
					if( Singleton<GameData>.Instance.voltMainTime >= 100f )
					{
						// Megavolt tightens with play time, not stairs: the default interval drops
						// by 0.03 per 10 s band, from 0.47 at 10 s to 0.2 at 100 s. Each climb
						// also resets voltMaxTime to that default.
						Singleton<GameData>.Instance.voltDefaultTime	= 0.2f;
						Singleton<GameData>.Instance.voltMaxTime		= 
							Singleton<GameData>.Instance.voltDefaultTime;
					}
					else if( Singleton<GameData>.Instance.voltMainTime >= 90f )
					{
						Singleton<GameData>.Instance.voltDefaultTime	= 0.23f;
						Singleton<GameData>.Instance.voltMaxTime		= 
							Singleton<GameData>.Instance.voltDefaultTime;
					}
					else if( Singleton<GameData>.Instance.voltMainTime >= 80f )
					{
						Singleton<GameData>.Instance.voltDefaultTime	= 0.26f;
						Singleton<GameData>.Instance.voltMaxTime		= 
							Singleton<GameData>.Instance.voltDefaultTime;
					}
					else if( Singleton<GameData>.Instance.voltMainTime >= 70f )
					{
						Singleton<GameData>.Instance.voltDefaultTime	= 0.29f;
						Singleton<GameData>.Instance.voltMaxTime		= 
							Singleton<GameData>.Instance.voltDefaultTime;
						
						// The volt random stair range widens in the 10, 30, 50 and 70 s bands (max
						// 5, 6, 7, 8). The other bands keep whatever range was last set.
						Singleton<GameData>.Instance.voltRandomMinStairs	= 2;
						Singleton<GameData>.Instance.voltRandomMaxStairs	= 8;
					}
					else if( Singleton<GameData>.Instance.voltMainTime >= 60f )
					{
						Singleton<GameData>.Instance.voltDefaultTime	= 0.32f;
						Singleton<GameData>.Instance.voltMaxTime		= 
							Singleton<GameData>.Instance.voltDefaultTime;
					}
					else if( Singleton<GameData>.Instance.voltMainTime >= 50f )
					{
						Singleton<GameData>.Instance.voltDefaultTime	= 0.35f;
						Singleton<GameData>.Instance.voltMaxTime		= 
							Singleton<GameData>.Instance.voltDefaultTime;
						
						Singleton<GameData>.Instance.voltRandomMinStairs	= 2;
						Singleton<GameData>.Instance.voltRandomMaxStairs	= 7;
					}
					else if( Singleton<GameData>.Instance.voltMainTime >= 40f )
					{
						Singleton<GameData>.Instance.voltDefaultTime	= 0.38f;
						Singleton<GameData>.Instance.voltMaxTime		= 
							Singleton<GameData>.Instance.voltDefaultTime;
					}
					else if( Singleton<GameData>.Instance.voltMainTime >= 30f )
					{
						Singleton<GameData>.Instance.voltDefaultTime	= 0.41f;
						Singleton<GameData>.Instance.voltMaxTime		= 
							Singleton<GameData>.Instance.voltDefaultTime;
						
						Singleton<GameData>.Instance.voltRandomMinStairs	= 2;
						Singleton<GameData>.Instance.voltRandomMaxStairs	= 6;
					}
					else if( Singleton<GameData>.Instance.voltMainTime >= 20f )
					{
						Singleton<GameData>.Instance.voltDefaultTime	= 0.44f;
						Singleton<GameData>.Instance.voltMaxTime		= 
							Singleton<GameData>.Instance.voltDefaultTime;
					}
					else if( Singleton<GameData>.Instance.voltMainTime >= 10f )
					{
						Singleton<GameData>.Instance.voltDefaultTime	= 0.47f;
						Singleton<GameData>.Instance.voltMaxTime		= 
							Singleton<GameData>.Instance.voltDefaultTime;
						
						Singleton<GameData>.Instance.voltRandomMinStairs	= 2;
						Singleton<GameData>.Instance.voltRandomMaxStairs	= 5;
					}
				}
				else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD )
				{
					// Hard mode has no cap: the drain grows by _addSpeed every _maxCount climbs
					// for the whole run.
					if( _nowStairsCount >= _maxCount )
					{
						GuageSpeed += _addSpeed;

						if( Singleton<GameData>.Instance.isDebugMode )
						{
							guageSpeedLabel.GetComponent<UILabel>().text = GuageSpeed.ToString();
						}
						
						_nowStairsCount = 0;
					}

					// The hard-mode step shrinks with height: 0.02 from 80 stairs, 0.01 from 180
					// and 0.005 from 380, after initHardMode's 0.06.
					if( Singleton<GameData>.Instance.StaircaseCount >= 380 )
					{
						_addSpeed = 0.005f;
					}
					else if( Singleton<GameData>.Instance.StaircaseCount >= 180 )
					{
						_addSpeed = 0.01f;
					}
					else if( Singleton<GameData>.Instance.StaircaseCount >= 80 )
					{
						_addSpeed = 0.02f;
					}
				}
				else
				{
					if( _nowStairsCount >= _maxCount )
					{
						if( GuageSpeed < _maxAddSpeed )
						{
							GuageSpeed += _addSpeed;
						}
						else
						{
							GuageSpeed = _maxAddSpeed;
							_isCheckAddSpeed = false;
						}

						_nowStairsCount = 0;
					}

					// Same banding as realtime, plus a 0.04 step from 100 to 319 stairs.
					if( Singleton<GameData>.Instance.StaircaseCount > 500 )
					{
						_maxCount = 100;
						_addSpeed = 0.01f;
					}
					else if( Singleton<GameData>.Instance.StaircaseCount >= 320 )
					{
						_maxCount = 0;
						_addSpeed = 0f;
					}
					else if( Singleton<GameData>.Instance.StaircaseCount >= 100 )
					{
						_addSpeed = 0.04f;
					}
				}

				// One counter serves every non-realtime mode, including thief and megavolt, which
				// never reset it.
				_nowStairsCount++;
			}
		}
	}

	//===============================================================
	// 게임 튜토리얼 진행 중인지 체크
	//===============================================================
	private void _hideTutorial()
	{		
		// One-shot: hides the tutorial, the thief info panel, the hard-mode upgrade panel in hard
		// mode, and the item background.
		if( _isActiveTutorial )
		{
			Tutorial.SetActive( false );
			ThiefModeInfoPanel.SetActive( false );
			if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD )
			{
				HardModeUpgradePanel.SetActive( false );
			}
			
			_isActiveTutorial	= false;
			gameItemBg.SetActive( false );
		}
	}

	//===============================================================
	// 펫과 같이 달리는지 확인하는 메소드
	//===============================================================
	private bool _updateCombinePet()
	{
		// Writes the current character's left, right, drop and drop-sprite names into the shared
		// CharacterPath entry, so later readers such as updateCharacterAniName see them. The
		// paired set ("…2") is used only outside realtime mode.
		bool isRealTime	= false;
		if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME ) 
		{
			isRealTime	= true; 
		}

		// 현재 선택된 펫 구하기
		bool isActiveCombineAnimation	= false;
		GameData.CHAR_ID charID		= Singleton<GameData>.Instance.SelectCharacter;
		GameData.PET_ID	  petID		= Singleton<GameData>.Instance.SelectPet;
		// Santa, snowman, wolfgirl and swordman each switch to the paired set only with one
		// specific pet; the base branch writes the original names back, so the change does not
		// persist across selections.
		if( charID == GameData.CHAR_ID.CHAR_SANTA )
		{
			if( petID == GameData.PET_ID.PET_RUDOLPH && !isRealTime )
			{
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SANTA].aniName.aniLeft = "santa_left2";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SANTA].aniName.aniRight = "santa_right2";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SANTA].aniName.aniDrop = "santa_drop2";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SANTA].aniName.sprDrop = "santa_drop_hp2";

				Player.GetComponent<PlayerMove>().SpeedEffect.transform.GetComponent<tk2dSpriteAnimator>().Play( "effect_santa2_speed" );
				isActiveCombineAnimation	= true;
			}
			else
			{
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SANTA].aniName.aniLeft = "santa_left";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SANTA].aniName.aniRight = "santa_right";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SANTA].aniName.aniDrop = "santa_drop";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SANTA].aniName.sprDrop = "santa_drop_hp";

				Player.GetComponent<PlayerMove>().SpeedEffect.transform.GetComponent<tk2dSpriteAnimator>().Play( "effect_santa_speed" );
			}
		}
		else if( charID == GameData.CHAR_ID.CHAR_SNOWMAN )
		{
			if( petID == GameData.PET_ID.PET_POLARBEAR && !isRealTime )
			{
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SNOWMAN].aniName.aniLeft = "snowman_left2";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SNOWMAN].aniName.aniRight = "snowman_right2";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SNOWMAN].aniName.aniDrop = "snowman_drop2";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SNOWMAN].aniName.sprDrop = "snowman_drop_hp2";

				Player.GetComponent<PlayerMove>().SpeedEffect.transform.GetComponent<tk2dSpriteAnimator>().Play( "effect_snowman2_speed" );
				isActiveCombineAnimation	= true;
			}
			else
			{
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SNOWMAN].aniName.aniLeft = "snowman_left";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SNOWMAN].aniName.aniRight = "snowman_right";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SNOWMAN].aniName.aniDrop = "snowman_drop";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SNOWMAN].aniName.sprDrop = "snowman_drop_hp";

				Player.GetComponent<PlayerMove>().SpeedEffect.transform.GetComponent<tk2dSpriteAnimator>().Play( "effect_snowman_speed" );
			}
		}
		else if( charID == GameData.CHAR_ID.CHAR_WOLFGIRL )
		{
			if( petID == GameData.PET_ID.PET_WOLF && !isRealTime )
			{
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_WOLFGIRL].aniName.aniLeft = "wolfgirl_left2";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_WOLFGIRL].aniName.aniRight = "wolfgirl_right2";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_WOLFGIRL].aniName.aniDrop = "wolfgirl_drop2";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_WOLFGIRL].aniName.sprDrop = "wolfgirl_drop_hp2";

				Player.GetComponent<PlayerMove>().SpeedEffect.transform.GetComponent<tk2dSpriteAnimator>().Play( "effect_wolfgirl2_speed" );
				isActiveCombineAnimation	= true;
			}
			else
			{
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_WOLFGIRL].aniName.aniLeft = "wolfgirl_left";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_WOLFGIRL].aniName.aniRight = "wolfgirl_right";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_WOLFGIRL].aniName.aniDrop = "wolfgirl_drop";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_WOLFGIRL].aniName.sprDrop = "wolfgirl_drop_hp";

				Player.GetComponent<PlayerMove>().SpeedEffect.transform.GetComponent<tk2dSpriteAnimator>().Play( "effect_wolfgirl_speed" );
			}
		}
		else if( charID == GameData.CHAR_ID.CHAR_SWORDMAN )
		{
			if( petID == GameData.PET_ID.PET_DONKEY && !isRealTime )
			{
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SWORDMAN].aniName.aniLeft = "swordman_left2";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SWORDMAN].aniName.aniRight = "swordman_right2";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SWORDMAN].aniName.aniDrop = "swordman_drop2";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SWORDMAN].aniName.sprDrop = "swordman_drop_hp2";

				Player.GetComponent<PlayerMove>().SpeedEffect.transform.GetComponent<tk2dSpriteAnimator>().Play( "effect_swordman2_speed" );
				isActiveCombineAnimation	= true;
			}
			else
			{
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SWORDMAN].aniName.aniLeft = "swordman_left";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SWORDMAN].aniName.aniRight = "swordman_right";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SWORDMAN].aniName.aniDrop = "swordman_drop";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_SWORDMAN].aniName.sprDrop = "swordman_drop_hp";

				Player.GetComponent<PlayerMove>().SpeedEffect.transform.GetComponent<tk2dSpriteAnimator>().Play( "effect_swordman_speed" );
			}
		}
		else if( charID == GameData.CHAR_ID.CHAR_ANIMAL )
		{
			// The animal character uses the paired set with any pet but never sets the return
			// flag, so its pet stays visible.
			if( petID != GameData.PET_ID.PET_EMPTY && !isRealTime )
			{
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_ANIMAL].aniName.aniLeft = "animal2_left";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_ANIMAL].aniName.aniRight = "animal2_right";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_ANIMAL].aniName.aniDrop = "animal2_drop";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_ANIMAL].aniName.sprDrop = "animal2_drop_hp";

				Player.GetComponent<PlayerMove>().SpeedEffect.transform.GetComponent<tk2dSpriteAnimator>().Play( "effect_animal2_speed" );
			}
			else
			{
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_ANIMAL].aniName.aniLeft = "animal_left";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_ANIMAL].aniName.aniRight = "animal_right";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_ANIMAL].aniName.aniDrop = "animal_drop";
				Singleton<GameData>.Instance.CharacterPath[GameData.CHAR_ID.CHAR_ANIMAL].aniName.sprDrop = "animal_drop_hp";

				Player.GetComponent<PlayerMove>().SpeedEffect.transform.GetComponent<tk2dSpriteAnimator>().Play( "effect_animal_speed" );
			}
		}

		// True only when a character-specific pair matched; _updateTutorial then hides the pet.
		return isActiveCombineAnimation;
	}

	private void _updateTutorial()
	{
		// 게임 시작
		if( !bStart )
		{
			// On the first climb of a run, a matched pair hides the separate pet object.
			if( _updateCombinePet() )
			{
				Pet.SetActive( false );
			}

			// The run's first tap (tutorial still shown) charges and applies the pre-run boosts; the
			// tap that resumes after a dash does not.
			if( _isActiveTutorial )
			{
				_checkUseGameItem();
			}

			// 게임 시작했음.
			bStart = true;
		}

		// 튜토리얼 끄기
		if( _isActiveTutorial )
		{
			_hideTutorial();
		}
	}

	/// <summary>
	/// Hard mode flashes the segment holding the top of the gauge before this climb's fill is
	/// added. Other modes swap the bar sprite, and the background too when PlayerMove reports a
	/// full gauge.
	/// </summary>
	private void _playGuageEffect()
	{
		if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD )
		{
			GuageBarList[_getNowHardGuageIndex()].setEffect();
		}
		else
		{
			GuageBar.spriteName = "ui_guageEffect";
			if( Player.GetComponent<PlayerMove>().bFullGuage )
			{
				GuageLayer.spriteName = "ui_guageFull";
			}
		}
	}

	private void _initGuageEffect()
	{
		// Puts back the normal gauge sprites for whichever gauge the current mode uses.
		if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD )
		{
			_initHardModeGuageEffect();
		}
		else
		{
			GuageBar.spriteName = "ui_guageBar";
			GuageLayer.spriteName = "ui_guageBG";
		}
	}

	private void _updateGuage()
	{
		// The bonus map adds no fill, since its bar is driven by the countdown.
		if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD )
		{
			_addHardModeGaugeBar( AddGuageSpeed );
		}
		else
		{
			if( Singleton<GameData>.Instance.SelectMap != GameData.MAP_ID.MAP_BONUS )
			{	
				_addGaugeBar( AddGuageSpeed );
			}
		}
	}

	/// <summary>
	/// Order matters in this climb. Pause and fail checks come first, then the run start and block
	/// generation, then the current block's turn flag and the next block's position. The speed ramp
	/// and gauge run while StaircaseCount still has its old value; then the count rises, the player
	/// moves, the pet replays, and coins and score update.
	/// </summary>
	private void _upCharacter()
	{
		// 게임이 중지 됬다면 터치 안되게 하기
		if( Singleton<GameData>.Instance.Pause )
		{
			return;
		}

		// 캐릭터가 안죽었다면.
		if( !Singleton<GameData>.Instance.Failed && !Singleton<GameData>.Instance.isMiss )
		{
			// 게이지 이펙트 시작
			_isActiveGaugeEffect	= true;
			// Restarting the timer each climb makes the flash last about 0.05 s after the latest
			// climb.
			_gaugeEffectTime		= 0f;

			// 맵을 내려가게 해주는 변수
			if( Singleton<GameData>.Instance.StaircaseCount > 10 )
			{
				// The background scrolls at −0.61 for the first ten stairs and then at
				// −fScrollSpeed.
				TestBG.GetComponent<ScrollingMap>().speed = -fScrollSpeed;
			}
			else
			{
				TestBG.GetComponent<ScrollingMap>().speed = -0.61f;
			}
			
			if( !bStart )
			{
				// On a run's first climb bStart is still false here (the tutorial update below
				// sets it), so the background does not scroll for that step.
				TestBG.GetComponent<ScrollingMap>().speed = 0;	
			}

			// 튜토리얼 업데이트
			_updateTutorial();

			// 블록 생성 체크
			if( Stage.GetComponent<StageMgr>().nextHeightCount - 20 < Singleton<GameData>.Instance.StaircaseCount )
			{ 
				// More blocks are requested whenever the player is within 20 of nextHeightCount,
				// which keeps block StaircaseCount + 1 available for nextPos.
				Stage.GetComponent<StageMgr>().NextBlock();
			}

			// 다음 계단 가져오기
			bool turn = Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.StaircaseCount].turn;
			// The target is the next block's centre minus half a block height, the same footing
			// used for the start positions.
			Vector3 nextPos = Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.StaircaseCount + 1].objBlock.transform.position
						  - new Vector3(0,StaircaseSize.y / 2,0);

			_checkIncreaseSpeed();

			// 게이지 이펙트 재생
			_playGuageEffect();

			// 게이지 증가
			_updateGuage();

			// 계단 카운드
			Singleton<GameData>.Instance.StaircaseCount++;
			// Counts down on every climb in every mode. Time attack shows it as stairs left, and
			// StringRanking treats a value above 0 as a time-over.
			Singleton<GameData>.Instance.timeModeCount--;

			// The player is told whether the block being left is a turn.
			Player.GetComponent<PlayerMove>().CharacterUp( nextPos, turn );

			// 펫 캐릭터 재생
			if( _petStairsCount < Singleton<GameData>.Instance.StaircaseCount - 2 )
			{
				// Once the pet is more than two stairs behind, it replays the step recorded two
				// climbs ago. Entry k−1 in positionList is the spot after climb k, so at 3 stairs
				// it reads entry 0, the spot after climb 1.
				Pet.GetComponent<PetMove>().petAnimation( positionList[Singleton<GameData>.Instance.StaircaseCount - 3].walking );
				Pet.GetComponent<PetMove>().setPosition( positionList[Singleton<GameData>.Instance.StaircaseCount - 3].position,
				                                        	positionList[Singleton<GameData>.Instance.StaircaseCount - 3].isTurn );
				_petStairsCount ++;
			}

			// position list 저장
			positionList.Add( new PosInfo( Player.GetComponent<PlayerMove>().transform.localPosition, false, 
			                              	Player.GetComponent<PlayerMove>().walking ) );

			// 배경 움직이기
			TestBG.GetComponent<ScrollingMap>().MapScrollingUpdate( nextPos );
			// Coin pickup and the score label follow the move, so they see the new StaircaseCount.
			_getCoin();
			_scoreEffect();
		}
		else
		{
			// A failed or missed state only clears the gauge flash; no stair is counted.
			_initGuageEffect();
		}
		// Set on every non-paused call, including failed ones.
		Singleton<GameData>.Instance.isUpdatePlayerPosition	= true;
	}

	private void _turnCharacter()
	{
		// 게임이 중지 됬다면 터치 안되게 하기
		if( Singleton<GameData>.Instance.Pause )
		{
			return;
		}
		
		// 캐릭터가 안죽었다면.
		if( !Singleton<GameData>.Instance.Failed && !Singleton<GameData>.Instance.isMiss )
		{
			// 게이지 이펙트 시작
			_isActiveGaugeEffect	= true;
			// Same sequence as _upCharacter, except that the scroll speed is left as it is and the
			// player turns.
			_gaugeEffectTime		= 0f;

			// 튜토리얼 업데이트
			_updateTutorial();

			// 블록 생성 체크
			if( Stage.GetComponent<StageMgr>().nextHeightCount - 20 < Singleton<GameData>.Instance.StaircaseCount )
			{ 
				Stage.GetComponent<StageMgr>().NextBlock();
			}

			// 계단 개수 카운트
			// 다음 계단 가져오기
			bool turn = Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.StaircaseCount].turn;
			Vector3 nextPos = Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.StaircaseCount + 1].objBlock.transform.position
						  - new Vector3(0,StaircaseSize.y / 2,0);

			_checkIncreaseSpeed();

			// 게이지 이펙트 재생
			_playGuageEffect();

			// 게이지 증가
			_updateGuage();

			Singleton<GameData>.Instance.StaircaseCount++;
			Singleton<GameData>.Instance.timeModeCount--;

			// CharacterTurn receives the same next position and turn flag as CharacterUp would.
			Player.GetComponent<PlayerMove>().CharacterTurn( nextPos, turn );

			// 펫 캐릭터 재생
			if( _petStairsCount < Singleton<GameData>.Instance.StaircaseCount - 2 )
			{
				// Same replay rule as _upCharacter; this step is recorded with isTurn true for the
				// pet to copy later.
				Pet.GetComponent<PetMove>().petAnimation( positionList[Singleton<GameData>.Instance.StaircaseCount - 3].walking );
				Pet.GetComponent<PetMove>().setPosition( positionList[Singleton<GameData>.Instance.StaircaseCount - 3].position,
				                                        	positionList[Singleton<GameData>.Instance.StaircaseCount - 3].isTurn );
				_petStairsCount ++;
			}

			// position list 저장
			positionList.Add( new PosInfo( Player.GetComponent<PlayerMove>().transform.localPosition, true, 
			                              	Player.GetComponent<PlayerMove>().walking ) );

			// 배경 이동
			TestBG.GetComponent<ScrollingMap>().MapScrollingUpdate( nextPos );
			_getCoin();
			_scoreEffect();
		}
		else
		{
			_initGuageEffect();
		}
		Singleton<GameData>.Instance.isUpdatePlayerPosition	= true;
	}

	public void onBonusUpButtonTouch()
	{
		// The bonus map's up button climbs without any turn handling.
		_upCharacter();
	}

	// left 
	public void onLeftButtonTouch()
	{
		// bSwap swaps which side climbs and which side turns; the animation stays on the turn
		// button either way.
		if( Singleton<UserData>.Instance.bSwap )
		{
			_upCharacter();
		}
		else
		{
			_turnCharacter();
		}
		TurnButton.GetComponent<ButtonAnimationManager>().touchButtonAnimation();
	}

	public void onLeftButtonRelease()
	{
		TurnButton.GetComponent<ButtonAnimationManager>().releaseButtonAnimation();
	}


	// right 
	public void onRightButtonTouch()
	{
		// Mirror of the left button: up by default, turn when bSwap is set.
		if( Singleton<UserData>.Instance.bSwap )
		{
			_turnCharacter();
		}
		else
		{
			_upCharacter();
		}
		UpButton.GetComponent<ButtonAnimationManager>().touchButtonAnimation();
	}

	private bool _checkUseGameItem()
	{
		// elePrice is never set above 0 here, so the coin block below is skipped and only the gem
		// total is charged.
		int elePrice	= 0;
		int price		= 0;
		bool isDash		= false;

		// The elevator is charged in coins, by onDashButtonTouch itself; the high elevator and the
		// other items in gems, here.
		if( Singleton<GameData>.Instance.useGameItemList.Contains( GameData.GAME_ITEM.ELEVATOR ) )
		{
			// When coins fall short, onDashButtonTouch opens the coin shop instead of dashing, but
			// isDash is still set.
			onDashButtonTouch();
			isDash		= true;
		}
		else if( Singleton<GameData>.Instance.useGameItemList.Contains( GameData.GAME_ITEM.ELEVATOR_HIGH ) )
		{
			// The high elevator's price goes into the gem total here and its dash starts
			// immediately.
			price	+= Singleton<GameData>.Instance.gameItemInfoDic[GameData.GAME_ITEM.ELEVATOR_HIGH].price;
			_dashMaxCount	= Singleton<GameData>.Instance.ELEVATOR_HIGH_MAX_COUNT;
			_onStartDash();
			isDash		= true;
		}

		if( Singleton<GameData>.Instance.useGameItemList.Contains( GameData.GAME_ITEM.ADD_GAUGE ) )
		{
			// Prices of the selected items add up: high elevator 30 plus gauge item 10 takes 40
			// gems at once.
			price	+= Singleton<GameData>.Instance.gameItemInfoDic[GameData.GAME_ITEM.ADD_GAUGE].price;
		}

		if( Singleton<GameData>.Instance.useGameItemList.Contains( GameData.GAME_ITEM.PET_EXP ) )
		{
			price	+= Singleton<GameData>.Instance.gameItemInfoDic[GameData.GAME_ITEM.PET_EXP].price;
		}

		if( elePrice != 0 )
		{		
			// 코인 차감
			Singleton<UserData>.Instance.coinCount	-= elePrice;
			Singleton<UserData>.Instance.updateCoinCount();
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateCoin();
		}

		if( price != 0 )
		{	
			// 젬 차감
			Singleton<UserData>.Instance.gemCount	-= price;
			// Saves the new gem count and refreshes the gem display.
			Singleton<UserData>.Instance.updateGemCount();
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateGem();
		}
		// _updateTutorial does not use this result.
		return isDash;
	}
	
	public void onRightButtonRelease()
	{
		UpButton.GetComponent<ButtonAnimationManager>().releaseButtonAnimation();
	}
	
	//==============================================================
	// 스코어 보여주는 코드
	//==============================================================
	private void _scoreEffect()
	{
		// The label shows the bonus coin count on the bonus map, stairs left in time attack, and
		// the stair count otherwise. Thief mode leaves the label alone and checks for a catch
		// instead.
		if( Singleton<GameData>.Instance.SelectMap == GameData.MAP_ID.MAP_BONUS )
		{
			guiCount.text = Singleton<GameData>.Instance.bonusInfo.coinCount.ToString();
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK )
		{
			guiCount.text = Singleton<GameData>.Instance.timeModeCount.ToString();
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.THIEF )
		{
			_updateCatchThief();
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT )
		{
			guiCount.text	= Singleton<GameData>.Instance.StaircaseCount.ToString();
		}
		else
		{
			guiCount.text = Singleton<GameData>.Instance.StaircaseCount.ToString();
		}

		// 스코어 체크
		if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.NORMAL &&
			Singleton<GameData>.Instance.SelectMap != GameData.MAP_ID.MAP_BONUS )
		{
			// The "ScoreNew" marker is found by name and shown once the count passes a floor (100
			// for normal, wave and megavolt; 50 for hard) and beats that mode's stored best.
			if( Singleton<GameData>.Instance.StaircaseCount >= 100 && 
				Singleton<GameData>.Instance.StaircaseCount > Singleton<UserData>.Instance.BestScore )
			{
				if( !_isActiveScoreNew )
				{
					GameObject.Find("ScoreNew").GetComponent<UISprite>().enabled	= true;
					_isActiveScoreNew = false;
				}
			}
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD &&
				 Singleton<GameData>.Instance.SelectMap != GameData.MAP_ID.MAP_BONUS )
		{
			if( Singleton<GameData>.Instance.StaircaseCount >= 50 && 
				Singleton<GameData>.Instance.StaircaseCount > Singleton<UserData>.Instance.HardScore )
			{
				if( !_isActiveScoreNew )
				{
					GameObject.Find("ScoreNew").GetComponent<UISprite>().enabled	= true;
					_isActiveScoreNew = false;
				}
			}
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.WAVE )
		{
			if( Singleton<GameData>.Instance.StaircaseCount >= 100 && 
				Singleton<GameData>.Instance.StaircaseCount > Singleton<UserData>.Instance.WaveScore )
			{
				if( !_isActiveScoreNew )
				{
					GameObject.Find("ScoreNew").GetComponent<UISprite>().enabled	= true;
					_isActiveScoreNew = false;
				}
			}
			// Each climb pushes the wave down by 20 while it is above −550, so it can end as low
			// as about −570.
			if( Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectWave.transform.localPosition.y > -550 )
			{
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectWave.transform.localPosition += new Vector3( 0, -20, 0 );
			}
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT )
		{
			if( Singleton<GameData>.Instance.StaircaseCount >= 100 && 
				Singleton<GameData>.Instance.StaircaseCount > Singleton<UserData>.Instance.VoltScore )
			{
				if( !_isActiveScoreNew )
				{
					GameObject.Find("ScoreNew").GetComponent<UISprite>().enabled	= true;
					_isActiveScoreNew = false;
				}
			}
		}

	}

	private void _getCoin()
	{
		// 코인 가져오기
		Stage.GetComponent<StageMgr>().getCoin();
	}

	//===============================================================
	// 버튼 Touch Event
	//===============================================================
	public void onResetButtonTouch()
	{
		// Clears run flags and the gauge flash, resets the background and the count, then destroys
		// the scene objects and calls Start to rebuild everything.
		bStart = false;

		_isActiveGaugeEffect	= false;
		_gaugeEffectTime		= 0f;
		_isCheckAddSpeed		= true;

		_initGuageEffect();

		TestBG.GetComponent<ScrollingMap>().Reset();

		Singleton<GameData>.Instance.StaircaseCount = 0;

		// Leaving the bonus map restores the map and mode saved by onBonusButtonTouch and
		// re-enables multi-touch.
		if( Singleton<GameData>.Instance.SelectMap == GameData.MAP_ID.MAP_BONUS )
		{
			Singleton<GameData>.Instance.SelectMap	= Singleton<GameData>.Instance.SelectPreviousMap;
			Singleton<GameData>.Instance.SelectMode	= Singleton<GameData>.Instance.SelectPreviousMode;

			GameObject.Find("Camera").GetComponent<UICamera>().allowMultiTouch	= true;
		}

		// Unity's Destroy takes effect at the end of the frame, so Start below builds the new
		// objects while the old ones still exist.
		Destroy( Stage );
		Destroy( Player );
		Destroy( Pet );
		Destroy( Elevator );

		Start();
	}

	public void onPlayButtonTouch()
	{
		_readyGamePlay();
	}

	private void _readyGamePlay()
	{
		// Requests the in-game UI scene through GameData's ChangeUI flag.
		Singleton<GameData>.Instance.ChangeUI			= true;
		Singleton<GameData>.Instance.UIScene			= GameData.UI_SCENE.UI_GAMEING;

		GameData.CHAR_ID charID		= Singleton<GameData>.Instance.SelectCharacter;
		Player.GetComponent<PlayerMove>().setNowCharacter( charID );
		// Plays the speed effect named in the player's current animation set, which
		// _updateCombinePet may have just changed.
		Player.GetComponent<PlayerMove>().SpeedEffect.transform.GetComponent<tk2dSpriteAnimator>().Play( Player.GetComponent<PlayerMove>().charAniName.speedEffectName );
	}

	public void onGemBgButtonTouch()
	{
		// Opens the gem shop and refreshes its contents.
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().GemShopUI.SetActive( true );
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().GemShopUI.GetComponent<GemShopManager>().updateGemShop();
	}

	public void onCoinBgButtonTouch()
	{
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().CoinShopUI.SetActive( true );
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().CoinShopUI.GetComponent<CoinShopManager>().updateCoinShop();
		// Also marks the coin shop as active on GameData.
		Singleton<GameData>.Instance.isActiveCoinShop		= true;
	}

	private void onRewardYesTouch()
	{
		// Clears the reward popup flag before the ad is shown.
		Singleton<GameData>.Instance.isActiveRewardPopup	= false;
		Singleton<UserData>.Instance.showUnityAds();
	}

	public void onRewardNoTouch()
	{
		Singleton<GameData>.Instance.isActiveRewardPopup	= false;
		// Sets unityAdsMax to 999 when the reward offer is declined.
		Singleton<GameData>.Instance.unityAdsMax			= 999;

		// The popup is closed by rewinding its scale tween, zeroing its scale and then
		// deactivating it.
		GameObject.Find("RewardPanel").GetComponent<TweenScale>().ResetToBeginning();
		GameObject.Find("RewardPanel").transform.localScale			= new Vector3( 0, 0, 1f );
		
		GameObject.Find("RewardPopup").SetActive( false );
	}
	
	//==============================================================
	// 스테이지 만듦
	//==============================================================
	private void _updateStage()
	{
		// Shared rebuild used by updateGameManager: a new Stage, count 0, fresh block size, block
		// 0 hidden, and the background set for SelectMap.
		GameData.MAP_ID mapID	=  Singleton<GameData>.Instance.SelectMap;

		Destroy( Stage );
		Stage = Instantiate(StagePrefab) as GameObject;
		Stage.transform.parent = this.transform;

		Singleton<GameData>.Instance.StaircaseCount = 0;
		
		StaircaseSize = new Vector2(Stage.GetComponent<StageMgr>().fWidth,
			                        Stage.GetComponent<StageMgr>().fHeight); 
		//캐릭터 위치 설정		
		Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.StaircaseCount].objBlock.transform.renderer.enabled = false;

		TestBG.GetComponent<ScrollingMap>().initScrollingMap( mapID );
	}

	//==============================================================
	// 맵이 파괴되고 다시 만드는 메소드
	//==============================================================
	public void makeStage( GameData.MAP_ID mapID )
	{
		// 스테이지 프리팹 생성
		Destroy( Stage );
		// Same rebuild as _updateStage, with the map passed in instead of read from GameData.
		Stage = Instantiate(StagePrefab) as GameObject;
		Stage.transform.parent = this.transform;

		Singleton<GameData>.Instance.StaircaseCount = 0;
		
		StaircaseSize = new Vector2(Stage.GetComponent<StageMgr>().fWidth,
			                        Stage.GetComponent<StageMgr>().fHeight); 
		//캐릭터 위치 설정		
		Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.StaircaseCount].objBlock.transform.renderer.enabled = false;

		TestBG.GetComponent<ScrollingMap>().initScrollingMap( mapID );
	}
		
	IEnumerator NeedCoinAction( float fTime, string name, GameObject coinOn )
	{
		// Coroutine that waits fTime seconds in steps of one fixed update. If the named label
		// still exists, it resets the label's colour and tween and hides coinOn; touch on the UI
		// camera is re-enabled either way.
		float nowTime		= 0f;
		while( true )
		{
			if( nowTime >= fTime )
			{
				if( GameObject.Find( name ) != null )
				{
					GameObject.Find( name ).GetComponent<UILabel>().color	= Color.white;
					GameObject.Find( name ).GetComponent<TweenColor>().enabled	= false;
				
					coinOn.SetActive( false );
				}
				GameObject.Find("Camera").GetComponent<UICamera>().useTouch					= true;
				break;
			}
			else
			{
				nowTime	+= Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
		}
	}

	private void onRewardPanelTouch()
	{
	}
	
	//==============================================================
	// 평가 Popup
	//==============================================================
	public void onReviewYesTouch()
	{
		// Closes the review popup, marks its icon state, then opens the review page.
		Singleton<GameData>.Instance.isActiveReviewPopup	= false;
		
		GameObject.Find("ReviewPanel").GetComponent<TweenScale>().ResetToBeginning();
		GameObject.Find("ReviewPanel").transform.localScale		= new Vector3( 0, 0, 1f );
		
		GameObject.Find("ReviewPopup").SetActive( false );

		Singleton<UserData>.Instance.updateIconNew( GameData.ICON_ID.REVIEW_POPUP );

		onReviewButtonTouch();
	}

	public void onReviewNoTouch()
	{
		// Closes the review popup the same way, without opening the review page.
		Singleton<GameData>.Instance.isActiveReviewPopup	= false;

		GameObject.Find("ReviewPanel").GetComponent<TweenScale>().ResetToBeginning();
		GameObject.Find("ReviewPanel").transform.localScale		= new Vector3( 0, 0, 1f );

		GameObject.Find("ReviewPopup").SetActive( false );
	}

	public void onExitButtonTouch()
	{
		// Saves the data before returning to the start scene.
		Singleton<SaveData>.Instance.updateSaveData();
		Singleton<GameData>.Instance.ChangeUI			= true;
		Singleton<GameData>.Instance.UIScene			= GameData.UI_SCENE.UI_START;
	}

	//==============================================================
	// 일반 모드 버튼
	//==============================================================
	private void onNormalButtonTouch()
	{
		// Sets the mode on UserData, which _initGuageSpeed reads, so the drain reset has to come
		// after this line.
		Singleton<UserData>.Instance.gameMode			= GameData.MODE_ID.NORMAL;
		
		updateGameModeButton();
		
		// Rebuilds the stage inline, the same way _updateStage does, without resetting the
		// background.
		Destroy( Stage );
		Stage = Instantiate(StagePrefab) as GameObject;
		Stage.transform.parent = this.transform;

		Singleton<GameData>.Instance.StaircaseCount = 0;
		
		StaircaseSize = new Vector2(Stage.GetComponent<StageMgr>().fWidth,
			                        Stage.GetComponent<StageMgr>().fHeight); 
		
		//캐릭터 위치 설정		
		Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.StaircaseCount].objBlock.transform.renderer.enabled = false;

		_initGuageSpeed();
	}

	private void _initGuageSpeed()
	{
		// Time attack and realtime start with 0.5 drain; every other mode uses 0.12.
		if( Singleton<UserData>.Instance.gameMode == GameData.MODE_ID.TIME_ATTACK )
		{
			GuageSpeed = 0.5f;
		}
		else if( Singleton<UserData>.Instance.gameMode == GameData.MODE_ID.REALTIME )
		{
			GuageSpeed = 0.5f;
		}
		else
		{
			GuageSpeed = 0.12f;
		}
	}
	
	//==============================================================
	// 하드 모드 버튼
	//==============================================================
	private void onHardButtonTouch()
	{
		// Same rebuild as onNormalButtonTouch, with the hard mode selected.
		Singleton<UserData>.Instance.gameMode			= GameData.MODE_ID.HARD;
		
		updateGameModeButton();
		
		Destroy( Stage );
		Stage = Instantiate(StagePrefab) as GameObject;
		Stage.transform.parent = this.transform;

		Singleton<GameData>.Instance.StaircaseCount = 0;
		
		StaircaseSize = new Vector2(Stage.GetComponent<StageMgr>().fWidth,
			                        Stage.GetComponent<StageMgr>().fHeight); 
		
		//캐릭터 위치 설정		
		Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.StaircaseCount].objBlock.transform.renderer.enabled = false;

		_initGuageSpeed();
	}


	//==============================================================
	// 모드 이미지 업데이트
	//==============================================================
	public void updateGameModeButton()
	{
		// Toggles the two highlight objects from UserData.gameMode.
		if( Singleton<UserData>.Instance.gameMode == GameData.MODE_ID.NORMAL )
		{
			NormalButtonOn.SetActive( true );
			HardButtonOn.SetActive( false );
		}
		else
		{
			NormalButtonOn.SetActive( false );
			HardButtonOn.SetActive( true );
		}
	}

	//==============================================================
	// 일시정지 버튼 
	//==============================================================
	public void onPauseButtonTouch()
	{
		// Ignored once the player has failed. Time.timeScale 0 makes Time.deltaTime zero, so every
		// timer and drain driven by it stops.
		if( !Singleton<GameData>.Instance.Failed )
		{
			Time.timeScale		 = 0;
			Singleton<GameData>.Instance.Pause = true;
			Singleton<GameData>.Instance.ChangeUI		= true;
			Singleton<GameData>.Instance.UIScene		= GameData.UI_SCENE.UI_PAUSE;
		}
	}
	
	public void onResumeButtonTouch()
	{
		// Restores normal time and switches back to the in-game UI.
		Time.timeScale		 = 1;
		Singleton<GameData>.Instance.Pause = false;
		Singleton<GameData>.Instance.ChangeUI		= true;
		Singleton<GameData>.Instance.UIScene		= GameData.UI_SCENE.UI_GAMEING;
	}
	
	public void onHomeButtonTouch()
	{
		// Time scale is restored before the reset so the rebuilt run starts with normal time.
		Time.timeScale		 = 1;

		onResetButtonTouch();
		Singleton<GameData>.Instance.Pause = false;
		Singleton<GameData>.Instance.GamePlay	 = false;
		Singleton<GameData>.Instance.ChangeUI		= true;
		Singleton<GameData>.Instance.UIScene		= GameData.UI_SCENE.UI_START;
	}
	
	//==============================================================
	// 메달 표시 및 공유 메시지
	//==============================================================
	public string StringRanking()
	{
		// Picks the medal and share message from the final result. Each table is read from its
		// first entry, and the first threshold met wins.
		if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK )
		{
			// Time-attack time in hundredths of a second: 25.3 s gives 2530.
			int nTime = (int)(Singleton<GameData>.Instance.timeModeStartTime * 100.0f);

			Medal.GetComponent<UISprite>().spriteName	= "medal_bronze";
			Debug.Log("medal : " + Medal.GetComponent<UISprite>().name );
			int max						= 17;

			int[] listArrayTime	= {2000, 2100, 2200, 2300, 2400, 2500, 
				2600, 2700, 2800, 2900, 3000, 3200, 3400, 3600, 3800, 4000, 4200};

			string[] listArrayMedal	= {"medal_rainbow", "medal_rainbow", "medal_rainbow", "medal_diamond", "medal_diamond",
				"medal_diamond", "medal_gold", "medal_gold", "medal_gold", "medal_gold",
				"medal_sliver", "medal_sliver", "medal_sliver", "medal_sliver",
				"medal_bronze", "medal_bronze", "medal_bronze"};

			int[] listArrayMedalIndex	= { 16, 15, 14, 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 }; 

			// 타임오버
			if( Singleton<GameData>.Instance.timeModeCount > 0 )
			{
				// Time over (stairs left): the bronze default stays and message index 0 is used.
				return Singleton<LanguageMgr>.Instance.GetFaceBookMessage( listArrayMedalIndex[16], nTime );
			}

			for( int i = 0; i < max; i++ )
			{
				// Faster is better: 2530 first fits 2600 at index 6, giving medal_gold and message
				// index 10.
				if( nTime <= listArrayTime[i] )
				{
					Medal.GetComponent<UISprite>().spriteName = listArrayMedal[i];

					return Singleton<LanguageMgr>.Instance.GetFaceBookMessage( (listArrayMedalIndex[i]), nTime );
				}
			}

			// Slower than 42.00 s keeps bronze with message index 0.
			return Singleton<LanguageMgr>.Instance.GetFaceBookMessage( 0, nTime );
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.WAVE )
		{
			Medal.GetComponent<UISprite>().spriteName	= "medal_bronze";
			Debug.Log("medal : " + Medal.GetComponent<UISprite>().name );
			int max						= 17;
			
			int[] listArrayScore	= {800, 700, 600, 500, 450, 440, 420, 400, 350, 300, 270,250, 200, 150, 120, 100, 50};
			
			string[] listArrayMedal	= {"medal_rainbow", "medal_rainbow", "medal_rainbow", "medal_rainbow", "medal_diamond", "medal_diamond",
				"medal_diamond", "medal_diamond", "medal_gold", "medal_gold", "medal_gold", "medal_gold",
				"medal_sliver", "medal_sliver", "medal_sliver", "medal_sliver",
				"medal_bronze"};
			
			int[] listArrayMedalIndex	= { 16, 15, 14, 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 }; 
			
			for( int i = 0; i < max; i++ )
			{
				// Higher is better: a score of 455 first meets 450 at index 4, giving
				// medal_diamond and message index 12.
				if( Singleton<GameData>.Instance.Score >= listArrayScore[i] )
				{
					Medal.GetComponent<UISprite>().spriteName = listArrayMedal[i];

					return Singleton<LanguageMgr>.Instance.GetFaceBookMessage( (listArrayMedalIndex[i]), Singleton<GameData>.Instance.Score );
				}
			}

			return Singleton<LanguageMgr>.Instance.GetFaceBookMessage( 0, Singleton<GameData>.Instance.Score );
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.THIEF )
		{
			// Thief mode sets no medal and reports ThiefScore − 1.
			return Singleton<LanguageMgr>.Instance.GetFaceBookMessage( 0, Singleton<UserData>.Instance.ThiefScore - 1 );
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT )
		{
			Medal.GetComponent<UISprite>().spriteName	= "medal_bronze";
			Debug.Log("medal : " + Medal.GetComponent<UISprite>().name );
			int max						= 17;

			int[] listArrayScore	= {700, 600, 500, 400, 360, 340, 320, 300, 260, 240, 220, 200, 150, 120, 100, 80, 50};

			string[] listArrayMedal	= {"medal_rainbow", "medal_rainbow", "medal_rainbow", "medal_rainbow", "medal_diamond", "medal_diamond",
				"medal_diamond", "medal_diamond", "medal_gold", "medal_gold", "medal_gold", "medal_gold",
				"medal_sliver", "medal_sliver", "medal_sliver", "medal_sliver",
				"medal_bronze"};

			int[] listArrayMedalIndex	= { 16, 15, 14, 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 }; 

			for( int i = 0; i < max; i++ )
			{
				// Same scheme as wave mode with megavolt's thresholds.
				if( Singleton<GameData>.Instance.Score >= listArrayScore[i] )
				{
					Medal.GetComponent<UISprite>().spriteName = listArrayMedal[i];

					return Singleton<LanguageMgr>.Instance.GetFaceBookMessage( (listArrayMedalIndex[i]), Singleton<GameData>.Instance.Score );
				}
			}

			return Singleton<LanguageMgr>.Instance.GetFaceBookMessage( 0, Singleton<GameData>.Instance.Score );
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD )
		{
			MedalHard.GetComponent<UISprite>().spriteName	= "medal_hard_bronze";

			// Hard mode only sets MedalHard and always returns an empty message; 250 first meets
			// 200, giving medal_hard_gold.
			int[] listArrayScore	= {600, 400, 200, 100};
			
			string[] listArrayMedal	= {"medal_hard_rainbow", "medal_hard_diamond", "medal_hard_gold", "medal_hard_silver"};
			
			for( int i = 0; i < listArrayScore.Length; i++ )
			{
				if( Singleton<GameData>.Instance.Score >= listArrayScore[i] )
				{
					MedalHard.GetComponent<UISprite>().spriteName = listArrayMedal[i];
					
					return string.Empty;
				}
			}

			return string.Empty;
		}
		else
		{
			Medal.GetComponent<UISprite>().spriteName	= "medal_bronze";
			Debug.Log("medal : " + Medal.GetComponent<UISprite>().name );
			int max						= 17;

			int[] listArrayScore	= {1000, 900, 800, 700, 650, 600, 550, 500, 450, 400, 350, 300, 250, 200, 150, 100, 50};

			string[] listArrayMedal	= {"medal_rainbow", "medal_rainbow", "medal_rainbow", "medal_rainbow", "medal_diamond", "medal_diamond",
				"medal_diamond", "medal_diamond", "medal_gold", "medal_gold", "medal_gold", "medal_gold",
				"medal_sliver", "medal_sliver", "medal_sliver", "medal_sliver",
				"medal_bronze"};

			int[] listArrayMedalIndex	= { 16, 15, 14, 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 }; 

			for( int i = 0; i < max; i++ )
			{
				// Default table: a score of 520 first meets 500 at index 7, giving medal_diamond
				// and message index 9.
				if( Singleton<GameData>.Instance.Score >= listArrayScore[i] )
				{
					Medal.GetComponent<UISprite>().spriteName = listArrayMedal[i];

					return Singleton<LanguageMgr>.Instance.GetFaceBookMessage( (listArrayMedalIndex[i]), Singleton<GameData>.Instance.Score );
				}
			}

			return Singleton<LanguageMgr>.Instance.GetFaceBookMessage( 0, Singleton<GameData>.Instance.Score );
		}
	}

	public void onShareButtonTouch()
	{
		// AndroidPluginManager Jar call
		AndroidPluginManager.GetInstance().AndroidPluginShare( Singleton<LanguageMgr>.Instance.GetShareMessage(), 
		                                                                   Singleton<LanguageMgr>.Instance.ShareImageNumber );

		// Logs the same share message that was passed to the plugin.
		Debug.Log(Singleton<LanguageMgr>.Instance.GetShareMessage());
	}
	
	public void onReviewButtonTouch()
	{
		// AndroidPluginManager Jar call
		AndroidPluginManager.GetInstance().AndroidPluginReview();
	}

	//==============================================================
	// 홈버튼
	//==============================================================
	void OnApplicationPause(bool pause)
	{	
		// Unity lifecycle callback. Going to the background during play outside a quick match
		// pauses the game.
		if( pause )
		{
			if(!GPGSManager.getInstance().isStartQuickMatch && 
			   Singleton<GameData>.Instance.UIScene == GameData.UI_SCENE.UI_GAMEING)
			{
				onPauseButtonTouch();
			}
		}
		else
		{
			//홈버튼 갔다가 다시 들어가면
			if(GPGSManager.getInstance().isStartQuickMatch)
			{
				// Returning during a quick match marks this player as having left and disconnects.
				GPGSManager.getInstance().isLeftPlayer	= true;
				GPGSManager.getInstance().DisconnectPlayer();
			}
			// Called on every return to the foreground.
			AndroidPluginManager.GetInstance().AndroidUpdateProvidedPet();
		}
	}
	
	private void onTutorialTouch()
	{
		Tutorial.SetActive(false);
	}

	//==============================================================
	// 선물 팝업 touch
	//==============================================================
	public void onGiftPopupButtonTouch()
	{
		// 선물 팝업 창 닫기
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().giftPopup.GetComponent<TweenScale>().ResetToBeginning();
		// Closes the gift popup by rewinding its tween and zeroing its scale, then clears the
		// flag.
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().giftPopup.transform.localScale		= new Vector3( 0, 0, 1f );
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().giftPanel.SetActive( false );
		Singleton<GameData>.Instance.isOpenGiftPopup		= false;
	}

	private void onShowUnityAdsButton()
	{
		// Resets the video counter to −1 and stamps both ad timers with the current time before
		// hiding the result screen's ad button.
		Singleton<GameData>.Instance.nVideoCount			= -1;
		Singleton<GameData>.Instance.startTimeUnityAds		= Time.time;
		Singleton<GameData>.Instance.startTimeVideoAds		= Time.time;

		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().OverUI.GetComponent<ResultPopupManager>().hideUnityAdsButton();
		onRewardYesTouch();
	}

	public void onPopupButtonTouch()
	{
		// Closes the unlock popup the same way the other popups are closed.
		GameObject.Find("UnLookPopup").GetComponent<TweenScale>().ResetToBeginning();
		GameObject.Find("UnLookPopup").transform.localScale		= new Vector3( 0, 0, 1f );
		GameObject.Find("CharacterPopup").SetActive( false );
	}

	// 보너스 버튼 클릭
	public void onBonusButtonTouch()
	{
		// Saves the map and mode so onResetButtonTouch can restore them, then forces NORMAL so
		// Update runs the bonus branch of _updateNormalMode.
		Singleton<GameData>.Instance.SelectPreviousMap	= Singleton<GameData>.Instance.SelectMap;
		Singleton<GameData>.Instance.SelectMap			= GameData.MAP_ID.MAP_BONUS;
		Singleton<GameData>.Instance.SelectPreviousMode	= Singleton<GameData>.Instance.SelectMode;
		Singleton<GameData>.Instance.SelectMode			= GameData.MODE_ID.NORMAL;
		
		// Runs after SelectMap is set to the bonus map, so this rebuild already sets up the bonus
		// background.
		updateGameManager();
		
		foreach( GameData.BONUS_TYPE type in System.Enum.GetValues( typeof( GameData.BONUS_TYPE ) ) )
		{
			Singleton<UserData>.Instance.bonusDictionary[type]	= false;
		}
		
		// The bonus run starts with a full bar and a 10 s countdown.
		GuageBar.fillAmount			= 1;
		_bonusMaxTime		= 10f;
		

		Singleton<GameData>.Instance.bonusInfo.coinCount	= 0;
		
		// Rebuilds the stage once more for the bonus map before the UI switches to in-game.
		changeMap( Singleton<GameData>.Instance.SelectMap );
		
		onPlayButtonTouch();
	}
	
	//==============================================================
	// 친구 초대 & 코드 입력
	//==============================================================
	public void onOpenInvitePopupButtonTouch()
	{
		// Marks the invite popup as open and shows its invite page.
		isOpenInvitePopup	= true;
		invitePopup.SetActive( true );
		invitePopup.GetComponent<InviteManager>().openInvite();
	}
	
	// 코드 입력
	public void onOpenInviteInsertCodeButtonTouch()
	{
		// Same popup, opened on the code-entry page; isOpenInvitePopup is not set here.
		invitePopup.SetActive( true );
		invitePopup.GetComponent<InviteManager>().openInsertCode();
	}
	
	//==============================================================
	// 맵 변경
	//==============================================================
	public void changeMap( GameData.MAP_ID mapID ) 
	{
		// Same rebuild as makeStage, for an explicit map.
		Destroy( Stage );
		Stage = Instantiate(StagePrefab) as GameObject;
		Stage.transform.parent = this.transform;
		
		Singleton<GameData>.Instance.StaircaseCount = 0;
		
		StaircaseSize = new Vector2(Stage.GetComponent<StageMgr>().fWidth,
			                        Stage.GetComponent<StageMgr>().fHeight); 
		//캐릭터 위치 설정		
		Stage.GetComponent<StageMgr>().listStageBlock[Singleton<GameData>.Instance.StaircaseCount].objBlock.transform.renderer.enabled = false;
		
		TestBG.GetComponent<ScrollingMap>().initScrollingMap( mapID );
	}
	public void onMapShopButtonTouch()
	{
		// Switches to the map shop scene and initialises its contents.
		Singleton<GameData>.Instance.ChangeUI = true;
		Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_MAP_SHOP;
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MapShopUI.GetComponent<MapShopManager>().initMapShop();
	}

	public void onMapShopButtonLockTouch()
	{
		// The locked variant shows the lock popup for maps.
		_activeLockPopup( PopupLockManager.POPUP_LOCK_TYPE.MAP );
	}
	
	private void onShopButtonTouch()
	{
		// Switches to the character shop and initialises it.
		Singleton<GameData>.Instance.ChangeUI = true;
		Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_SHOP;
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().ShopUI.GetComponent<CharacterShopManager>().initCharacterShop();
	}
	
	public void onSettingButtonTouch()
	{
		Singleton<GameData>.Instance.ChangeUI = true;
		Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_SETTING;
	}

	public void onPetShopButtonTouch()
	{
		// Switches to the pet shop and initialises it.
		Singleton<GameData>.Instance.ChangeUI = true;
		Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_PET_SHOP;
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().PetShopUI.GetComponent<PetShopManager>().initPetShop();
	}

	private void onRankingButtonTouch()
	{	
		GameCenter.ShowLeaderboardUI();
	}

	//==============================================================
	// 미션 팝업
	//==============================================================
	private void onMissionButtonTouch()
	{
		// The mission popup opens only while missions are active.
		if( !Singleton<GameData>.Instance.isActiveMission )
		{
			return;
		}

		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MissionUI.SetActive( true );
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MissionUI.GetComponent<MissionManager>().updateMissionPopup();
	}

	//==============================================================
	// 실시간 대결
	//==============================================================
	private void onPlayRealTimeButtonTouch()
	{
		// Does nothing without network. When signed in, the match popup opens; otherwise a sign-in
		// is started and the player must press again.
		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			return;
		}

		if( GPGSManager.getInstance().isLoginGPGS)
		{
			matchPanel.SetActive( true );
			matchPanel.GetComponent<MatchPopup>().updateMatchPopup();
		}else{
			
			GPGSManager.getInstance().tryLogin();
		}
	}
	
	public void onAchievementButtonTouch()
	{
		GPGSManager.getInstance().showAchievementUI();
	}

	//==============================================================
	// 모드 선택 버튼
	//==============================================================
	public void onSelectModeButtonTouch()
	{
		// Switches to the mode selection scene and initialises it.
		Singleton<GameData>.Instance.ChangeUI = true;
		Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_SELECT_MODE;
		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().SelectModeUI.GetComponent<SelectModeManager>().initSelectMode();
	}

	public void onSelectModeButtonLockTouch()
	{
		_activeLockPopup( PopupLockManager.POPUP_LOCK_TYPE.MODE );
	}

	private void _activeLockPopup( PopupLockManager.POPUP_LOCK_TYPE type )
	{
		// Shows the lock popup for the given type and records on GameData that it is open.
		UIPopupLockPanel.SetActive( true );
		UIPopupLockPanel.GetComponent<PopupLockManager>().initPopup( type );
		Singleton<GameData>.Instance.isActiveLockPopup	= true;
	}
}
