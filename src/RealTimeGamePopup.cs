/*
 * Runs the real-time match popup. playReadyAnimation plays the countdown and calls back when it
 * completes. showGamePopup then shows win, draw or lose, and after 1.5 seconds Update asks GPGS
 * for the result panel.
 */
using System;
using UnityEngine;

public class RealTimeGamePopup : MonoBehaviour
{
    public GameObject gamePanel;
    public GameObject readyAnimation;
    public GameObject win;
    public GameObject draw;
    public GameObject lose;
    
    System.Action _completeReadyAnimation;
    
    readonly float SHOW_RESULT_TIME = 1.5f;
    
    bool _isCheckTime;
    
    float _nowTime;

    void Awake()
    {
        readyAnimation.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = AnimationCompleted;
        readyAnimation.GetComponent<tk2dSpriteAnimator>().AnimationEventTriggered = AniEventTrigger;
    }

    void Start()
    {
        _isCheckTime = false;
        _nowTime = 0;
    }
    
    void Update()
    {
        if (_isCheckTime)
        {
            // Once past the time, sets SHOW_RESULT_PANEL every frame until stopGamePopup clears
            // _isCheckTime.
            if (_nowTime > SHOW_RESULT_TIME)
            {
                GPGSManager.getInstance().requestState = GPGSManager.REQUEST_STATE.SHOW_RESULT_PANEL;
            }
            
            _nowTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Frame events 1 to 4 all play the countdown sound when sound is on; other event values do
    /// nothing.
    /// </summary>
    void AniEventTrigger(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
    {
        if (Singleton<GameData>.Instance.Sound)
        {
            if (clip.frames[frameNum].eventInt == 1)
            {
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().CountdownSound.audio.Play();
            }
            else if (clip.frames[frameNum].eventInt == 2)
            {
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().CountdownSound.audio.Play();
            }
            else if (clip.frames[frameNum].eventInt == 3)
            {
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().CountdownSound.audio.Play();
            }
            else if (clip.frames[frameNum].eventInt == 4)
            {
                Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().CountdownSound.audio.Play();
            }
        }
    }
    
    void _hideResultText()
    {
        win.SetActive(false);
        draw.SetActive(false);
        lose.SetActive(false);
    }

    public void playReadyAnimation(System.Action completeReadyAnimation)
    {
        _hideResultText();
        readyAnimation.GetComponent<tk2dSpriteAnimator>().Play("realtime_ready");
        _completeReadyAnimation = completeReadyAnimation;
    }

    void AnimationCompleted(tk2dSpriteAnimator sprtie, tk2dSpriteAnimationClip clip)
    {
       _completeReadyAnimation.Invoke();
    }
    
    /// <summary>
    /// Resets for the next match: hides the game panel, shows the stopped ready animation and stops
    /// the result timer.
    /// </summary>
    public void stopGamePopup()
    {
        gamePanel.SetActive(false);
        readyAnimation.SetActive(true);
        readyAnimation.GetComponent<tk2dSpriteAnimator>().Stop();
        _isCheckTime = false;
        _nowTime = 0;
    }
    
    public void showGamePopup()
    {
        _nowTime = 0;
        _isCheckTime = true;
        
        _hideResultText();
        
        if (Singleton<GameData>.Instance.Sound)
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().CountdownSound.audio.Play();
        
        readyAnimation.SetActive(false);
        
        int enemyStairsCount = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().PlayerEnemy.GetComponent<PlayerEnemyMove>().stairsCount;
        int myStairsCount = Singleton<GameData>.Instance.StaircaseCount;
        
        // Compares the local count with the opponent's shown count: local 30 against enemy 28
        // shows win, and equal counts show draw.
        if (myStairsCount == enemyStairsCount)
        {
            draw.SetActive(true);
        }
        else if (myStairsCount > enemyStairsCount)
        {
            win.SetActive(true);
        }
        else 
        {
            lose.SetActive(true);
        }
    }
}
