using UnityEngine;

/// <summary>
/// A B, O, N, U or S letter on a stair. StageMgr sets bonusType and destroys the object once the
/// player is 10 stairs past it.
/// </summary>
public class BonusManager : MonoBehaviour
{
	public GameData.BONUS_TYPE bonusType;

	tk2dSpriteAnimator anim;

	void Awake ()
	{
		anim = GetComponent<tk2dSpriteAnimator>();
	}

	// Clips are named like the coin and ticket ones: "bonus_b_turn" idles, "bonus_b_get" is the pick-up.
	public void playAnimation ()
	{
		anim.Play ("bonus_" + bonusType.ToString ().ToLower () + "_turn");
	}

	public void getAnimation ()
	{
		anim.Play ("bonus_" + bonusType.ToString ().ToLower () + "_get");
		anim.AnimationCompleted = completeGetAnimation;
	}

	void completeGetAnimation (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		gameObject.SetActive (false);
	}
}
