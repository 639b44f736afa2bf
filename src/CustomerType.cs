/// <summary>
/// Three kinds of customer. NORMAL is zero, so it is the default value.
/// </summary>
public enum CustomerType
{
    NORMAL,
    VIP,
    HUNGRY
}
