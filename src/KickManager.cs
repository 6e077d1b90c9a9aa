/*
 * Plays the kickAniName clip, with kickSound when sound is enabled; when the clip completes, the
 * callback hides this GameObject and clears itself, so it fires once per play.
 */
using UnityEngine;

public class KickManager : MonoBehaviour
{
	tk2dSpriteAnimator anim;
	public AudioClip kickSound;
	public string kickAniName;

	void Awake () 
	{
		anim = GetComponent<tk2dSpriteAnimator> ();	
	}

	public void playAnimation(){
		if(Singleton<GameData>.Instance.Sound)
			audio.PlayOneShot(kickSound);
		anim.Play(kickAniName);
		anim.AnimationCompleted = completeGetAnimation;
	}

	void completeGetAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
		gameObject.SetActive(false);
		anim.AnimationCompleted = null;
	}
}
