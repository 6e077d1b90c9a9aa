using UnityEngine;

/// <summary>
/// ad 상품했을때 나오는 경험치  퍼센테이지 백그라운드 매니저
/// </summary>
public class BonusBgManager : MonoBehaviour
{
    /// <summary>
    /// Seconds the banner has been visible since it was last shown or hidden.
    /// </summary>
    private float _nowTime = 0.0f;

    /// <summary>
    /// 매 프레임 체크
    /// </summary>
    private void Update()
    {
        // Checked before adding this frame's time, so the banner hides on the first frame after
        // two seconds have passed.
        if (_nowTime >= 2.0f)
        {
            _hideBonusBg();
        }
        _nowTime += Time.deltaTime;
    }

    /// <summary>
    /// ad 상품했을때 나오는 exp보너스 기능
    /// </summary>
    public void showBonusBg()
    {
        // Restarts the two-second countdown.
        _nowTime = 0.0f;
    }

    /// <summary>
    /// ad 배경화면 삭제
    /// </summary>
    public void _hideBonusBg()
    {
        // Resetting here lets the next activation start a full two seconds.
        _nowTime = 0.0f;
        gameObject.SetActive(false);
    }
}
