/// <summary>
/// Kinds of activity task. None is zero, so an unset field reads as None.
/// </summary>
public enum ActivityTaskType
{
    None,
    ServeCustomer,
    GetCoin,
    ServeFood,
    PassLevel,
}
