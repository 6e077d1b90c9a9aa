/*
 * Plays the elevator's entry animation and calls the caller's delegate once that animation
 * completes.
 */
using UnityEngine;

public class UIElevator : MonoBehaviour {
		tk2dSpriteAnimator anim;
		public AudioClip soundIn;
		public AudioClip soundOut;
		public AudioClip soundStop;

		public delegate void InActionDelegate();
		void Start()
		{
			// The animator is looked up here, so Start must run before inAction is called.
			anim = GetComponent<tk2dSpriteAnimator>();
		}
		InActionDelegate _inActionDelegate;
		public void inAction(InActionDelegate actionDelegate)		{
				anim.Play("item_elevator_in");
				_inActionDelegate = actionDelegate;
				anim.AnimationCompleted = completeInAnimation;
				
		}
		private void completeInAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
		{ 
				// Unhooking first keeps later animations from firing the stored delegate again.
				anim.AnimationCompleted = null;
				_inActionDelegate();
				
		}
		public void openDoor()
		{

		}
		
		public void closeDoor()
		{

		}
		
		public void outAction()
		{
			
		}
}
