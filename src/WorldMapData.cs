using System.Collections.Generic;

/// <summary>
/// A map as the game plays it: its table row, its levels in order and its own TableManager for
/// its stages.
/// </summary>
public class WorldMapData
{
  public TableManager tableManager;
  public List<int> levelIds = new List<int>();

  private Dictionary<int, WorldLevelData> m_Levels = new Dictionary<int, WorldLevelData>();

  public TableMap Table { get; private set; }

  public WorldMapData(TableMap table)
  {
    Table = table;
    tableManager = new TableManager(table);
    for (int i = 0; i < table.levels.Count; ++i)
    {
      TableLevel level = table.levels[i];
      WorldLevelData levelData = new WorldLevelData() { id = level.id };
      for (int j = 0; j < level.stages.Count; ++j)
      {
        levelData.stages.Add(tableManager.GetTimelineByID(level.stages[j]));
      }
      levelIds.Add(level.id);
      m_Levels.Add(level.id, levelData);
    }
  }

  public WorldLevelData GetWorldLevelData(int levelId)
  {
    WorldLevelData levelData;
    m_Levels.TryGetValue(levelId, out levelData);
    return levelData;
  }
}
