/// <summary>
/// Phases of a continuous gesture. None is zero, so an unset phase reads as None.
/// </summary>
public enum ContinuousGesturePhase
{
    None,
    Started,
    Updated,
    Ended
}
