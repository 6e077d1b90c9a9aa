/*
 * Animates a thief character in step with input, alternating left and right walk clips on each
 * step or turn. ThiefCatch fails the round, plays the drop clip, and starts a 2 s coroutine. That
 * coroutine lowers the thief once the clip's fall event fires, then switches to the game-over UI.
 */
using UnityEngine;
using System.Collections;

public class ThiefMove : MonoBehaviour
{	
	public tk2dSpriteAnimator anim;
	Transform _thiefTransform;
	bool bDrop;

	public AudioClip DropSound;
	public AudioClip ClearSound;

	// for check	
	bool _isLeftWarking;
	
	void Start() 
	{
		anim = GetComponent<tk2dSpriteAnimator> ();
		
		anim.AnimationEventTriggered = AniEventTrigger;	
		
		anim.Play ("thief_idle");
		
		// set up variables
		_thiefTransform = transform;
		// Starting false means the first move plays thief_right.
		_isLeftWarking = false;
	}

	void AniEventTrigger (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
	{		
		// Frame event 1 plays the AudioSource's own clip. Event 2 enables the fall and plays
		// DropSound.
		if(clip.frames[frameNum].eventInt == 1){			
			if (Singleton<GameData>.Instance.Sound)
				audio.Play();
		}
		
		if(clip.frames[frameNum].eventInt == 2){
			bDrop = true;			
			if (Singleton<GameData>.Instance.Sound)
				audio.PlayOneShot(DropSound);
		}
	}
	
	void dropAction()
	{
		if (bDrop)
		{
			// Moves down 30 units per second of delta time, only after the fall event.
			_thiefTransform.Translate(new Vector3(0f, -30f * Time.deltaTime, 0f));		
		}
	}
	
	/// <summary>
	/// Unlike the player's coroutines, this honors WaitTime, which is 2 s from ThiefCatch.
	/// </summary>
	IEnumerator ThiefDropAni(float WaitTime) // pass whatever you want
	{
		float fTime = 0f;
		
		while(true)
		{
			if(fTime >= WaitTime){
				Singleton<GameData>.Instance.GamePlay = false;	
				Singleton<GameData>.Instance.ChangeUI = true;
				Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_OVER;
				fTime = 0f;
				break;
			}else{
				// drop이 된 상태에서 추락
				dropAction();
				fTime += Time.deltaTime;
				yield return new WaitForFixedUpdate(); // render 사이에 반환
			}
		}
	}
	
	public void ThiefCatch(){
		//  도둑 Drop 애니메이션 대입 
		Singleton<GameData>.Instance.Failed = true;		
		GetComponent<tk2dSprite>().SortingOrder = 6;
		
		anim.Play ("thief_drop");
		StartCoroutine (ThiefDropAni (2.0f));
	}
	
	public void ThiefTurn(bool isTurn){
		// ThiefTurn mirrors and moves only when isTurn is true, and ThiefUp moves only when it is
		// false. Both are ignored once Failed is set.
		if (Singleton<GameData>.Instance.Failed)
			return;
		
		if (isTurn){		
			_thiefTransform.localScale = new Vector3(_thiefTransform.localScale.x * -1, 1, 1);
			thiefMove();
		}
	}
	
	public void ThiefUp(bool isTurn){
		if (Singleton<GameData>.Instance.Failed)
			return;
		
		if (!isTurn){
			thiefMove();
		}
	}
	
	public void updateThiefPosition(Vector3 updatePosition){
		_thiefTransform.position = updatePosition;
	}

	public void thiefMove(){
		if(_isLeftWarking){
			_isLeftWarking = false;
			anim.Play("thief_left");
		}else{
			_isLeftWarking = true;
			anim.Play("thief_right");
		}
	}
}
