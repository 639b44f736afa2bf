/*
 * Runs a timed bonus-level round that becomes available once every main stage has been passed. Its
 * settings come from the activity table's args JSON. Each round draws random stages into the
 * persistent bonusLevel storage record and tracks stars against reward thresholds. Both
 * IsAlreadyOpen and IsAllBonusClaimed judge a round by the window from storage.s to validityHours
 * later, and IsOpen and TryRefreshActivity combine the two. TryRefreshActivity runs from Init and
 * from the controller's countdowns, and starts a round only after the previous one has ended with
 * every box claimed. RefreshByDiamond starts a round on demand and raises the next price. Every
 * method reads the storage record fresh, so the record is the single shared state.
 */
using System;
using System.Collections.Generic;
using CK;
using CK.Slots;
using UnityEngine;

/// <summary>
/// 活动-登峰造极
/// </summary>
public class ActivityBonusLevel : IconActivity
{
    #region 类

    /// <summary>
    /// Settings read from args. rewards, bonusRule and costs are matched by index: box idx pays
    /// reward id rewards[idx] once the stars reach bonusRule[idx]. levelRule gives how many stages
    /// to draw from each random map, and startLevel is the lowest 1-based level position eligible.
    /// With the defaults a round has 5 + 5 + 5 = 15 stages on three different maps, with boxes at
    /// 3, 8 and 15 stars, though rewards starts empty.
    /// </summary>
    [Serializable]
    private class ActivityExtraInfo
    {
        public List<int> rewards;
        public int validityHours;
        public int startLevel;
        public List<int> bonusRule;
        public List<int> levelRule;
        public List<int> costs;

        public ActivityExtraInfo()
        {
            rewards = new List<int>();
            validityHours = 72;
            startLevel = 21;

            bonusRule = new List<int> { 3, 8, 15 };
            levelRule = new List<int> { 5, 5, 5 };
            // costs[rc] is the diamond price of the next paid refresh. GetCost clamps the index
            // into range.
            costs = new List<int> { 50, 100, 150 };
        }
    }

    #endregion

    #region 字段

    /// <summary>
    /// Null when args was empty or failed to parse. IsAlreadyOpen, IsAllBonusClaimed and
    /// TryRefreshActivity all treat that as no activity.
    /// </summary>
    private ActivityExtraInfo extraInfo;

    #endregion

    #region 构造

    public ActivityBonusLevel(TableActivity activityData) : base(EnumActivityType.BonusLevel, activityData)
    {
        // With empty args nothing is parsed and extraInfo stays null, so TryRefreshActivity
        // returns without starting a round.
        if (!string.IsNullOrEmpty(activityData.args))
        {
            try
            {
                extraInfo = JsonUtility.FromJson<ActivityExtraInfo>(activityData.args);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat("Error: ActivityBonusLevel has invalid args. args = {0}, exception = {1}", activityData.args, ex);
                extraInfo = null;
            }
        }
    }
    #endregion

    #region 继承

    public override void Init()
    {
        base.Init();
        TryRefreshActivity();
    }

    /// <summary>
    /// A running round, or one with unclaimed boxes, keeps the activity open regardless of level
    /// progress. Otherwise it needs LimitLevel passed (when set) and every main stage passed, so it
    /// also stays open between rounds.
    /// </summary>
    public override bool IsOpen()
    {
        if (IsAlreadyOpen() || !IsAllBonusClaimed())
        {
            return true;
        }

        if (LimitLevel > 0 && !GameUtils.IsPassLevel(LimitLevel, true))
        {
            return false;
        }

        if (Singleton<MainDataManager>.Instance.IsAllLevelStagePassed())
        {
            return true;
        }

        return false;
    }

    public override bool CanAutoPop(int showCount)
    {
        // Pops only on return from a won bonus level, as flagged by BackgroundDataManager.
        // showCount is not consulted.
        if (Singleton<BackgroundDataManager>.Instance.IsBonusLevel)
        {
            // 从关卡中出来
            LevelResult lr = Singleton<BackgroundDataManager>.Instance.PreLevelResult;
            if (lr != null && lr.IsSuccess)
            {
                return true;
            }
        }
        return false;
    }

    public override void AutoPop(Action callBack)
    {
        if (Icon)
        {
            // The icon's fly effect runs first, and the base pop happens only from its callback.
            Icon.FlyReward(1, () => { base.AutoPop(callBack); });
        }
        else
        {
            base.AutoPop(callBack);
        }
    }

    public override void PopByClick(Action callback = null)
    {
        Singleton<UIManager>.Instance.OpenPopWindow("bonus_level/Prefabs/bonus_level", null, this, callback);
        // A null callback means the player tapped. Any callback means an automatic pop.
        Singleton<LogMan>.Instance.EventRecord("level", "bonuslevel", "eventPop",
            callback == null ? "click" : "auto");
    }

    #endregion

    #region 公有接口

