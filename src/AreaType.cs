/// <summary>
/// Explicit zero start; later members count up implicitly, so order defines each area's value.
/// </summary>
public enum AreaType
{
    CustomerInOut = 0, // 出入
    Supply, // 供菜
    Dine, // 吃饭
    Prepare, // 备菜
};
