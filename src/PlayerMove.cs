/*
 * Drives the player character up the stairs. CharacterUp advances when isTurn is false, and
 * CharacterTurn advances and mirrors when isTurn is true; the opposite value takes the miss path.
 * A step places the character, may fire a pooled effect, and alternates left and right walk clips.
 * Every failure (miss, empty gauge, wave, time-attack end) sets GameData.Failed, which blocks
 * further steps, and starts a timed coroutine that ends in _completeDropAction. Animation frame
 * events supply the step sound and set bDrop, which lets the fall coroutines move the character
 * down. Start plays the idle clip from the names given to setAniName, so that call is expected
 * first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PlayerMove : MonoBehaviour
{	
	public tk2dSpriteAnimator anim;
	public tk2dSpriteAnimator animEffectSpeed;
	Transform _playerTransform;
	/// <summary>
	/// This is the last value passed to GetGuage. In NORMAL mode, 0.85 or more turns a step into an
	/// effect step.
	/// </summary>
	float fGuage;
	public bool walking;					// for check	
				
	/// <summary>
	/// Elapsed time shared by the three timed coroutines. Each adds to it and resets it to 0 only
	/// when it finishes.
	/// </summary>
	float	fTime;
	public GameObject TargetCam;
		
	public AudioClip PointSound;
	public AudioClip DropSound;
	public AudioClip WaveSound;
	public AudioClip VoltSound;

	public GameObject SpeedEffectPrefab;
	public GameObject MoveEffectPrefab;
	public GameObject TrunEffectPrefab;
	public GameObject SpeedEffect;
	/// <summary>
	/// These are ring indices over the three pooled effect objects, advancing 0, 1, 2, 0.
	/// </summary>
	int	_moveEffectIndex		= 0;
	int	_turnEffectIndex		= 0;
	/// <summary>
	/// When this is false, steps skip the pooled effects and never count as effect steps.
	/// </summary>
	bool _isActiveEffect		= false;
	/// <summary>
	/// A miss sets this, so the later fall event plays DropSound instead of the wave sound and wave
	/// rise.
	/// </summary>
	bool _isFailedMissTurn		= false;

	/// <summary>
	/// Records why play failed: DROP_HP from an empty gauge, DROP_TURN from a wrong input.
	/// </summary>
	GPGSManager.CONTINUE_TYPE	_continueType;

	// Effects
	GameObject[] _moveEffectList;
	GameObject[] _turnEffectList;

	// 완전충전?
	public bool bFullGuage		= false;
	public bool bDrop 			= false;


	/// <summary>
	/// Lets the wave danger warning switch on and off at different heights instead of flickering at
	/// one threshold.
	/// </summary>
	bool _isOnDanger			= false;

	GameData.CharacterAniInfo	_charInfo;
	GameData.CHAR_ID			_charID;

	GameData.CharacterAniName	_charAniName;
	public GameData.CharacterAniName charAniName{
		get{		return 	_charAniName;	}
	}

	/// <summary>
	/// In REALTIME mode, this is set when this player has fallen or has won.
	/// </summary>
	bool _isDrop				= false;
	public bool isDrop{
		get{		return 	_isDrop;		}
	}

	public GPGSManager.CONTINUE_TYPE continueType{
		get{		return 	_continueType;	}
	}

	/************************************Move Coroutine**************************************/
	// 캐릭터 떨어질때의 버그를 막기위한 구문. 추락이 끝난 시점에 액션을 실행하도록한다.
	IEnumerator IE_PlayerAni(float WaitTime)
	{
		// The argument is overwritten, so a miss fall always lasts 1.8 s of accumulated time.
		// Until then, each fixed step calls FaileAction, which moves the character only once bDrop
		// is set.
		WaitTime = 1.8f;

		while(true)
		{
			if(fTime >= WaitTime){
				// 캐릭터 추락
				_completeDropAction();
				fTime = 0f;
				break;
			}else{
				// drop이 된 상태에서 추락
				FaileAction();
				fTime += Time.deltaTime;
				yield return new WaitForFixedUpdate(); // render 사이에 반환
			}
		}
	}

	IEnumerator IE_PlayerAniDropGuage(float WaitTime)
	{
		// Gauge and wave failures wait 1 s whatever argument is passed.
		WaitTime = 1f;

		while(true)
		{
			if(fTime >= WaitTime){
				// 캐릭터 추락
				_completeDropAction();
				fTime = 0f;
				break;
			}else{
				// drop이 된 상태에서 추락
				FaileAction();
				fTime += Time.deltaTime;
				yield return new WaitForFixedUpdate(); // render 사이에 반환
			}
		}
	}

	IEnumerator IE_PlayerTimeFinish(float WaitTime)
	{
		// Waits 1.6 s without moving the character while the time-finish animation plays.
		WaitTime = 1.6f;

		while(true)
		{
			if(fTime >= WaitTime){
				// 캐릭터 추락
				_completeDropAction();
				fTime = 0f;
				break;
			}else{
				// 대기!
				fTime += Time.deltaTime;
				yield return new WaitForFixedUpdate(); // render 사이에 반환
			}
		}
	}

	IEnumerator WaveFailedAction(float WaitTime) // pass whatever you want
	{
		// The wave sprite rises 25 units per step, not per second, so the total distance depends
		// on how many steps fit in WaitTime.
		float nowTime = 0;
		while(true){
			if(nowTime >= WaitTime)
				break;

			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectWave.transform.localPosition = 
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().effectWave.transform.localPosition + new Vector3(0, 25, 0);
			nowTime += Time.deltaTime;
			yield return new WaitForFixedUpdate(); // render 사이에 반환
		}
	}
	/************************************Move Action**************************************/
	void _hideUpTurnButton(){
		Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().hideUpTurnButton();
	}
	public void setNowCharacter(GameData.CHAR_ID charID){
		_charID = charID;
		_charInfo = Singleton<GameData>.Instance.CharacterPath[charID];
	}

	void _showResultPanel(){
		// Changes the request state only from PLAY_GAME; from any other state this does nothing.
		if(GPGSManager.getInstance().requestState == GPGSManager.REQUEST_STATE.PLAY_GAME)
			GPGSManager.getInstance().requestState = GPGSManager.REQUEST_STATE.SHOW_RESULT_TEXT;
		Debug.Log ("PLAYER DROP !");
	}


	void _completeDropAction(){
		// REALTIME play ends here only if the opponent has already dropped or has more stairs.
		// With 40 against 42, play stops; with 45 against 42 and the opponent still up, play goes
		// on. A tie also goes on.
		if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME){
			// 실시간 대전일때는 내가 추락을 먼저 한 경우 투표가 지기때문에 추락 UI를 지연 시킨다.
			_isDrop = true;
			int score = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().PlayerEnemy.GetComponent<PlayerEnemyMove>().stairsCount;
			if(Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().PlayerEnemy.GetComponent<PlayerEnemyMove>().isDrop || Singleton<GameData>.Instance.StaircaseCount < score){
				Singleton<GameData>.Instance.GamePlay = false;
				_showResultPanel();
			}

			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().RealTimeModePlayerIcon.spriteName = _charAniName.iconNameOff;
		}else{
			// Outside REALTIME, play stops and the game-over UI scene is requested through
			// ChangeUI.
			Singleton<GameData>.Instance.GamePlay = false;
			Singleton<GameData>.Instance.ChangeUI = true;
			Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_OVER;
		}
	}


	void Start() 
	{
		Debug.Log ("Character Start!!");
		
		bFullGuage 		= false;
		fGuage		 	= 0f;
		bDrop	 		= false;
		walking 		= false;
		
		// set up variables
		anim = GetComponent<tk2dSpriteAnimator> ();		
		
		_playerTransform = transform;
		Singleton<GameData>.Instance.isMiss = false;

		// Target Set	
		TargetCam = GameObject.Find("tk2dCamera");
		// The initial camera offset is 2.5 up and -10 in z; each step then re-places the camera
		// 3.1 up.
		TargetCam.transform.position = _playerTransform.position + new Vector3(0.0f, 2.5f, -10.0f);
		
		////////////////////////Speed//////////////////////
		SpeedEffect = Instantiate (SpeedEffectPrefab) as GameObject;		
		// The speed overlay is parented to the player so it follows each step. It stays hidden
		// until an effect step shows it.
		SpeedEffect.transform.parent = _playerTransform;
		SpeedEffect.transform.localPosition = new Vector3(0f, -0.1f, 0f);
		SpeedEffect.transform.renderer.enabled= false;	
			
		animEffectSpeed = SpeedEffect.GetComponent<tk2dSpriteAnimator> ();							
		// The completion handler hides the overlay again when its clip ends.
		animEffectSpeed.AnimationCompleted = AnimationCompleted;

/////////////////////////애니메이션 이벤트 설정////////////////////////////////////////

		anim.AnimationEventTriggered = AniEventTrigger;		
	
/////////////////////////초기 선언///////////////////////////////	
		_isFailedMissTurn = false;

		_turnEffectIndex = 0;
		_moveEffectIndex = 0;
		_moveEffectList = new GameObject[3];
		_turnEffectList = new GameObject[3];
		_isActiveEffect = true;
		_isOnDanger = false;

		// Three of each effect are created unparented and reused in turn; OnDestroy destroys them
		// with the player.
		for(int i=0; i<3; i++){
			_moveEffectList[i] = Instantiate (MoveEffectPrefab) as GameObject;
			_turnEffectList[i] = Instantiate (TrunEffectPrefab) as GameObject;
		}

		_runStandardAnimation();
	}

	public void setAniName(GameData.CharacterAniName aniName){
		_charAniName = aniName;
	}

	void _runStandardAnimation(){
		anim.Play (_charAniName.aniIdle);
	}
	
	void OnDestroy(){
		for(int i=0; i<3; i++){
			Destroy(_moveEffectList[i]);
			Destroy(_turnEffectList[i]);
		}
	}

	public void setActiveEffect(bool isActive){
		_isActiveEffect = isActive;
	}

	void _startMissPlay(){
		Singleton<GameData>.Instance.isMiss = true;
	}
	void _stopMissPlay(){
		Singleton<GameData>.Instance.isMiss = false;
	}

	void FaileAction(){
		if (bDrop){
			// Moves down 30 units per second of delta time, but only after the fall event has set
			// bDrop.
			_playerTransform.Translate(new Vector3(0f, -30f * Time.deltaTime, 0f)); 
		}
	}

	void CharacterMove(bool isEffect){
		if (Singleton<GameData>.Instance.Failed)
			return;

		// Only NORMAL mode checks for kicking the best-score marker.
		if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.NORMAL)
			_checkKickBest();

		TargetCam.transform.position = _playerTransform.position + new Vector3(0.0f, 3.1f, -10.0f);
		// walking starts false, so the first step plays aniRight, then steps alternate. TRANSFORM
		// characters use the clip name with "2" appended on effect steps, as the visual change in
		// place of the speed overlay.
		if (walking){
			walking = false;		// for check
			if( _charInfo.specialType == GameData.CHAR_SPECIAL_TYPE.TRANSFORM){
				if(isEffect)
					anim.Play(_charAniName.aniLeft + "2");
				else
					anim.Play(_charAniName.aniLeft);
			}else
				anim.Play(_charAniName.aniLeft);
		} 
		else{			
			walking = true;			// for check
			if( _charInfo.specialType == GameData.CHAR_SPECIAL_TYPE.TRANSFORM){
				if(isEffect)
					anim.Play(_charAniName.aniRight + "2");
				else
					anim.Play(_charAniName.aniRight);
			}else
				anim.Play(_charAniName.aniRight);
		}
	}
	
	/// <summary>
	/// This is registered on the speed overlay's animator, not the character's.
	/// </summary>
	void AnimationCompleted (tk2dSpriteAnimator sprtie, tk2dSpriteAnimationClip clip)
	{
		animEffectSpeed.Stop ();
		SpeedEffect.transform.renderer.enabled = false;
	}
	
	void AniEventTrigger (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
	{			
		// Event 1 plays the AudioSource's own clip as the step sound. Event 2 starts the fall
		// unless GameData.isMiss is set.
		if(clip.frames[frameNum].eventInt == 1){	
			if (Singleton<GameData>.Instance.Sound){
				audio.Play();
				if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.NORMAL || Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME)
					Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().dropBestObject();
			}
		}
		if(clip.frames[frameNum].eventInt == 2){
			if(!Singleton<GameData>.Instance.isMiss){
				bDrop = true;

				// In WAVE mode a fall that did not come from a miss gets the wave sound and the
				// rising wave sprite; every other fall gets DropSound.
				if(!_isFailedMissTurn && Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.WAVE){
					// 물결 사운드 + 흔들림 액션
					if (Singleton<GameData>.Instance.Sound)
						audio.PlayOneShot(WaveSound);				
					StartCoroutine (WaveFailedAction(2.0f));
				}else{
					if (Singleton<GameData>.Instance.Sound)
						audio.PlayOneShot(DropSound);				
				}
			}
		}
	}

	public void PlayVoltSound(){
		if (Singleton<GameData>.Instance.Sound)
			audio.PlayOneShot(VoltSound);
	}

	public void checkWave(float wavePosY){
		// y values are compared as given. A wave above -50 fails the round with the short 1 s
		// fall, without setting _continueType.
		if (wavePosY > -50){
			Singleton<GameData>.Instance.Failed = true;
			_hideUpTurnButton();

			anim.Play(_charAniName.sprDrop);
			StartCoroutine (IE_PlayerAniDropGuage(2f));

		}

		// The warning appears above -250 and clears only below -350. At -300 it keeps whatever
		// state it had.
		if (_isOnDanger){
			if(wavePosY < -350){
				Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().WaveModeDanger.SetActive(false);
				_isOnDanger = false;
			}
		}else{
			if (wavePosY > -250){
				Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().WaveModeDanger.SetActive(true);
				_isOnDanger = true;			
			}
		}
	}
	
	public void GetGuage(float guage){
		fGuage = guage;
		// A gauge of exactly 0 already fails.
		if (fGuage <= 0){
			Singleton<GameData>.Instance.Failed = true;

			_continueType = GPGSManager.CONTINUE_TYPE.DROP_HP;
			_hideUpTurnButton();

			anim.Play(_charAniName.sprDrop);
			StartCoroutine (IE_PlayerAniDropGuage(2f));
			
			if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME){
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().RealTimeModePlayerDrop.SetActive(true);
			}
		}
	}
	
	void runCharacterTurnEffect(GameObject turnEffect){
		// bFullGuage stays true until a later plain step clears it.
		bFullGuage = true;

		// TRANSFORM characters skip the speed overlay because they switch to the "2" clips
		// instead.
		if(_charInfo.specialType != GameData.CHAR_SPECIAL_TYPE.TRANSFORM){
			SpeedEffect.transform.renderer.enabled = true;		
			SpeedEffect.GetComponent<tk2dSpriteAnimator>().PlayFromFrame(0);
		}
		turnEffect.GetComponent<tk2dSpriteAnimator>().Play(_charAniName.turnEffectName);
	}

	public void runCharacterUpEffect(GameObject moveEffect){
		bFullGuage = true;
		
		if(_charInfo.specialType != GameData.CHAR_SPECIAL_TYPE.TRANSFORM){
			SpeedEffect.transform.renderer.enabled = true;		
			SpeedEffect.GetComponent<tk2dSpriteAnimator>().PlayFromFrame(0);
		}
		moveEffect.GetComponent<tk2dSpriteAnimator>().Play(_charAniName.moveEffectName);
	}

	public void CharacterTurn(Vector3 vPos, bool isTurn){
		if (Singleton<GameData>.Instance.Failed)
			return;
		
		if (isTurn){
			// set up variables
			bool isEffect = false;
			_playerTransform.position = vPos;
			
			// Mirrors the character by negating x scale; y and z are forced to 1.
			_playerTransform.localScale = new Vector3(_playerTransform.localScale.x * -1, 1, 1);
								
			if(_isActiveEffect){
				// Effect 
				GameObject turnEffect = _turnEffectList[_turnEffectIndex];

				turnEffect.SetActive(true);				
				// The reused effect is stopped first so its clip restarts from the beginning.
				turnEffect.GetComponent<tk2dSpriteAnimator>().Stop();
				
				if(_turnEffectIndex < 2){
					_turnEffectIndex++;
				}else{
					_turnEffectIndex = 0;
				}

				// NORMAL mode judges effect steps by the gauge. Other modes use
				// characterEffectDelay, reset to 0 on each step. A delay of 0.15 gives an effect
				// step; 0.2 gives the plain "effect_turn" clip.
				if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.NORMAL){				
					if(fGuage >= 0.85){
						isEffect = true;
					}else{
						bFullGuage = false;
					}
				}else{
					if(Singleton<GameData>.Instance.characterEffectDelay <= 0.17f){
						isEffect = true;
					}else{
						bFullGuage = false;
					}
					
					Singleton<GameData>.Instance.characterEffectDelay = 0f;
				}
				
				if(isEffect){
					runCharacterTurnEffect(turnEffect);
				}else{
					turnEffect.GetComponent<tk2dSpriteAnimator>().Play("effect_turn");	
				}
				
				// The sign of lossyScale.x puts the effect 1.1 units on the facing side and 0.9
				// up.
				turnEffect.transform.position = _playerTransform.position + new Vector3(1.1f*_playerTransform.lossyScale.x, 0.9f, 0);
				
				turnEffect.transform.localScale = _playerTransform.localScale;
				// The copied scale is mirrored again, so the turn effect faces opposite to the
				// player.
				turnEffect.transform.localScale = new Vector3(turnEffect.transform.localScale.x * -1, 1, 1);
			}
			
			CharacterMove(isEffect);			
		}else{
			// Miss
			if (Singleton<GameData>.Instance.Vibration)
				Handheld.Vibrate();
			// A wrong turn still mirrors the character before the fall. The steps and
			// timeModeCount counters move back by one.
			_isFailedMissTurn = true;
			_continueType = GPGSManager.CONTINUE_TYPE.DROP_TURN;
			_playerTransform.localScale = new Vector3(_playerTransform.localScale.x * -1, 1, 1);
			Singleton<GameData>.Instance.Failed = true;
			Singleton<GameData>.Instance.StaircaseCount--;
			Singleton<GameData>.Instance.timeModeCount++;

			_hideUpTurnButton();

			// 캐릭터 Miss 애니메이션 대입 
			anim.Play(_charAniName.aniDrop);
			StartCoroutine(IE_PlayerAni(2f));

			if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME){
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().RealTimeModePlayerDrop.SetActive(true);
			}

			// Stops the background from scrolling while the character falls.
			GameObject.Find("Background").GetComponent<ScrollingMap>().speed = 0;
		}
		// This runs after both the step and the miss, so time-attack and REALTIME outcomes are
		// checked on every input.
		_checkTimeAttackFinish();
	}
	
	public void CharacterUp(Vector3 vPos, bool isTurn){

		
		if (Singleton<GameData>.Instance.Failed)
			return;
		
		// Here isTurn true is the miss, the reverse of CharacterTurn.
		if (!isTurn){
			// set up variables
			bool isEffect = false;
			_playerTransform.position = vPos;
								
			if(_isActiveEffect){
				// Effect 
				GameObject moveEffect = _moveEffectList[_moveEffectIndex];
				
				moveEffect.SetActive(true);				
				moveEffect.GetComponent<tk2dSpriteAnimator>().Stop();
				
				if(_moveEffectIndex < 2){
					_moveEffectIndex++;
				}else{
					_moveEffectIndex = 0;
				}
				
				if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.NORMAL){				
					if(fGuage >= 0.85){
						isEffect = true;
					}else{
						bFullGuage = false;
					}
				}else{
					if(Singleton<GameData>.Instance.characterEffectDelay <= 0.17f){
						isEffect = true;
					}else{
						bFullGuage = false;
					}
					
					Singleton<GameData>.Instance.characterEffectDelay = 0f;
				}
				
				if(isEffect){
					runCharacterUpEffect(moveEffect);
				}else{
					moveEffect.GetComponent<tk2dSpriteAnimator>().Play("effect_move");	
				}
				
				// The move effect goes 1.7 units toward the facing side and 0.4 up. Its scale is
				// copied without mirroring.
				moveEffect.transform.position = _playerTransform.position + new Vector3(1.7f*_playerTransform.lossyScale.x, 0.4f, 0);		
				moveEffect.transform.localScale = _playerTransform.localScale;
			}
			
			CharacterMove(isEffect);			
		}else{
			// Miss
			if (Singleton<GameData>.Instance.Vibration)
				Handheld.Vibrate();
			_isFailedMissTurn = true;
			_continueType = GPGSManager.CONTINUE_TYPE.DROP_TURN;
			Singleton<GameData>.Instance.Failed = true;
			Singleton<GameData>.Instance.StaircaseCount--;
			Singleton<GameData>.Instance.timeModeCount++;

			_hideUpTurnButton();

			// 캐릭터 Miss 애니메이션 대입 
			anim.Play(_charAniName.aniDrop);
			StartCoroutine(IE_PlayerAni(2f));

			if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME){
				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().RealTimeModePlayerDrop.SetActive(true);
			}

			GameObject.Find("Background").GetComponent<ScrollingMap>().speed = 0;
		}
		_checkTimeAttackFinish();
	}
	
	void _checkKickBest(){
		// Kicks the best-score marker exactly when the current count equals the stored best;
		// negative x scale means facing left.
		if(Singleton<GameData>.Instance.StaircaseCount == Singleton<UserData>.Instance.BestScore){
			bool isLeft = false;
			if(_playerTransform.localScale.x < 0)
				isLeft = true;
			Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().kickBestObject(true, isLeft);
		}
	}

	void _checkTimeAttackFinish(){
		// Time attack ends when timeModeCount reaches 0 on a step that did not fail. Setting
		// Failed blocks further input before the 1.6 s wait leads to _completeDropAction.
		if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK && 
		   Singleton<GameData>.Instance.Failed == false && Singleton<GameData>.Instance.timeModeCount == 0){
			Singleton<GameData>.Instance.Failed = true;
			Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().updateTimeMode();
			Singleton<GameData>.Instance.timeFinishObject.GetComponent<TimeFinishManager>().playFinishAni();
			_hideUpTurnButton();
			StartCoroutine(IE_PlayerTimeFinish(2f));
		}else if(Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME){
			// 친구와 함께하기 일때 승패 해석
			int score = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().PlayerEnemy.GetComponent<PlayerEnemyMove>().stairsCount;
			// In REALTIME mode this player wins once the opponent has dropped and this count is
			// strictly higher. With the opponent fallen at 28, the win lands on the step that
			// reaches 29.
			if(Singleton<GameData>.Instance.GamePlay &&
			   Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().PlayerEnemy.GetComponent<PlayerEnemyMove>().isDrop && 
			   Singleton<GameData>.Instance.StaircaseCount > score){
				Singleton<GameData>.Instance.GamePlay = false;
				GPGSManager.getInstance().sendPlayData();
				_isDrop = true;
				_showResultPanel();
			}
		}
	}
}
