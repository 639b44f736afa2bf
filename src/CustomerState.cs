/// <summary>
/// Customer states numbered zero to four. None is zero, so it is the default.
/// </summary>
public enum CustomerState
{
    None,
    EnterRoom,
    AtBar,
    Leave,
    OutRoom
}
