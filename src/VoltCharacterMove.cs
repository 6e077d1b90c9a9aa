/*
 * Plays the megavolt character sequence that fails the round. DropCharacter sets Failed, plays the
 * volt sound and clip, and starts a 2 s coroutine that lowers the character after the fall event.
 * The coroutine then requests the game-over UI.
 */
using UnityEngine;
using System.Collections;

public class VoltCharacterMove : MonoBehaviour
{	
	public tk2dSpriteAnimator anim;
	Transform _characterTransform;
	bool bDrop;

	public AudioClip VoltCharacterSound;
	public AudioClip DropSound;
	public AudioClip FailedSound;
	
	void Start() 
	{
		anim = GetComponent<tk2dSpriteAnimator> ();	
		anim.AnimationEventTriggered = AniEventTrigger;	
		_characterTransform = transform;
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
			// Moves down 30 units per second of delta time, only once bDrop is set.
			_characterTransform.Translate(new Vector3(0f, -30f * Time.deltaTime, 0f));		
		}
	}
	
	IEnumerator CharacterDropAni(float WaitTime) // pass whatever you want
	{
		float fTime = 0f;
		
		while(true)
		{
			// Once WaitTime has passed, play stops and the game-over scene is requested through
			// ChangeUI.
			if(fTime >= WaitTime){
				Singleton<GameData>.Instance.GamePlay = false;	
				Singleton<GameData>.Instance.ChangeUI = true;
				Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_OVER;
				fTime = 0f;
				break;
			}else{
				dropAction();
				fTime += Time.deltaTime;
				yield return new WaitForFixedUpdate(); 
			}
		}
	}
	
	public void DropCharacter(){
		Singleton<GameData>.Instance.Failed = true;	

		if (Singleton<GameData>.Instance.Sound)
			audio.PlayOneShot(VoltCharacterSound);

		anim.Play ("effect_megavolt_character");
		StartCoroutine (CharacterDropAni (2.0f));
	}
}
