/// <summary>
/// Numbered 1 to 12 explicitly; no member has value 0.
/// </summary>
public enum MethodsType
{
    Chain = 1,
    FastFood = 2,
    Auto = 3,
    Manu = 4,
    Cook = 5,
    Garbage = 6,
    Warmer = 7,
    Group = 8,
    Multi = 9,
    Exchange = 10,
    MultiTiled = 11,
    Combiner = 12
}
