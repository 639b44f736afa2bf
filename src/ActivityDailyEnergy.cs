/*
 * Manages three daily energy slots configured by the dailyEnergy setting in Globals. Each slot has
 * an hour window, a reward and a cost, and its state follows from the current hour and the claimed
 * list in storage. CheckReset empties that list when the stored time falls on another day; it runs
 * from LoadLocalConfig and from every GetState. A stored time later than GetNow makes every slot
 * read Claimed and blocks the reset. SetClaimed restamps the time, so each claim also moves the
 * day anchor.
 */
using System;
using System.Collections.Generic;
using CK;
using CK.Slots;
using UnityEngine;

/// <summary>
/// One slot, open from hour Begin up to but not including hour End.
/// </summary>
public class DailyEnergyCfg
{
    public int Begin;
    public int End;
    public int Reward;
    public int Cost;
}

public class ActivityDailyEnergy : MainTableActivity
{
    #region 字段

    /// <summary>
    /// Three slots, at positions 0 to 2, for the 1-based indices used publicly. A slot stays null
    /// when its entry lacked three parts.
    /// </summary>
    private DailyEnergyCfg[] m_Cfg;

    #endregion

    #region 构造

    public ActivityDailyEnergy(EnumActivityType type, TableActivity activityData) : base(type, activityData)
    {
    }

    #endregion

    #region 公有接口

    private long GetNow()
    {
        return TimeUtil.StableLocalTime;
    }

    private bool IsSameDay()
    {
        StorageActivity activity = SingletonPersistent<StorageManager>.Instance.GetStorage().activity;
        long time = activity.energy.time;
        return Utils.IsSameDay(time, GetNow());
    }

    private bool IsCheat()
    {
        StorageActivity activity = SingletonPersistent<StorageManager>.Instance.GetStorage().activity;
        long time = activity.energy.time;
        return time > GetNow();
    }

    private bool IsClaimed(int index)
    {
        StorageActivity activity = SingletonPersistent<StorageManager>.Instance.GetStorage().activity;
        return activity.energy.index.Contains(index);
    }

    public override void LoadLocalConfig()
    {
        string str = Singleton<Globals>.Instance.V.dailyEnergy;
        // Entries are comma separated, each shaped begin-end:reward:cost. For example, 8-12:30:20
        // gives Begin 8, End 12, Reward 30, Cost 20. Numbers that fail to parse stay 0, and entry
        // i fills slot i.
        string[] arr = str.Split(',');
        m_Cfg = new DailyEnergyCfg[3];
        for (int i = 0; i < arr.Length; ++i)
        {
            string rec = arr[i];

            string[] parts = rec.Split(':');
            if (parts.Length == 3)
            {
                DailyEnergyCfg cfg = new DailyEnergyCfg();
            
                // 时间
                string[] timeParts = parts[0].Split('-');
                if (timeParts.Length == 2)
                {
                    int begin = 0;
                    if (int.TryParse(timeParts[0], out begin))
                    {
                        cfg.Begin = begin;
                    }

                    int end = 0;
                    if (int.TryParse(timeParts[1], out end))
                    {
                        cfg.End = end;
                    }
                }

                // 奖励
                int reward = 0;
                if (int.TryParse(parts[1], out reward))
                {
                    cfg.Reward = reward;
                }

                // 付费
                int cost = 0;
                if (int.TryParse(parts[2], out cost))
                {
                    cfg.Cost = cost;
                }

                m_Cfg[i] = cfg;
            }
        }

        CheckReset();
    }

    public override RedPointData GetRedPointData()
    {
        // Shows a badge of 1 when any slot can be claimed free right now. Paid slots do not count.
        for (int i = 1; i <= 3; ++i)
        {
            DailyEnergyState state = GetState(i);
            if (state == DailyEnergyState.FreeClaim)
            {
                return new RedPointData()
                {
                    Type = RedPointType.Number,
                    Num = 1,
                };
            }
        }
        return null;
    }

