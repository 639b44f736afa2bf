using System.Collections.Generic;

/// <summary>
/// A level of a map and its stages in order.
/// </summary>
public class WorldLevelData
{
  public int id;
  public List<TableTimeline> stages = new List<TableTimeline>();
}