    /// <summary>
    /// 登峰造极开始关卡
    /// </summary>
    public void OpenNextLevel(Action callback = null)
    {
        StorageBonusLevel storage = SingletonPersistent<StorageManager>.Instance.GetStorage().activity.bonusLevel;
        // Starts the first stage, in stored round order, whose p is not 1. That order is the
        // per-map sorted order built by RefreshActivity.
        for (int i = 0; i < storage.lvs.Count; ++i)
        {
            if (storage.lvs[i].p != 1)
            {
                int stageId = storage.lvs[i].id;
                int mapId = GameUtils.GetMapIdByStageId(stageId);
                WorldMapData mapData = Singleton<MainDataManager>.Instance.GetMapDataById(mapId);
                TableTimeline table = mapData.tableManager.GetTimelineByID(stageId);

                LevelBeginController.LevelBeginControllerData uiData = new LevelBeginController.LevelBeginControllerData()
                {
                    map = mapData.Table,
                    timeLine = table,
                };

                Singleton<UIManager>.Instance.OpenPopWindow("Level/Prefabs/start_bonus_level", null, uiData, callback);
                return;
            }
        }

        // Every stage has p equal to 1, so nothing is started and the caller continues at once.
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// A box counts as claimed when its reward id is in storage.bs. Ids are stored rather than
    /// indices, so two boxes with the same reward id share one claim.
    /// </summary>
    public bool IsBonusBoxClaimed(int idx)
    {
        if (idx < 0 || idx >= extraInfo.rewards.Count)
        {
            return false;
        }
        int id = extraInfo.rewards[idx];
        StorageBonusLevel storage = SingletonPersistent<StorageManager>.Instance.GetStorage().activity.bonusLevel;
        return storage.bs.Contains(id);
    }

    public bool CanClaimBonusBox(int idx)
    {
        // An index out of range in either list gives false. Under the default rule {3, 8, 15}, 8
        // stars makes boxes 0 and 1 claimable.
        if (idx < 0 || idx >= extraInfo.rewards.Count || idx >= extraInfo.bonusRule.Count)
        {
            return false;
        }

        StorageBonusLevel storage = SingletonPersistent<StorageManager>.Instance.GetStorage().activity.bonusLevel;
        int stars = storage.GetStars();
        return stars >= extraInfo.bonusRule[idx];
    }

    public void ClaimBonusBox(int idx, Action callback)
    {
        // Boxes already claimed or not yet earned just run the callback, so callers can wait on it
        // either way.
        if (IsBonusBoxClaimed(idx) || !CanClaimBonusBox(idx))
        {
            if (callback != null)
            {
                callback();
            }
            return;
        }

        int id = extraInfo.rewards[idx];
        StorageBonusLevel storage = SingletonPersistent<StorageManager>.Instance.GetStorage().activity.bonusLevel;
        // The claim is recorded before ShowRewardPack is called. The callback is passed on to
        // ShowRewardPack.
        storage.bs.Add(id);
        storage.bs = storage.bs;    // For sync.

        // 奖励逻辑
        GameUtils.ShowRewardPack( id, "bonus_level_reward", callback);
    }

    public int GetCost()
    {
        StorageBonusLevel storage = SingletonPersistent<StorageManager>.Instance.GetStorage().activity.bonusLevel;
        // rc is clamped into the range of costs. With {50, 100, 150}: rc 0 gives 50, rc 1 gives
        // 100, rc 5 gives 150, and a negative rc reads costs[0].
        int idx = Mathf.Min(Mathf.Max(0, storage.rc), extraInfo.costs.Count - 1);
        return extraInfo.costs[idx];
    }

    public int GetEndCountdown()
    {
        StorageBonusLevel storage = SingletonPersistent<StorageManager>.Instance.GetStorage().activity.bonusLevel;
        // Seconds from Now until s plus validityHours hours, never below zero. When this reaches
        // zero, ControllerOpenState tries a refresh.
        return Math.Max(0, storage.s + extraInfo.validityHours * TimeUtil.SECOND_PER_HOUR - Now);
    }

    public int GetRefreshCountdown()
    {
        StorageBonusLevel storage = SingletonPersistent<StorageManager>.Instance.GetStorage().activity.bonusLevel;
        // When r is not the same day as Now, a refresh is already due, so this reads 0. Otherwise
        // it counts down to the end of the current day.
        if (!Utils.IsSameDay(storage.r, Now))
        {
            return 0;
        }
        return TimeUtil.GetRemainSecondsOfDay(Now);
    }

    public List<int> GetBonusRule()
    {
        return extraInfo.bonusRule;
    }

    public void RefreshByDiamond()
    {
        // The round is rebuilt first and rc raised afterwards, so this purchase was charged the
        // old price and the next one reads the following costs entry.
        RefreshActivity();

        StorageBonusLevel storage = SingletonPersistent<StorageManager>.Instance.GetStorage().activity.bonusLevel;
        storage.rc++;
    }
    #endregion


    #region 内部接口

    public void TryRefreshActivity()
    {
        if (extraInfo == null)
        {
            return;
        }

        // 通过所有关卡后才开启
        if (!Singleton<MainDataManager>.Instance.IsAllLevelStagePassed())
        {
            return;
        }

        // Never replaces a round that is still running or that has unclaimed boxes.
        if (IsAlreadyOpen() || !IsAllBonusClaimed())
        {
            return;
        }

        StorageBonusLevel storage = SingletonPersistent<StorageManager>.Instance.GetStorage().activity.bonusLevel;
        // Every refresh stamps r, paid ones included, so a free refresh happens at most once per
        // IsSameDay period. A diamond refresh also uses up that day's free one.
        if (Utils.IsSameDay(Now, storage.r))
        {
            return;
        }

        int stars = storage.GetStars();
        // Logs the end of a round only when its star total stayed below its stage count.
        if (stars < storage.lvs.Count)
        {
            Singleton<LogMan>.Instance.EventRecord("level", "bonuslevel", "eventEnd", string.Empty, stars.ToString());
        }

        RefreshActivity();
        // A free refresh resets the paid price to costs[0].
        storage.rc = 0;
    }

    protected void RefreshActivity()
    {
        // Clears the stages and claimed boxes, and stamps s and r with Now, so the new window
        // starts immediately.
        StorageBonusLevel storage = SingletonPersistent<StorageManager>.Instance.GetStorage().activity.bonusLevel;

        // 开始活动时间
        storage.s = Now;
        storage.lvs = new List<StorageBonusLevelData>();
        storage.bs = new List<int>();
        storage.r = Now;

        // 生成 lvs
        List<int> lvs = new List<int>();
        List<int> maps = new List<int>();
        List<TableMap> mapList = TableManager.GetMapList();
        for (int i = 0; i < mapList.Count; ++i)
        {
            // Map id 1 is never drawn.
            if (mapList[i].id == 1)
            {
                continue;
            }
            maps.Add(mapList[i].id);
        }

        for (int i = 0; i < extraInfo.levelRule.Count; ++i)
        {
            // 随机地图
            int mapIndex = UnityEngine.Random.Range(0, maps.Count);
            int mapId = maps[mapIndex];
            maps.RemoveAt(mapIndex);

            // 随机关卡
            List<int> stagePool = new List<int>();
            WorldMapData mapData = Singleton<MainDataManager>.Instance.GetMapDataById(mapId);
            for (int j = 0; j < mapData.levelIds.Count; ++j)
            {
                // j is 0-based, so j + 1 >= startLevel keeps levels from position startLevel
                // onward. With 21, the first 20 levels of each map are skipped and every stage of
                // the remaining levels joins the pool.
                if (j + 1 >= extraInfo.startLevel)
                {
                    WorldLevelData levelData = mapData.GetWorldLevelData(mapData.levelIds[j]);
                    for (int k = 0; k < levelData.stages.Count; ++k)
                    {
                        stagePool.Add(levelData.stages[k].id);
                    }
                }
            }

            List<int> stageList = new List<int>();
            // Draws levelRule[i] distinct stages, so the pool must hold at least that many.
            for (int j = 0; j < extraInfo.levelRule[i]; ++j)
            {
                int stageIndex = UnityEngine.Random.Range(0, stagePool.Count);
                stageList.Add(stagePool[stageIndex]);
                stagePool.RemoveAt(stageIndex);
            }

            // Stages are sorted within each map, while maps keep their draw order. The round is
            // therefore grouped by map, with ascending ids inside each group.
            stageList.Sort();
            lvs.AddRange(stageList);
        }

        for (int i = 0; i < lvs.Count; ++i)
        {
            storage.lvs.Add(new StorageBonusLevelData(true) { id = lvs[i] });
        }
    }

    public bool IsAlreadyOpen()
    {
        if (extraInfo == null)
        {
            return false;
        }

        StorageBonusLevel storage = SingletonPersistent<StorageManager>.Instance.GetStorage().activity.bonusLevel;
        // A missing or empty stored round counts as not open.
        if (storage == null || storage.lvs == null || storage.lvs.Count == 0)
        {
            return false;
        }

        // Open means Now lies in [s, s + validityHours hours) and the star total is still below
        // the stage count. Reaching that count ends the round early.
        if (storage.s <= Now && storage.s + extraInfo.validityHours * TimeUtil.SECOND_PER_HOUR > Now)
        {
            return storage.GetStars() < storage.lvs.Count;
        }
        return false;
    }

    public bool IsAllBonusClaimed()
    {
        // No settings counts as nothing left to claim.
        if (extraInfo == null)
        {
            return true;
        }

        StorageBonusLevel storage = SingletonPersistent<StorageManager>.Instance.GetStorage().activity.bonusLevel;
        if (storage == null || storage.bs == null)
        {
            return true;
        }

        // Outside the window the boxes count as all claimed, so unclaimed boxes of an expired
        // round no longer hold the activity open.
        if (storage.s <= Now && storage.s + extraInfo.validityHours * TimeUtil.SECOND_PER_HOUR > Now)
        {
            return storage.bs.Count == extraInfo.rewards.Count;
        }
        return true;
    }
    #endregion
}
