/*
 * Plays the ready animation and calls the supplied callback when the clip completes; Awake hooks
 * the completion handler, so playReadyAnimation works before Start.
 */
using UnityEngine;
using System;

public class ReadyAnimationManager : MonoBehaviour
{
    tk2dSpriteAnimator anim;

    System.Action _completeReadyAnimation;

    void Awake()
    {
        anim = this.gameObject.GetComponent<tk2dSpriteAnimator>();
        anim.AnimationCompleted = AnimationCompleted;
    }

    // Use this for initialization
    void Start()
    {
    }

    public void playReadyAnimation(System.Action completeReadyAnimation)
    {
        anim.Play("realtime_ready");
        _completeReadyAnimation = completeReadyAnimation;
    }

    void AnimationCompleted(tk2dSpriteAnimator sprtie, tk2dSpriteAnimationClip clip)
    {
       // Needs playReadyAnimation to have stored a callback before the clip ends.
       _completeReadyAnimation.Invoke();
    }
}
