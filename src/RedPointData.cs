/// <summary>
/// The red point an activity asks for on its entrance: its kind and the number it shows.
/// </summary>
public class RedPointData
{
  public RedPointType Type { get; set; }

  public int Num { get; set; }
}
