using System.Collections.Generic;
using CK.Slots;

public class MainDataManager : Singleton<MainDataManager>
{
  private Dictionary<int, WorldMapData> m_MapDatas = new Dictionary<int, WorldMapData>();

  /// <summary>
  /// Built from the map table on first ask; null when no map has that id.
  /// </summary>
  public WorldMapData GetMapDataById(int mapId)
  {
    WorldMapData mapData;
    if (!m_MapDatas.TryGetValue(mapId, out mapData))
    {
      TableMap table = TableManager.GetMapList().Find(m => m.id == mapId);
      if (table == null)
      {
        return null;
      }
      mapData = new WorldMapData(table);
      m_MapDatas.Add(mapId, mapData);
    }
    return mapData;
  }

  /// <summary>
  /// True once the last passed level reaches the number of levels of all maps.
  /// </summary>
  public bool IsAllLevelStagePassed()
  {
    int count = 0;
    List<TableMap> maps = TableManager.GetMapList();
    for (int i = 0; i < maps.Count; ++i)
    {
      count += maps[i].levels.Count;
    }
    return SingletonPersistent<StorageManager>.Instance.GetStorage().mapProxy.lastLv >= count;
  }
}