    public override bool CanAutoPop(int showCount)
    {
        // Pops only with limited energy at 20 or less and a free slot available. showCount is
        // unused.
        if (!Singleton<EnergyManager>.Instance.IsEnergyUnlimit())
        {
            int cur = Singleton<EnergyManager>.Instance.GetEnergy();
            if (cur <= 20)
            {
                RedPointData data = GetRedPointData();
                if (data != null && data.Type != RedPointType.None)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public override string GetAutoKey()
    {
        return "activity_energy";
    }
    public override void LoadSubController(Action<ActivityMainSubController> onLoaded)
    {
        ResourceManager.LoadUI("event_center/Prefabs/daily_energy", (GameObject obj) =>
        {
            onLoaded(obj.GetComponent<ActivityEnergyController>());
        });
    }

    public DailyEnergyState GetState(int index)
    {
        // A future stored time forces Claimed on every slot, before any reset is tried.
        if (IsCheat())
        {
            return DailyEnergyState.Claimed;
        }

        CheckReset();

        // A slot whose settings entry did not parse stays empty and cannot be claimed.
        if (index > 0 && index <= 3 && m_Cfg[index - 1] != null)
        {
            DailyEnergyCfg cfg = m_Cfg[index - 1];
            DailyEnergyState res = DailyEnergyState.DoNotClaim;
            int hour = DateTime.Now.Hour;
            int begin = cfg.Begin;
            int end = cfg.End;
            // With Begin 12 and End 14, an unclaimed slot reads FreeClaim at hour 13, DoNotClaim
            // at hour 10 and PayClaim at hour 15.
            if (hour >= begin && hour < end)
            {
                if (IsClaimed(index))
                {
                    res = DailyEnergyState.Claimed;
                }
                else
                {
                    res = DailyEnergyState.FreeClaim;
                }
            }
            else if (hour < begin)
            {
                res = DailyEnergyState.DoNotClaim;
            }
            else if (hour >= end)
            {
                if (IsClaimed(index))
                {
                    res = DailyEnergyState.Claimed;
                }
                else
                {
                    res = DailyEnergyState.PayClaim;
                }
            }
            return res;
        }
        return DailyEnergyState.DoNotClaim;
    }

    public void CheckReset()
    {
        // On a new day the claimed list is emptied and the time is stamped with now.
        if (!IsSameDay() && !IsCheat())
        {
            StorageActivity activity = SingletonPersistent<StorageManager>.Instance.GetStorage().activity;
            activity.energy.index = new List<int>();
            activity.energy.time = GetNow();
        }
    }

    public void SetClaimed(int id)
    {
        StorageActivity activity = SingletonPersistent<StorageManager>.Instance.GetStorage().activity;
        List<int> index = activity.energy.index;
        index.Add(id);
        // The list is reassigned to storage after the add, and the time is stamped with GetNow.
        activity.energy.index = index;
        activity.energy.time = GetNow();
    }

    public void ClearClaimByIndex(int id)
    {
        StorageActivity activity = SingletonPersistent<StorageManager>.Instance.GetStorage().activity;
        List<int> index = activity.energy.index;
        // Removes the id only if present. The time is left as it was.
        if (index.Contains(id))
        {
            index.Remove(id);
        }
        activity.energy.index = index;
    }

    public DailyEnergyCfg GetCfg(int index)
    {
        DailyEnergyCfg cfg = null;
        // Returns null for indices outside 1 to 3, or for slots that did not parse.
        if (index > 0 && index <= 3)
        {
            cfg = m_Cfg[index - 1];
        }
        return cfg;
    }

    #endregion

    #region 内部接口
    public void Clear()
    {
        StorageActivity activity = SingletonPersistent<StorageManager>.Instance.GetStorage().activity;
        activity.energy.index = new List<int>();
        // Leaves an empty list with time 0.
        activity.energy.time = 0;
    }

    public int GetTotalRewardCount()
    {
        StorageActivity activity = SingletonPersistent<StorageManager>.Instance.GetStorage().activity;
        // Counts the ids in the claimed list, that is, the slots claimed since the last reset.
        return activity.energy.index.Count;
    }
    #endregion
}
