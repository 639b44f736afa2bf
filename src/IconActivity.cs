using System;

/// <summary>
/// An activity with its own entrance icon in the lobby. Popping it opens its window; the window's
/// close runs the callback.
/// </summary>
public class IconActivity : BaseActivity
{
  public ActivityEntranceIcon Icon { get; set; }

  public int LimitLevel
  {
    get { return Table.limitLevel; }
  }

  public int Now
  {
    get { return TimeUtil.StableLocalTime; }
  }

  public IconActivity(EnumActivityType type, TableActivity activityData) : base(type, activityData)
  {
  }

  public virtual bool IsOpen()
  {
    return LimitLevel <= 0 || GameUtils.IsPassLevel(LimitLevel, true);
  }

  public override void AutoPop(Action callBack)
  {
    PopByClick(callBack);
  }

  public virtual void PopByClick(Action callback = null)
  {
    if (callback != null)
    {
      callback();
    }
  }
}
