/*
 * Plays a coin's pickup sound, when sound is on, and its pickup animation, then deactivates the
 * coin once that animation finishes.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour
{
	tk2dSpriteAnimator	anim;
	public AudioClip	getSound;
	public string getAniName;
	
	void Start () {
		anim = GetComponent<tk2dSpriteAnimator>();
	}
	
	public void getAnimation()
	{
		if(Singleton<GameData>.Instance.Sound){
			audio.PlayOneShot( getSound );	
		}
		anim.Play( getAniName );
		anim.AnimationCompleted = completeGetAnimation;
	}
	
	void completeGetAnimation( tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip )
	{
		gameObject.SetActive (false);
		// Clearing the callback keeps it from firing for later clips.
		anim.AnimationCompleted=null;
	}
	
}
