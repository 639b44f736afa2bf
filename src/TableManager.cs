using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's tables, read from Resources/Data on first use (or by Load). A map's own instance
/// (WorldMapData.tableManager) answers for that map's stages.
/// </summary>
public class TableManager
{
  [Serializable]
  private class TableFile<T>
  {
    public List<T> rows;
  }

  private static List<TableMap> s_Maps;
  private static List<TablePlayerName> s_PlayerNames;
  private static List<TableAvatar> s_Avatars;
  private static List<TableActivity> s_Activities;
  private static List<TableRewardPack> s_RewardPacks;

  private Dictionary<int, TableTimeline> m_Timelines = new Dictionary<int, TableTimeline>();

  public TableManager(TableMap map)
  {
    for (int i = 0; i < map.levels.Count; ++i)
    {
      TableLevel level = map.levels[i];
      for (int j = 0; j < level.stages.Count; ++j)
      {
        m_Timelines[level.stages[j]] = new TableTimeline() { id = level.stages[j], level = level.id };
      }
    }
  }

  public TableTimeline GetTimelineByID(int id)
  {
    TableTimeline timeline;
    m_Timelines.TryGetValue(id, out timeline);
    return timeline;
  }

  public static void Load()
  {
    s_Maps = Read<TableMap>("Data/map");
    s_PlayerNames = Read<TablePlayerName>("Data/playername");
    s_Avatars = Read<TableAvatar>("Data/avatar");
    s_Activities = Read<TableActivity>("Data/activity");
    s_RewardPacks = Read<TableRewardPack>("Data/rewardpack");
  }

  private static List<T> Read<T>(string path)
  {
    return JsonUtility.FromJson<TableFile<T>>(Resources.Load<TextAsset>(path).text).rows;
  }

  private static void CheckLoaded()
  {
    if (s_Maps == null)
    {
      Load();
    }
  }

  public static List<TableMap> GetMapList()
  {
    CheckLoaded();
    return s_Maps;
  }

  public static List<TablePlayerName> GetPlayerNameList()
  {
    CheckLoaded();
    return s_PlayerNames;
  }

  public static List<TableActivity> GetActivityList()
  {
    CheckLoaded();
    return s_Activities;
  }

  /// <summary>
  /// Null when no piece has that id.
  /// </summary>
  public static TableAvatar GetAvatarByID(int id)
  {
    CheckLoaded();
    return s_Avatars.Find(a => a.id == id);
  }

  public static List<TableAvatar> GetAvatarList()
  {
    CheckLoaded();
    return s_Avatars;
  }

  /// <summary>
  /// The props of a reward box; null when no box has that id.
  /// </summary>
  public static List<Props> GetRewardPack(int id)
  {
    CheckLoaded();
    TableRewardPack pack = s_RewardPacks.Find(p => p.id == id);
    return pack != null ? pack.props : null;
  }
}
