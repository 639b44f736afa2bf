/// <summary>
/// Numbering starts at one, so a default zero value matches no member.
/// </summary>
public enum AimType
{
    Bar = 1,        //酒吧
    OutRoom,        //顾客小屋
}
