using UnityEngine;

/// <summary>
/// Plays the time-up banner and its sound on animation events.
/// </summary>
public class TimeFinishManager : MonoBehaviour {
	
	public tk2dSpriteAnimator anim;
	public AudioClip soundFinish;

	void Start(){
		anim = GetComponent<tk2dSpriteAnimator> () as tk2dSpriteAnimator;	
		anim.AnimationEventTriggered = AniEventTrigger;	
	}

	public void playFinishAni(){
		anim.Play ("time_finish");
	}

	void AniEventTrigger (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2, int arg3)
	{		
		// Events 1 and 2 play the same finish sound, so it is heard twice per clip.
		if(arg2.frames[arg3].eventInt == 1){			
			if (Singleton<GameData>.Instance.Sound)
				audio.PlayOneShot(soundFinish);
		}else if(arg2.frames[arg3].eventInt == 2){
			if (Singleton<GameData>.Instance.Sound)
				audio.PlayOneShot(soundFinish);
		}
	}
}
