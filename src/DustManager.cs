/*
 * Plays a dust sound, when sound is on, and the dust animation, then deactivates the object when
 * the animation ends.
 */
using UnityEngine;

public class DustManager : MonoBehaviour
{
	tk2dSpriteAnimator	anim;
	public AudioClip	dustSound;
	public string dustAniName;
	
	/// <summary>
	/// Fetched in Awake, so playAnimation works even if it is called before Start.
	/// </summary>
	void Awake () {
		anim = GetComponent<tk2dSpriteAnimator>();
	}
	
	public void playAnimation()
	{
		if(Singleton<GameData>.Instance.Sound){
			audio.PlayOneShot( dustSound );	
		}
		anim.Play( dustAniName );
		anim.AnimationCompleted = completeGetAnimation;
	}
	
	void completeGetAnimation( tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip )
	{
		gameObject.SetActive (false);
		anim.AnimationCompleted=null;
	}
	
}
