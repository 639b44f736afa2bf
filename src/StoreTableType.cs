/// <summary>
/// Store table kinds numbered from zero, so the default value is Diamond.
/// </summary>
public enum StoreTableType
{
    Diamond = 0,
    Props =1,
    DailyStore = 2,
}
