/*
 * Entry icon for the challenge activity: it shows the time left, plays a reward fly effect whose
 * callbacks run after a timer, and opens the activity only when the network check passes.
 */
using CK;
using CK.Framework.TimerUtil;
using CK.Slots;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 登顶擂台动态贴图
/// </summary>
public class ActivityChallengeIcon : ActivityEntranceIcon
{
    public GameObject flyObj;
    public Text progressText;

    #region 继承

    protected override void RefreshTimeText()
    {
        var challenge = m_Activity as CK.Challenge.ActivityChallenge;
        if (challenge != null)
        {
            var left = challenge.CalcLeftTime();
            // Negative time shows a placeholder. TimeText is enabled only in the other branch.
            if (left < System.TimeSpan.Zero)
            {
                TimeText.text = "--m--s";
            }
            else
            {
                TimeText.enabled = true;
                TimeText.text = Utils.GetTimeString2(Mathf.RoundToInt((float)left.TotalSeconds));
            }
        }
    }

    private System.Action _onFlyOver;
    public override void FlyReward(int reward, System.Action callback)
    {
        progressText.text = "x" + reward;
        _onFlyOver += callback;
        flyObj.SetActive(true);
        // The callback fires after a fixed 1.3 s timer, not when an animation ends. A second fly
        // before it adds its callback, and the first timer runs both once.
        Timer.Start(1.3f, FlyProgressOver, false);
    }

    private void FlyProgressOver()
    {
        // Unity's == treats a destroyed object as null, so a timer firing after the icon is gone
        // does nothing.
        if (this == null)
        {
            return;
        }
        // Callbacks are taken and cleared before running, so any callback added during them waits
        // for the next fly.
        var onFlyOver = _onFlyOver;
        _onFlyOver = null;
        onFlyOver?.Invoke();
        flyObj.SetActive(false);
    }

    public override void OnClick()
    {
        // Proceeds only when the check returns false. IsAutoPopUp is cleared before the base click
        // handling.
        if (!Singleton<LoginManager>.Instance.CheckNetAndNotifyOffline(LoginStatus.OfflineNoNet, true))
        {
            CK.Challenge.ActivityChallenge act = m_Activity as CK.Challenge.ActivityChallenge;
            act.IsAutoPopUp = false;
            base.OnClick();
        }
    }
    #endregion
}
