using System;

/// <summary>
/// What every activity of the activity table has: its type, its table row, and the auto pop that
/// ActivityManager runs at the start.
/// </summary>
public class BaseActivity
{
  public EnumActivityType Type { get; private set; }

  public TableActivity Table { get; private set; }

  public BaseActivity(EnumActivityType type, TableActivity activityData)
  {
    Type = type;
    Table = activityData;
  }

  public virtual void Init()
  {
  }

  /// <summary>
  /// showCount: how often this activity's auto key has popped since the start.
  /// </summary>
  public virtual bool CanAutoPop(int showCount)
  {
    return false;
  }

  public virtual void AutoPop(Action callBack)
  {
    if (callBack != null)
    {
      callBack();
    }
  }

  public virtual string GetAutoKey()
  {
    return Type.ToString();
  }
}
