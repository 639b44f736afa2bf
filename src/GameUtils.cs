using System;
using System.Collections.Generic;
using CK.Slots;

public static class GameUtils
{
  /// <summary>
  /// True once the last passed level is this one or later; the flag does not change the answer.
  /// </summary>
  public static bool IsPassLevel(int level, bool flag)
  {
    return SingletonPersistent<StorageManager>.Instance.GetStorage().mapProxy.lastLv >= level;
  }

  /// <summary>
  /// The map holding the stage; 0 when none does.
  /// </summary>
  public static int GetMapIdByStageId(int stageId)
  {
    List<TableMap> maps = TableManager.GetMapList();
    for (int i = 0; i < maps.Count; ++i)
    {
      for (int j = 0; j < maps[i].levels.Count; ++j)
      {
        if (maps[i].levels[j].stages.Contains(stageId))
        {
          return maps[i].id;
        }
      }
    }
    return 0;
  }

  /// <summary>
  /// Gives the reward box's props and shows them.
  /// </summary>
  public static void ShowRewardPack(int id, string reason, Action callback)
  {
    Singleton<UIManager>.Instance.ShowBoxRewardMsgBox(TableManager.GetRewardPack(id), reason, UIShowBoxRewards.UIShowBoxType.Normal, callback);
  }

  /// <summary>
  /// The piece of that type worn when none is chosen; null when the table has none.
  /// </summary>
  public static TableAvatar GetDefaultAvatar(AvatarType type)
  {
    return TableManager.GetAvatarList().Find(a => a.avatarType == (int)type && a.isDefault == 1);
  }

  public static bool UseSameSlot(TableAvatar a, TableAvatar b)
  {
    return a.slot == b.slot;
  }
}
