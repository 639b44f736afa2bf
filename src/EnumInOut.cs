/// <summary>
/// Two direction values. IN is zero, so a default value reads as IN.
/// </summary>
public enum EnumInOut
{
    IN, OUT
}
