using System;
using System.Collections.Generic;

/// <summary>
/// A map of the map table (Resources/Data/map.json) with its levels in play order.
/// </summary>
[Serializable]
public class TableMap
{
  public int id;
  public List<TableLevel> levels;
}

/// <summary>
/// A level of a map. Level ids run on across the maps (the save's lastLv counts them); stage ids
/// are the level id times ten plus the stage's number.
/// </summary>
[Serializable]
public class TableLevel
{
  public int id;
  public List<int> stages;
}
