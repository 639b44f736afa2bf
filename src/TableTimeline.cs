using System;

/// <summary>
/// A stage of a level, answered by a map's own TableManager.
/// </summary>
[Serializable]
public class TableTimeline
{
  public int id;
  public int level;
}
