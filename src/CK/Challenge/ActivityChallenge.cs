using System;

namespace CK.Challenge
{
  /// <summary>
  /// The cooking challenge's lobby icon activity. The running challenge ends its table row's
  /// duration after the beginTime kept in storage; clicking the icon opens the challenge window.
  /// </summary>
  public class ActivityChallenge : IconActivity
  {
    /// <summary>
    /// Whether the challenge window was opened by the auto pop rather than by a click.
    /// </summary>
    public bool IsAutoPopUp { get; set; }

    public ActivityChallenge(TableActivity activityData) : base(EnumActivityType.Challenge, activityData)
    {
    }

    /// <summary>
    /// Negative once the challenge is over.
    /// </summary>
    public TimeSpan CalcLeftTime()
    {
      StorageChallenge storage = SingletonPersistent<CK.Slots.StorageManager>.Instance.GetStorage().activity.challenge;
      return TimeSpan.FromSeconds(storage.beginTime + Table.duration - Now);
    }

    public override void PopByClick(Action callback = null)
    {
      Singleton<UIManager>.Instance.OpenPopWindow(UIDef.UIChallenge, null, this, callback);
    }
  }
}
