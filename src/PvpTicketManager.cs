/*
 * Plays a collect animation on this object, with its sound only when sound is enabled.
 */
using UnityEngine;

public class PvpTicketManager : MonoBehaviour {

	tk2dSpriteAnimator anim;
	public AudioClip getSound;
	public string getAniName;

	void Start()
	{
		anim = gameObject.GetComponent<tk2dSpriteAnimator>();
	}

	public void getAnimation()
	{
		if(Singleton<GameData>.Instance.Sound)
		{
			audio.PlayOneShot(getSound);
		}
		anim.Play(getAniName);
	}
}
