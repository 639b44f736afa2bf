/// <summary>
/// The outcome of the level played last (set by whoever plays it).
/// </summary>
public class LevelResult
{
  public bool IsSuccess { get; set; }
}
