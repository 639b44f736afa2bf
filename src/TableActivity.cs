using System;

/// <summary>
/// A row of the activity table (Resources/Data/activity.json). type is an EnumActivityType; args is
/// the activity's own settings as JSON text; duration is in seconds.
/// </summary>
[Serializable]
public class TableActivity
{
  public int id;
  public int type;
  public string args;
  public int limitLevel;
  public int duration;
}
