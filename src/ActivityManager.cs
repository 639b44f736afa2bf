using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the activities of the activity table, puts the entrance icon of each open icon activity
/// in the lobby (UIRoot's top node) and pops, one after the other, those that ask for it.
/// </summary>
public class ActivityManager : Singleton<ActivityManager>
{
  private List<BaseActivity> m_Activities = new List<BaseActivity>();

  /// <summary>
  /// How often each auto key has popped since the start.
  /// </summary>
  private Dictionary<string, int> m_AutoPopCounts = new Dictionary<string, int>();

  public void Init()
  {
    List<TableActivity> list = TableManager.GetActivityList();
    for (int i = 0; i < list.Count; ++i)
    {
      BaseActivity activity = Create(list[i]);
      if (activity == null)
      {
        Debug.LogErrorFormat("Error: unknown activity type {0}", list[i].type);
        continue;
      }
      activity.Init();
      m_Activities.Add(activity);

      IconActivity iconActivity = activity as IconActivity;
      if (iconActivity != null && iconActivity.IsOpen())
      {
        LoadIcon(iconActivity);
      }
    }
  }

  public BaseActivity GetActivity(EnumActivityType type)
  {
    return m_Activities.Find(a => a.Type == type);
  }

  /// <summary>
  /// Pops each activity whose CanAutoPop says so, the next one when the last one's window closes;
  /// then the callback.
  /// </summary>
  public void AutoPop(Action callback = null)
  {
    AutoPopFrom(0, callback);
  }

  private void AutoPopFrom(int index, Action callback)
  {
    for (int i = index; i < m_Activities.Count; ++i)
    {
      BaseActivity activity = m_Activities[i];
      string key = activity.GetAutoKey();
      int count;
      m_AutoPopCounts.TryGetValue(key, out count);
      if (activity.CanAutoPop(count))
      {
        m_AutoPopCounts[key] = count + 1;
        int next = i + 1;
        activity.AutoPop(() => AutoPopFrom(next, callback));
        return;
      }
    }

    if (callback != null)
    {
      callback();
    }
  }

  private static BaseActivity Create(TableActivity row)
  {
    switch ((EnumActivityType)row.type)
    {
      case EnumActivityType.BonusLevel:
        return new ActivityBonusLevel(row);
      case EnumActivityType.Energy:
        return new ActivityDailyEnergy(EnumActivityType.Energy, row);
      case EnumActivityType.Challenge:
        return new CK.Challenge.ActivityChallenge(row);
    }
    return null;
  }

  private static string GetIconPath(EnumActivityType type)
  {
    switch (type)
    {
      case EnumActivityType.BonusLevel:
        return "bonus_level/Prefabs/bonus_level_icon";
      case EnumActivityType.Challenge:
        return "challenge/Prefabs/cooking_challenge_icon";
    }
    return null;
  }

  private static void LoadIcon(IconActivity activity)
  {
    ResourceManager.LoadUI(GetIconPath(activity.Type), (GameObject obj) =>
    {
      if (obj == null)
      {
        return;
      }
      obj.transform.SetParent(UIRoot.Instance.m_Top, false);
      ActivityEntranceIcon icon = obj.GetComponent<ActivityEntranceIcon>();
      icon.m_Activity = activity;
      activity.Icon = icon;
    });
  }
}
