/// <summary>
/// Sort orders given as explicit negative ints. CustomerWalk, at -75, is the lowest even though it
/// is declared second.
/// </summary>
public enum CustomerSortOrder : int
{
    CustomerBody = -70,
    CustomerWalk = -75,
    Check = -68,
    HandFood = -66,
    CustomerHand = -65,
    PayFrame = -64,
    OrderFrame = -63,
    Combo = -62,
}
