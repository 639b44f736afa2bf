/// <summary>
/// Three distance units. Pixels is zero, so it is the default for unset fields.
/// </summary>
public enum DistanceUnit
{
    Pixels,
    Inches,
    Centimeters,
}
