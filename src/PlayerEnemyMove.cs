/*
 * Drives the opponent's character in real-time play from stair counts received over the network.
 * updateStairsCount stores a target count. Update steps the shown count toward that target, spread
 * over one message interval, and each frame upEnemyCharacter moves the sprite up or across one
 * stage block until it matches the count. When the opponent's last message says it has ended, the
 * character is made to take the wrong step and fall, and a timed coroutine then hides the object
 * and may open the result text. The climb and drop paths share fGuage, walking, fTime and pooled
 * effect objects created in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerEnemyMove : MonoBehaviour
{
    public tk2dSpriteAnimator anim;
    public tk2dSpriteAnimator animEffectSpeed;

    Transform _playerTransform;

    /// <summary>
    /// Compared with 0.85 in NORMAL mode to choose the strong step effect; Start sets it to zero.
    /// </summary>
    float fGuage;
    public bool walking;
    /// <summary>
    /// Elapsed time shared by the three timed drop coroutines, each of which resets it to zero when
    /// it finishes.
    /// </summary>
    float fTime;
    public bool bFullGuage = false;
    /// <summary>
    /// Set by clip frame event 2; while true, FaileAction slides the character downward during the
    /// drop coroutines.
    /// </summary>
    public bool bDrop = false;

    public GameObject TargetCam;
    public AudioClip PointSound;
    public AudioClip DropSound;
    public AudioClip WaveSound;
    public AudioClip VoltSound;
    
    public GameObject SpeedEffectPrefab;
    public GameObject MoveEffectPrefab;
    public GameObject TrunEffectPrefab;

    private GameData.CHAR_ID _charID;
    private int _skinIndex;
    private GameData.CharacterAniName _charAniName;
    private GameData.CharacterAniInfo _charInfo;

    public GameObject SpeedEffect;
    /// <summary>
    /// Next slot in the three-entry pools of move and turn effect objects; each index wraps 0, 1,
    /// 2, 0.
    /// </summary>
    private int _moveEffectIndex;
    private int _turnEffectIndex;
    /// <summary>
    /// When false, steps play only the character clip, with no pooled effect.
    /// </summary>
    private bool _isActiveEffect;
    private GameObject[] _moveEffectList;
    private GameObject[] _turnEffectList;

    /****************************/
    /*   GPGS	    			*/
    /****************************/
    
    private int _updateStairsCount;
    /// <summary>
    /// _updateStairsCount is the target from the latest message, _stairsCount the score shown
    /// (stepped toward that target), and _nowStairsCount the block index the sprite has reached on
    /// the stage.
    /// </summary>
    private int _stairsCount;
    private int _nowStairsCount;
    private float _updateTime; // stairs 1단 업데이트 되는데 걸리는 시간
    /// <summary>
    /// Time since the shown count last stepped; Update compares it with _updateTime.
    /// </summary>
    private float _nowTime;
    private float _receiveUpdateTime; // 상대방한테 업데이트 메시지를 받은 시간
    
    private bool _isDrop; // 상대방 캐릭터 드롭 여부
    
    private string _turnAniName = string.Empty;
    private string _moveAniName = string.Empty;
    
    private bool _isPlayDropAction; // 드롭 애니 실행중 여부
    private bool _isPlayDrop; // 드롭 보낸 상대방이 있는지
    /// <summary>
    /// Counts message timeouts in _updateStairsProcess; the fifth one marks the opponent as
    /// DROP_TURN.
    /// </summary>
    private int _failedCount;
    
    private GPGSManager.CONTINUE_TYPE _continueType; // 상대방이 드롭 상태 여부
    
    public bool isDrop
    {
        get { return _isDrop; }
    }
    
    public int stairsCount
    {
        get { return _stairsCount; }
    }
    
    public GPGSManager.CONTINUE_TYPE continueType
    {
        set { _continueType = value; }
        get { return _continueType; }
    }
    
   
    /// <summary>
    /// Runs the fall after a wrong step. The wait is fixed at 1.8 seconds whatever is passed in.
    /// Each fixed step lets FaileAction slide the sprite down, and at the end _completeDropAction
    /// hides the enemy and may end the game.
    /// </summary>
    private IEnumerator IE_PlayerAni(float WaitTime)
    {
    	WaitTime = 1.8f;
    	
    	while(true){
    		if(fTime >=  WaitTime)
    		{
    			_completeDropAction();
    			fTime = 0;
    			break;
    		}
    		FaileAction();
    		
    		fTime += Time.deltaTime;
    		yield return new WaitForFixedUpdate();
    	}
    }
    
    /// <summary>
    /// Same loop as IE_PlayerAni with a 1-second wait; playDropAni starts it.
    /// </summary>
    private IEnumerator IE_PlayerAniDropGuage(float WaitTime)
    {
    	WaitTime = 1f;
    	
    	while(true){
    		if(fTime >=  WaitTime)
    		{
    			_completeDropAction();
    			fTime = 0;
    			break;
    		}
    		FaileAction();
    		
    		fTime += Time.deltaTime;
    		yield return new WaitForFixedUpdate();
    	}
    }
    
    /// <summary>
    /// Waits 1.6 seconds after the time-attack finish animation starts, without sliding the sprite,
    /// then completes the drop.
    /// </summary>
    private IEnumerator IE_PlayerTimeFinish(float WaitTime)
    {
    	WaitTime = 1.6f;
    	
    	while(true){
    		if(fTime >=  WaitTime)
    		{
    			_completeDropAction();
    			fTime = 0;
    			break;
    		}
    		fTime += Time.deltaTime;
    		yield return new WaitForFixedUpdate();
    	}
    }
    
    /// <summary>
    /// Only waits WaitTime seconds in fixed steps and then ends.
    /// </summary>
    private IEnumerator WaveFailedAction(float WaitTime) {

		float nowTime = 0f;

		while (true) {
			if (nowTime >= WaitTime)
				break;

			nowTime += Time.deltaTime;
			yield return new WaitForFixedUpdate();
		}
	}
	
	/// <summary>
	/// Stops play, and moves the GPGS request state to SHOW_RESULT_TEXT only from PLAY_GAME, so a
	/// state that has already moved on is left as it is.
	/// </summary>
	private void _showResultPanel()
	{
	    Singleton<GameData>.Instance.GamePlay = false;
        
        if (GPGSManager.getInstance().requestState == GPGSManager.REQUEST_STATE.PLAY_GAME)
        {
            GPGSManager.getInstance().requestState = GPGSManager.REQUEST_STATE.SHOW_RESULT_TEXT;
        }
	}
	
	/// <summary>
	/// Ends the opponent's run. The result opens now if the local player has also dropped or the
	/// opponent stopped below the local count, for example enemy 40 against local 52. Either way
	/// the enemy icon switches to its off sprite and the object is deactivated.
	/// </summary>
	private void _completeDropAction()
	{
	    Debug.Log("GPGS COMPLETE DROP ENEMY");
	    
	    _isDrop = true;
	    
	    if (Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Player.GetComponent<PlayerMove>().isDrop || _stairsCount < Singleton<GameData>.Instance.StaircaseCount)
	    {
	        Debug.Log("GPGS COMPLETE DROP ENEMY RESULT PANEL");
	        _showResultPanel();
	    }
	    
	    Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().RealTimeModeEnemyIcon.spriteName = _charAniName.iconNameOff;
	    this.gameObject.SetActive(false);
	}

    // Use this for initialization
    void Start()
    {
        // setCharacterID has to run before Start, because Start plays clips named by _charAniName.
        bFullGuage = false;
        fGuage = 0;
        bDrop = false;
        walking = false;

        anim = GetComponent<tk2dSpriteAnimator>();
        _playerTransform = transform;

		//character speed effect
		SpeedEffect = Instantiate(SpeedEffectPrefab) as GameObject;
		// Parented so the speed effect follows the character; it starts hidden, and
		// AnimationCompleted hides it again after each play.
		SpeedEffect.transform.parent = _playerTransform;
		SpeedEffect.transform.localPosition = new Vector3(0f, -0.1f, 0f);
		SpeedEffect.transform.renderer.enabled = false;
        animEffectSpeed = SpeedEffect.GetComponent<tk2dSpriteAnimator>();
        animEffectSpeed.AnimationCompleted = AnimationCompleted;
        
        // Frame events in the character clips drive the sounds and the drop slide; see
        // AniEventTrigger.
        anim.AnimationEventTriggered = AniEventTrigger;
        _turnEffectIndex = 0;
        _moveEffectIndex = 0;
        _moveEffectList = new GameObject[3];
        _turnEffectList = new GameObject[3];
        _isActiveEffect = true;
        // Three instances of each effect let up to three step effects overlap; they are not
        // parented, so OnDestroy destroys them itself.
        for (int i = 0; i < 3; i++)
        {
            _moveEffectList[i] = Instantiate(MoveEffectPrefab) as GameObject;
            _turnEffectList[i] = Instantiate(TrunEffectPrefab) as GameObject;
        }
        
        Debug.Log("START PLAYER ENEMY");
        _updateEnemyScoreUI();
        
		SpeedEffect.transform.GetComponent<tk2dSpriteAnimator>().Play(_charAniName.speedEffectName);
        playStandardAnimation();
    }
    
    private void _updateEnemyScoreUI()
    {
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().realTimeModeEnemyScore.text = _stairsCount.ToString();
    }
    
    /// <summary>
    /// Advances the target on a timer when the gap since the last reset reaches the message
    /// interval: each timeout counts a failure and adds 2 to 4 stairs (Random.Range excludes 5). On
    /// the fifth failure it sets DROP_TURN instead of adding stairs.
    /// </summary>
    void _updateStairsProcess()
    {
        if (_receiveUpdateTime >= GPGSManager.getInstance().messageUpdateTime)
        {
            _failedCount++;
            
            if (_failedCount >= 5)
            {
                _continueType = GPGSManager.CONTINUE_TYPE.DROP_TURN;
            }
            else 
            {
                _updateStairsCount += Random.Range(2, 5);
            }
            
            _receiveUpdateTime = 0;
            Debug.Log("UPDATE STAIRS COUNT = " + _updateStairsCount);
        }
        _receiveUpdateTime += Time.deltaTime;
    }
    
    void Update()
    {
        // Nothing runs outside live play, and once the final drop has started this script stops
        // stepping.
        if (!GPGSManager.getInstance().isPlayGame || _isPlayDropAction)
            return;
        
        // The final drop waits until the sprite has climbed every counted stair; setting
        // _isPlayDropAction makes it start only once.
        if (_isPlayDrop && _nowStairsCount >= _stairsCount)
        {
            // DROP_TURN plays a wrong step and a fall, DROP_HP plays the drop clip in place, and
            // any other type only sets the flag.
            if (_continueType == GPGSManager.CONTINUE_TYPE.DROP_TURN)
                upEnemyCharacter(true);
            else if (_continueType == GPGSManager.CONTINUE_TYPE.DROP_HP)
                playDropAni();
                
            _isPlayDropAction = true;
        }
        else
        {
            // Moves the sprite at most one block per frame, and only while it is behind
            // _stairsCount.
            upEnemyCharacter();
        }
    
        
    
        // Steps the shown count one stair per interval. The interval spreads the remaining stairs
        // over one message period: with a 1-second period, a target of 10 and a count of 6, the
        // count steps to 7 and the next interval is 1/3 second.
        if (!_isPlayDrop && _nowTime >= _updateTime)
        {   
            if (_stairsCount < _updateStairsCount)
            {
                _stairsCount++;
                _updateEnemyScoreUI();
            }    
        
            if (_stairsCount != _updateStairsCount)
                _updateTime = GPGSManager.getInstance().messageUpdateTime / (_updateStairsCount - _stairsCount);
            else
            {
                // Once caught up, any non-CONTINUE type from the last message means the
                // opponent has ended.
                if (_continueType != GPGSManager.CONTINUE_TYPE.CONTINUE)
                {
                    Debug.Log("GPGS PLAY ENEMY DROP ACTION !");
                    _isPlayDrop = true;
                } 
            }
            
            // The timer resets whether or not a stair was added.
            _nowTime = 0;
        }
        _nowTime += Time.deltaTime;
    }
    
    /// <summary>
    /// An opponent character the local user doesn't own falls back to CHAR_NON. Skin 0 uses the
    /// character's base clip names; any other index uses the matching skinList entry.
    /// </summary>
    public void setCharacterID(GameData.CHAR_ID charID, int skinIndex)
    {
        if (!Singleton<UserData>.Instance.existCharacter(charID))
        {
            charID = GameData.CHAR_ID.CHAR_NON;
        }
        
        _charID = charID;
        _skinIndex = skinIndex;
        _charInfo = Singleton<GameData>.Instance.CharacterPath[_charID];
        
        if (_skinIndex == 0)
        {
            _charAniName =  Singleton<GameData>.Instance.CharacterPath[charID].aniName;
        }
        else
        {
            _charAniName = Singleton<GameData>.Instance.CharacterPath[charID].skinList[_skinIndex].aniName;
        }
    }
    
    public void playStandardAnimation()
    {
        anim.Play(_charAniName.aniIdle);
    }
    
    /// <summary>
    /// Called once per received message. It only stores the target and the type; Update does the
    /// stepping.
    /// </summary>
    public void updateStairsCount(GPGSManager.CONTINUE_TYPE conType, int count)
    {
        _continueType = conType;
        _updateStairsCount = count;
        Debug.Log("GPGS ENEMY STAIRS COUNT = " + _updateStairsCount);
    }
    
    /// <summary>
    /// With isDrop, the opponent takes the wrong action for the current block so that it falls: a
    /// turn block gets CharacterUp and a straight block gets CharacterTurn, and both play the drop
    /// for that mismatched flag. Without isDrop, the matching action is taken and _nowStairsCount
    /// advances by one.
    /// </summary>
    public void upEnemyCharacter(bool isDrop = false)
    {
        if (isDrop)
        {
            // With no next block, or no object for it, the drop clip plays in place.
            if (Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().listStageBlock.Count <= _nowStairsCount + 1
                        || Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().listStageBlock[_nowStairsCount + 1].objBlock == null)
            {
                playDropAni();
                return;
            }
            
            bool turn = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().listStageBlock[_nowStairsCount].turn;
            Vector2 stairSize = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().StaircaseSize;
            // The target point is half a stair height below the next block's position.
            Vector3? nextStonePos = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().listStageBlock[_nowStairsCount + 1].objBlock.transform.position - new Vector3(0, stairSize.y / 2, 0);

            if (turn)
            {
                CharacterUp(nextStonePos, turn);
            }
            else
            {
                CharacterTurn(nextStonePos, turn);
            }
        }
        else if (_stairsCount > _nowStairsCount)
        {
            // Stops at the last block in the stage list.
            if (Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().listStageBlock.Count <= _nowStairsCount + 1)
                return;
            
            bool turn = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().listStageBlock[_nowStairsCount].turn;

            Vector2 stairSize = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().StaircaseSize;
            Vector3? nextStonePos = null;
            // Reads the next block's position only when that block's object exists.
            if (Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().listStageBlock[_nowStairsCount + 1].objBlock != null)
            {
                nextStonePos = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().listStageBlock[_nowStairsCount + 1].objBlock.transform.position - new Vector3(0, stairSize.y / 2, 0);
            }

            if (turn)
            {
                CharacterTurn(nextStonePos, turn);
            }
            else
            {
                CharacterUp(nextStonePos, turn);
            }

            _nowStairsCount++;
        }
    }

    void OnDestroy()
    {
        for (int i = 0; i < 3; i++)
        {
            Destroy(_moveEffectList[i]);
            Destroy(_turnEffectList[i]);
        }
    }

    public void setActiveEffect(bool isActive)
    {
        _isActiveEffect = isActive;
    }

    void _startMissPlay()
    {
    }

    void _stopMissPlay()
    {
    }

    /// <summary>
    /// Plays the drop clip and ends the run after the 1-second coroutine; the enemy-drop marker is
    /// shown only in REALTIME mode.
    /// </summary>
    public void playDropAni()
    {
        anim.Play(_charAniName.sprDrop);
        
        StartCoroutine(IE_PlayerAniDropGuage(2.0f));
        
        if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME)
        {
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().RealTimeModeEnemyDrop.SetActive(true);
        }
    }

    /// <summary>
    /// Slides down 30 units per second while bDrop is set, so the fall begins only after the clip's
    /// event 2 fires.
    /// </summary>
    void FaileAction()
    {
        if (bDrop)
            _playerTransform.Translate(new Vector3(0f, -30f*Time.deltaTime, 0));

    }

    /// <summary>
    /// Alternates the step clip: the first call plays the right clip, the next the left, and so on.
    /// TRANSFORM characters use the clip name plus "2" when the strong effect fired.
    /// </summary>
    void CharacterMove(bool isEffect)
    {
        if (walking)
        {
            walking = false;

            if (_charInfo.specialType == GameData.CHAR_SPECIAL_TYPE.TRANSFORM)
                if (isEffect) {
                    anim.Play(_charAniName.aniLeft + "2");
                } else {
                    anim.Play(_charAniName.aniLeft);
                }
            else
                anim.Play(_charAniName.aniLeft);
        }
        else
        {
            walking = true;
            if (_charInfo.specialType == GameData.CHAR_SPECIAL_TYPE.TRANSFORM)
                if (isEffect) {
                    anim.Play(_charAniName.aniRight + "2");
                } else {
                    anim.Play(_charAniName.aniRight);
                }
            else
                anim.Play(_charAniName.aniRight);
        }
    }

    /// <summary>
    /// Hides the speed effect once its clip ends, so it shows only during a play started by a
    /// strong step.
    /// </summary>
    void AnimationCompleted(tk2dSpriteAnimator sprtie, tk2dSpriteAnimationClip clip)
    {
        animEffectSpeed.Stop();
        SpeedEffect.transform.renderer.enabled = false;
    }

    void AnimationMoveCompleted(tk2dSpriteAnimator sprtie, tk2dSpriteAnimationClip clip)
    {
    }

    /// <summary>
    /// Frame event 1 plays the AudioSource's own clip when sound is on. Frame event 2 starts the
    /// drop slide and the wave sound.
    /// </summary>
    void AniEventTrigger(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
    {
        if (clip.frames[frameNum].eventInt == 1)
        {
            if (Singleton<GameData>.Instance.Sound)
            {
                audio.Play();
            }
        }
        if (clip.frames[frameNum].eventInt == 2)
        {

            bDrop = true;
			if(Singleton<GameData>.Instance.Sound)
			{
				audio.PlayOneShot(WaveSound);
			}

            StartCoroutine(WaveFailedAction(2.0f));
        }
    }

    public void PlayVoltSound()
    {
		if(Singleton<GameData>.Instance.Sound)
		{
            audio.PlayOneShot(VoltSound);
		}
    }

    /// <summary>
    /// Strong turn effect: sets bFullGuage, shows the speed effect and restarts it from frame 0
    /// except for TRANSFORM characters, and plays the character's turn effect clip.
    /// </summary>
    void runCharacterTurnEffect(GameObject turnEffect)
    {
        bFullGuage = true;
        bool tranformChar = (_charInfo.specialType == GameData.CHAR_SPECIAL_TYPE.TRANSFORM) ? true : false;

        if (!tranformChar) {
            SpeedEffect.transform.renderer.enabled = true;
            SpeedEffect.GetComponent<tk2dSpriteAnimator>().PlayFromFrame(0);
        }
        turnEffect.GetComponent<tk2dSpriteAnimator>().Play(_charAniName.turnEffectName);
    }

    /// <summary>
    /// Same as the turn version, but it plays the move effect clip on the given pooled object.
    /// </summary>
    public void runCharacterUpEffect(GameObject moveEffect)
    {
        bFullGuage = true;
        bool tranformChar = (_charInfo.specialType == GameData.CHAR_SPECIAL_TYPE.TRANSFORM) ? true : false;

        if (!tranformChar) {
            SpeedEffect.transform.renderer.enabled = true;
            SpeedEffect.GetComponent<tk2dSpriteAnimator>().PlayFromFrame(0);
        }
        moveEffect.GetComponent<tk2dSpriteAnimator>().Play(_charAniName.moveEffectName);
    }


    /// <summary>
    /// With isTurn, moves to vPos when one is given, mirrors the sprite and plays a step. Without
    /// it, mirrors the sprite, plays the drop clip and starts the 1.8-second fall. Both paths then
    /// check whether the result should open.
    /// </summary>
    public void CharacterTurn(Vector3? vPos, bool isTurn)
    {
		if(isTurn)
		{
            bool isEffect = false;

			if(vPos.HasValue)
			{
				_playerTransform.position = vPos.Value;
			}
			// Negating the x scale mirrors the sprite to face the other way.
			_playerTransform.localScale = new Vector3(-1 * _playerTransform.localScale.x,1f,1f);				
			
			if(_isActiveEffect)
			{
				GameObject turnEffect = _turnEffectList[_turnEffectIndex];
				turnEffect.SetActive(true);
				turnEffect.GetComponent<tk2dSpriteAnimator>().Stop();
				// Round-robin over the three pooled effects: 0, 1, 2, then back to 0.
				if(_turnEffectIndex < 2)
				{
					_turnEffectIndex++;
				}	
				else
				{
					_turnEffectIndex = 0;
				}

                // NORMAL mode chooses the strong effect from the gauge. Other modes choose it when
                // characterEffectDelay is at most 0.17, then reset that delay for the next step.
                if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.NORMAL)
                {
                    if(fGuage >= 0.85)
                    {
                        isEffect = true;
                    }
                    else
                    {
                        bFullGuage = false;
                    }
                } 
                else 
                {
                    if(Singleton<GameData>.Instance.characterEffectDelay <= 0.17f)
                    {
                        isEffect = true;
                    }
                    else
                    {
                        bFullGuage = false;
                    }
                    
                    Singleton<GameData>.Instance.characterEffectDelay = 0;
                }
                
                if (isEffect)
                {
                    runCharacterTurnEffect(turnEffect);
                }
                else
                {
                    turnEffect.GetComponent<tk2dSpriteAnimator>().Play("effect_turn");
                }

				// The offset scales by lossyScale.x, so the effect sits 1.1 units toward the side
				// the character faces, and its scale is mirrored opposite to the character's.
				turnEffect.transform.position = _playerTransform.position + new Vector3(1.1f * _playerTransform.lossyScale.x, 0.9f,0f);
				turnEffect.transform.localScale = _playerTransform.localScale;
				turnEffect.transform.localScale = new Vector3(turnEffect.transform.localScale.x * -1, 1f, 1f);

			}
			
            CharacterMove(isEffect);
		}
		else
		{
			_playerTransform.localScale = new Vector3(-1 * _playerTransform.localScale.x,1f,1f);				
			anim.Play(_charAniName.aniDrop);
            StartCoroutine(IE_PlayerAni(2.0f));
            
            if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME)
            {
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().RealTimeModeEnemyDrop.SetActive(true);
            }
		}
        _checkIsOpenResult();
    }

    /// <summary>
    /// Counterpart of CharacterTurn for a straight step: with isTurn false it moves without
    /// flipping; with isTurn true it plays the fall.
    /// </summary>
    public void CharacterUp(Vector3? vPos, bool isTurn)
    {
		if(!isTurn)
		{
            bool isEffect = false;

			if(vPos.HasValue)
			{
				_playerTransform.position = vPos.Value;
			}
			
			if(_isActiveEffect)
			{
				GameObject moveEffect = _moveEffectList[_moveEffectIndex];
				moveEffect.SetActive(true);
				moveEffect.GetComponent<tk2dSpriteAnimator>().Stop();
				if(_moveEffectIndex < 2)
				{
					_moveEffectIndex++;
				}	
				else
				{
					_moveEffectIndex = 0;
				}
                if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.NORMAL)
                {
                    if(fGuage >= 0.85)
                    {
                        isEffect = true;
                    }
                    else
                    {
                        bFullGuage = false;
                    }
                } 
                else 
                {
                    if(Singleton<GameData>.Instance.characterEffectDelay <= 0.17f)
                    {
                        isEffect = true;
                    }
                    else
                    {
                        bFullGuage = false;
                    }
                    
                    Singleton<GameData>.Instance.characterEffectDelay = 0;
                }
                
                if (isEffect)
                {
                    runCharacterUpEffect(moveEffect);
                }
                else
                {
					moveEffect.GetComponent<tk2dSpriteAnimator>().Play("effect_move");
                }


				// Placed 1.7 units toward the facing side and 0.4 up, with the character's scale
				// left unmirrored.
				moveEffect.transform.position = _playerTransform.position + new Vector3(1.7f * _playerTransform.lossyScale.x, 0.4f,0f);
				moveEffect.transform.localScale = _playerTransform.localScale;
                
			}
            CharacterMove(isEffect);

            
		}
		else
		{
			anim.Play(_charAniName.aniDrop);
            StartCoroutine(IE_PlayerAni(2.0f));
            
            if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.REALTIME)
            {
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().RealTimeModeEnemyDrop.SetActive(true);
            }
		}
        _checkIsOpenResult();
    }
    
    /// <summary>
    /// When the local count equals the best score, kicks the best-score marker to the left if the
    /// enemy faces left (negative x scale).
    /// </summary>
    void _checkKickBest()
    {
        if (Singleton<GameData>.Instance.StaircaseCount == Singleton<UserData>.Instance.BestScore)
	    {
            bool isLeft = false;

            if (_playerTransform.localScale.x < 0f)
                isLeft = true;

			Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().kickBestObject(true, isLeft);
	    }
    }
    
    
    /// <summary>
    /// Ends the game when the local player has already dropped and the opponent has passed the
    /// local count, for example local 30 dropped and enemy reaching 31.
    /// </summary>
    void _checkIsOpenResult()
    {
        if (Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Player.GetComponent<PlayerMove>().isDrop && _stairsCount > Singleton<GameData>.Instance.StaircaseCount)
        {
        	Singleton<GameData>.Instance.GamePlay = false;
            _isDrop = true;
	        _showResultPanel();
        }
    }
    
    /// <summary>
    /// In time attack, once the remaining count reaches zero and the run hasn't already failed,
    /// marks it failed, plays the finish animation and completes the drop after 1.6 seconds.
    /// </summary>
    void _checkTimeAttackFinish()
    {
        if (Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK
           && !Singleton<GameData>.Instance.Failed && Singleton<GameData>.Instance.timeModeCount == 0)
        {
            Singleton<GameData>.Instance.Failed = true;
            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().updateTimeMode();

            Singleton<GameData>.Instance.timeFinishObject.GetComponent<TimeFinishManager>().playFinishAni();
            StartCoroutine(IE_PlayerTimeFinish(2.0f));
        }
    }
}
