/*
 * Plays the time_finish clip when playFinishAni is called. At each frame tagged with event 1 or 2,
 * it plays soundFinish if sound is enabled.
 */
using UnityEngine;

public class TimeFinishManager : MonoBehaviour {
	
	public tk2dSpriteAnimator anim;
	public AudioClip soundFinish;

	void Start(){
		anim = GetComponent<tk2dSpriteAnimator> ();	
		anim.AnimationEventTriggered = AniEventTrigger;	
	}

	public void playFinishAni(){
		anim.Play ("time_finish");
	}

	void AniEventTrigger (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
	{		
		if(clip.frames[frameNum].eventInt == 1){			
			if (Singleton<GameData>.Instance.Sound)
				audio.PlayOneShot(soundFinish);
		}else if(clip.frames[frameNum].eventInt == 2){
			if (Singleton<GameData>.Instance.Sound)
				audio.PlayOneShot(soundFinish);
		}
	}
}
