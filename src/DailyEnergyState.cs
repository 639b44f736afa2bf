/// <summary>
/// Four daily-energy claim states. FreeClaim is zero, so it is the default.
/// </summary>
public enum DailyEnergyState
{
    FreeClaim,
    PayClaim,
    Claimed,
    DoNotClaim
}
