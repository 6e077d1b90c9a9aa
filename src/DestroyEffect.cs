/*
 * Hides an effect object as soon as its sprite animation finishes, using the animator's completion
 * callback registered in Start.
 */
using UnityEngine;

/// <summary>
/// Destroy Effect
/// </summary>
public class DestroyEffect : MonoBehaviour {
	
	tk2dSpriteAnimator anim;
	GameObject _myObject;
	
	void Start () {
		anim = GetComponent<tk2dSpriteAnimator>();
		anim.AnimationCompleted = AnimationCompleted;
		
		_myObject = gameObject;
	}
	
	void AnimationCompleted( tk2dSpriteAnimator sprtie, tk2dSpriteAnimationClip clip )
	{
		_myObject.SetActive(false);
	}
}
