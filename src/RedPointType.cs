/// <summary>
/// Kind of red point on an activity entrance: none, or one showing a number.
/// </summary>
public enum RedPointType
{
  None,
  Number,
}
