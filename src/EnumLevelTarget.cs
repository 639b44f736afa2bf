/// <summary>
/// Starts at one, so zero stands for no level target.
/// </summary>
public enum EnumLevelTarget
{
    AllHappy = 1, // 所有顾客都满意。
    NoGarbage = 2, // 控制垃圾量
    NoBurn = 3, // 没有菜被烧焦
}
