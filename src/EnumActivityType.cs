/// <summary>
/// The activity table's type column (TableActivity.type).
/// </summary>
public enum EnumActivityType
{
  BonusLevel = 1,
  Energy = 2,
  Challenge = 3,
}
