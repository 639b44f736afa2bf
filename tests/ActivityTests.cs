/*
 * Exercises the bonus-level, daily-energy and challenge activities and the window, page and icon
 * each one shows. Tests boot a fresh world, drive frames with World.Run and move the server clock
 * with TimeUtil.SetServerTime, then check storage fields and the popups on screen. The helpers
 * share one pattern: Boot sets storage and config before the UI and GameManager exist, Play marks
 * stages as played, Later shifts the clock, and Top reads the front window. Tests that build slot
 * settings from the clock first read a stable device hour through Hour.
 */
using System;
using System.Linq;
using CK.Challenge;
using CK.Slots;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
  /// <summary>
  /// xUnit makes one instance per test and calls Dispose after it, so the constructor and Dispose
  /// put the server time back around every test.
  /// </summary>
  public class ActivityTests : IDisposable
  {
    // The clock offset is static: each test starts and ends with the device's time.
    public ActivityTests() { Dispose(); }
    public void Dispose() { TimeUtil.SetServerTime((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds()); }

    static Storage S { get { return SingletonPersistent<StorageManager>.Instance.GetStorage(); } }
    static StorageBonusLevel Run { get { return S.activity.bonusLevel; } }
    /// <summary>
    /// This is the number of levels over every map in the table. The rules test shows that lastLv
    /// equal to it opens the bonus level, and one less keeps it shut.
    /// </summary>
    static int AllLevels { get { return TableManager.GetMapList().Sum(m => m.levels.Count); } }
    /// <summary>
    /// This is null once no popup is left, as the start test asserts after its last Close.
    /// </summary>
    static UIPopWindow Top { get { return Singleton<UIManager>.Instance.GetTopPopWindow(); } }
    static int Now { get { return TimeUtil.StableLocalTime; } }
    /// <summary>
    /// The shift is relative to StableLocalTime, so calls add up: Later(60) twice is two minutes
    /// on. A negative value moves the clock back, as the daily-energy rules test does with a whole
    /// day.
    /// </summary>
    static void Later(int seconds) { TimeUtil.SetServerTime(TimeUtil.StableLocalTime + seconds); }

    /// <summary>The host's boot: UIRoot and GameManager, one frame (GameManager.Start). Energy is
    /// high unless set, so the daily energy does not pop.</summary>
    static void Boot(Action before = null)
    {
      // World.Fresh comes first, so every field set below lands on fresh storage and singletons.
      World.Fresh();
      // A fixed seed makes UnityEngine.Random draws during the run repeat from one run to the
      // next.
      UnityEngine.Random.InitState(7);
      S.currency.sc.energy = 100;
      // before runs after the defaults but ahead of the UI and GameManager, so the activities
      // start with its values. For example, energy 3 here replaces the 100 set above.
      if (before != null) before();
      UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UIRoot"));
      new GameObject("GameManager").AddComponent<GameManager>();
      // Tests read icons and popups right after Boot, so they rely on this frame having run.
      World.Run(1);
    }

    static T Act<T>(EnumActivityType type) where T : BaseActivity
    {
      // The as cast yields null when the activity is missing or of another class, so a failing
      // test reports null and not a cast error.
      return Singleton<ActivityManager>.Instance.GetActivity(type) as T;
    }

    /// <summary>The device hour, read away from its turn so that the whole test sees that hour.</summary>
    static int Hour()
    {
      DateTime now = DateTime.Now;
      // In the last ten seconds of an hour this sleeps past the turn. At xx:59:52 it sleeps (61 -
      // 52) = 9 s and reads the hour at 00:01 of the next hour, so that hour then holds for almost
      // an hour.
      if (now.Minute == 59 && now.Second >= 50) System.Threading.Thread.Sleep((61 - now.Second) * 1000);
      return DateTime.Now.Hour;
    }

    /// <summary>Settings of three slots around the device hour h: free now, paid (ended at h),
    /// not yet (begins at h + 1).</summary>
    static string Slots(int h) { return $"{h}-{h + 1}:5:0,0-{h}:7:30,{h + 1}-{h + 2}:9:10"; }

    /// <summary>The clock is the device's: allow the second to tick on.</summary>
    static void AssertCountdown(int seconds, string text)
    {
      // The text must equal one of the two strings exactly. For 60 it accepts the strings for 60
      // and for 59.
      Assert.Contains(text, new[] { Utils.GetTimeString2(seconds), Utils.GetTimeString2(seconds - 1) });
    }

    static void Play(int stars)
    {
      // Only the first n stages are marked, in list order, and nothing is cleared. Play(2) then
      // Play(3) leaves three played stages, which the tests count as three stars.
      for (int i = 0; i < stars; i++) Run.lvs[i].p = 1;
    }

    /// <summary>Clicks the button the prefab wires by that name.</summary>
    static void Click(Component window, string button)
    {
      // Only direct children are searched, and every child with that name is clicked. A name that
      // matches nothing does nothing.
      foreach (Transform child in window.transform)
        if (child.name == button) child.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
    }

    static void CloseRewardBox()
    {
      // In the bonus tests the claim callback and the box's claimed state come only after this
      // close.
      UnityEngine.Object.FindObjectOfType<UIShowBoxRewards>().Close();
    }

    // ---------------------------------------------------------------- what each activity does

    [Fact]
    public void BonusLevel_DrawsStagesCostsBoxesCountdownsAndPlay()
    {
      // lastLv is set before GameManager starts, because having passed every regular level is what
      // opens the bonus level.
      Boot(() => S.mapProxy.lastLv = AllLevels);
      var act = Act<ActivityBonusLevel>(EnumActivityType.BonusLevel);
      Assert.True(act.IsOpen());
      Assert.Same(act, act.Icon.m_Activity);
      Assert.Same(UIRoot.Instance.m_Top, act.Icon.transform.parent);

      // 3 x 5 stages, one map each (never map 1), from the map's 21st level on, sorted per map.
      var ids = Run.lvs.Select(l => l.id).ToList();
      Assert.Equal(15, ids.Count);
      var maps = ids.Select(GameUtils.GetMapIdByStageId).ToList();
      for (int k = 0; k < 3; k++)
      {
        var part = ids.Skip(k * 5).Take(5).ToList();
        Assert.Single(maps.Skip(k * 5).Take(5).Distinct());
        Assert.Equal(part.OrderBy(x => x), part);
        var map = TableManager.GetMapList().Find(m => m.id == maps[k * 5]);
        // FindIndex gives -1 for an id found on no level, so such an id also fails the >= 20
        // check.
        Assert.All(part, id => Assert.True(map.levels.FindIndex(l => l.stages.Contains(id)) >= 20));
      }
      Assert.DoesNotContain(1, maps);
      Assert.Equal(3, maps.Distinct().Count());

      // The lower bound allows one second to pass between the run starting and this read.
      Assert.InRange(act.GetEndCountdown(), 72 * TimeUtil.SECOND_PER_HOUR - 1, 72 * TimeUtil.SECOND_PER_HOUR);
      Assert.Equal(TimeUtil.GetRemainSecondsOfDay(Now), act.GetRefreshCountdown());
      // The cost grows by 50 per paid refresh: 50, then 100, then 150 after two refreshes. The
      // window test sees "100" after one.
      Assert.Equal(50, act.GetCost());
      act.RefreshByDiamond();
      act.RefreshByDiamond();
      Assert.Equal(150, act.GetCost());

      // Box 0 needs 3 stars and gives reward pack 9001 (props 101 and 102).
      Play(2);
      // Two played stages are one star short of the three that box 0 needs.
      Assert.False(act.CanClaimBonusBox(0));
      Play(3);
      bool claimed = false;
      act.ClaimBonusBox(0, () => claimed = true);
      Assert.True(act.IsBonusBoxClaimed(0));
      Assert.Equal(1, S.currency.prop.Find(p => p.i == 101).n);
      CloseRewardBox();
      Assert.True(claimed);

      // Play opens the start window of the first unplayed stage.
      act.OpenNextLevel();
      Assert.Equal(UIDef.UIBonusLevelBegin, Top.name);
      // Index 3 is the fourth stage, the first one left unplayed by Play(3).
      Assert.Equal(Run.lvs[3].id, ((LevelBeginController.LevelBeginControllerData)Top.m_OpenArg).timeLine.id);
      Top.Close();
    }

    [Fact]
    public void BonusLevelWindow_ShowsAWonStarClaimsReachedBoxesAndPlays()
    {
      Boot(() => S.mapProxy.lastLv = AllLevels);
      var act = Act<ActivityBonusLevel>(EnumActivityType.BonusLevel);
      Play(3);
      // These two flags mark a return from a won bonus stage. Opening the window uses up
      // PreLevelResult, as asserted below, and animates the extra star.
      Singleton<BackgroundDataManager>.Instance.IsBonusLevel = true;
      Singleton<BackgroundDataManager>.Instance.PreLevelResult = new LevelResult() { IsSuccess = true };
      act.PopByClick();
      var w = Assert.IsType<ActivityBonusLevelController>(Top);

      // Open view; the won star is shown one short, then added.
      Assert.True(w.m_PlayButton.gameObject.activeSelf);
      Assert.False(w.m_RefreshButton.gameObject.activeSelf);
      Assert.Equal(new[] { "3", "8", "15" }, w.m_BonusRules.Select(t => t.text));
      // The count reads 2 although three stages are played: the won star is held back until the
      // animation adds it.
      Assert.Equal("2", w.m_StarText.text);
      Assert.Null(Singleton<BackgroundDataManager>.Instance.PreLevelResult);
      World.Run(1);
      AssertCountdown(72 * TimeUtil.SECOND_PER_HOUR, w.m_TimeText.text);
      Later(60);
      World.Run(1);
      AssertCountdown(72 * TimeUtil.SECOND_PER_HOUR - 60, w.m_TimeText.text);
      // Play stays non-interactable while the star animation is running.
      Assert.False(w.m_PlayButton.interactable);

      // After 50 frames the star count is 3 and the slider is 3/15, and box 0 is reached (state
      // 1). It becomes claimed (state 2) only once its reward window is closed.
      World.Run(50);
      Assert.Equal("3", w.m_StarText.text);
      Assert.Equal(3f / 15, w.m_StarSlider.value, 3);
      Assert.True(w.m_BonusRuleFlags[0].gameObject.activeSelf);
      Assert.Equal(1, w.m_BoxAnimators[0].GetInteger("state"));
      CloseRewardBox();
      World.Run(2);
      Assert.True(w.m_PlayButton.interactable);
      // bs lists the reward ids of the claimed boxes.
      Assert.Equal(new[] { 9001 }, Run.bs);
      Assert.Equal(2, w.m_BoxAnimators[0].GetInteger("state"));

      w.m_PlayButton.onClick.Invoke();
      Assert.Equal(UIDef.UIBonusLevelBegin, Top.name);
    }

    [Fact]
    public void DailyEnergy_PopsItsPageWhichRefreshesClaimsAndHelps()
    {
      // The hour is read before Boot, so the slot settings and the expected texts use the same
      // hour.
      int h = Hour();
      Boot(() =>
      {
        // The three slots are "range:amount:cost", with cost 0 meaning free. Energy 3 lets the
        // page pop at boot, where Boot's default 100 would not. 40 gems cover one 30-gem slot but
        // not two.
        Singleton<Globals>.Instance.V.dailyEnergy = Slots(h);
        S.currency.sc.energy = 3;
        S.currency.pd = 40;
      });
      var act = Act<ActivityDailyEnergy>(EnumActivityType.Energy);
      var center = Assert.IsType<ActivityMainController>(Top);
      var page = center.m_PageNode.GetComponentInChildren<ActivityEnergyController>();
      Assert.Same(center, page.MainController);
      Func<int, string> text = i => page.items[i].m_Text.text;
      // Each text shows the range, the amount, then either the state or, for a paid slot, its
      // cost.
      Assert.Equal($"{h}-{h + 1} x5 FreeClaim", text(0));
      Assert.Equal($"0-{h} x7 30", text(1));
      Assert.Equal($"{h + 1}-{h + 2} x9 DoNotClaim", text(2));

      // The free slot adds 5 energy (3 → 8). The paid slot then takes 30 gems (40 → 10) and adds 7
      // (8 → 15).
      page.items[0].m_Button.onClick.Invoke();
      Assert.Equal(8, S.currency.sc.energy);
      Assert.Equal($"{h}-{h + 1} x5 Claimed", text(0));
      page.items[1].m_Button.onClick.Invoke();
      Assert.Equal(10, S.currency.pd);
      Assert.Equal(15, S.currency.sc.energy);

      // The page redraws a slot each second when its state changes.
      act.ClearClaimByIndex(1);
      // ClearClaimByIndex counts slots from 1, so clearing 1 frees items[0]. It shows FreeClaim
      // again once the page has redrawn within these frames.
      World.Run(11);
      Assert.Equal($"{h}-{h + 1} x5 FreeClaim", text(0));

      Click(page, "helpButton");
      var help = UnityEngine.Object.FindObjectOfType<UISubPopWindow>();
      Assert.Equal(UIDef.UICommonHelp, help.name);
      Assert.Equal("help_activity", help.m_Text.text);

      // A paid slot with too few gems opens the store and charges nothing.
      act.ClearClaimByIndex(2);
      // ClearClaimByIndex(2) reset the paid slot, but only 10 gems remain against its cost of 30.
      page.items[1].m_Button.onClick.Invoke();
      Assert.Equal(UIDef.UIStore, Top.name);
      Assert.Equal(10, S.currency.pd);
      Assert.Equal(15, S.currency.sc.energy);
    }

    [Fact]
    public void ChallengeIcon_ShowsTimeLeftFliesRewardAndOpensOnlyOnline()
    {
      Boot(() =>
      {
        // A challenge that began 100 s ago makes the icon count down a day minus 100 s.
        S.mapProxy.lastLv = 10;
        S.activity.challenge.beginTime = TimeUtil.StableLocalTime - 100;
      });
      var act = Act<ActivityChallenge>(EnumActivityType.Challenge);
      var icon = Assert.IsType<ActivityChallengeIcon>(act.Icon);
      World.Run(1);
      AssertCountdown(TimeUtil.SECOND_PER_DAY - 100, icon.TimeText.text);
      // One more day puts the clock past the end, and the icon shows the placeholder text.
      Later(TimeUtil.SECOND_PER_DAY);
      World.Run(10);
      Assert.Equal("--m--s", icon.TimeText.text);

      bool flown = false;
      // The flight ends between frame 12 and frame 15. The callback fires only at its end, and
      // flyObj is hidden after it.
      icon.FlyReward(3, () => flown = true);
      Assert.Equal("x3", icon.progressText.text);
      World.Run(12);
      Assert.False(flown);
      World.Run(3);
      Assert.True(flown);
      Assert.False(icon.flyObj.activeSelf);

      // Opening the challenge by click clears the auto pop-up flag.
      act.IsAutoPopUp = true;
      Click(icon, "button");
      Assert.Equal(UIDef.UIChallenge, Top.name);
      Assert.False(act.IsAutoPopUp);
      Top.Close();

      // Offline, the click shows a network message box and no window opens.
      Application.internetReachability = NetworkReachability.NotReachable;
      Click(icon, "button");
      Assert.NotNull(UnityEngine.Object.FindObjectOfType<UINetworkMsgBox>());
      Assert.Null(Top);

      // The fly callback is dropped once the icon is gone.
      flown = false;
      icon.FlyReward(1, () => flown = true);
      UnityEngine.Object.Destroy(icon.gameObject);
      World.Run(20);
      Assert.False(flown);
    }

    [Fact]
    public void Start_BootsActivitiesWithIconsAndPopsOneAfterTheOther()
    {
      int h = Hour();
      // Energy 20 is the highest value at which the daily energy pops (the rules test shows 21
      // does not). With every level passed, the bonus level opens as well.
      Boot(() =>
      {
        S.mapProxy.lastLv = AllLevels;
        Singleton<Globals>.Instance.V.dailyEnergy = Slots(h);
        S.currency.sc.energy = 20;
      });
      Assert.NotNull(GameManager.Instance);
      Assert.IsType<ActivityBonusLevel>(Act<BaseActivity>(EnumActivityType.BonusLevel));
      Assert.IsType<ActivityChallenge>(Act<BaseActivity>(EnumActivityType.Challenge));
      Assert.Equal(2, UIRoot.Instance.m_Top.childCount);
      Assert.Equal(15, Run.lvs.Count);
      Assert.IsType<ActivityMainController>(Top);
      Assert.Contains(UIDef.UIActivityMain, Engine.ScreenDump());
      Top.Close();
      Assert.Null(Top);

      // A won bonus stage pops first; the daily energy waits until its window closes.
      Singleton<BackgroundDataManager>.Instance.IsBonusLevel = true;
      Singleton<BackgroundDataManager>.Instance.PreLevelResult = new LevelResult() { IsSuccess = true };
      bool done = false;
      // AutoPop shows its windows one after another, and done fires only after the last one
      // closes.
      Singleton<ActivityManager>.Instance.AutoPop(() => done = true);
      Assert.IsType<ActivityBonusLevelController>(Top);
      Top.Close();
      Assert.IsType<ActivityMainController>(Top);
      Assert.False(done);
      Top.Close();
      Assert.True(done);
    }

    // ---------------------------------------------------------------- rules

    [Fact]
    public void BonusLevel_BadArgsNeverDraw_ExpiredRunNoLongerBlocks_CostClamped()
    {
      // No Boot here: the activities are built by hand, so nothing pops and no UI exists.
      World.Fresh();
      var row = TableManager.GetActivityList().Find(a => a.type == (int)EnumActivityType.BonusLevel);
      S.mapProxy.lastLv = AllLevels - 1;
      Assert.False(new ActivityBonusLevel(row).IsOpen()); // one regular level still to pass
      S.mapProxy.lastLv = AllLevels;
      // Empty or malformed args must leave the stage list empty rather than throw.
      foreach (string args in new[] { "", "{not json" })
      {
        var bad = new ActivityBonusLevel(new TableActivity() { type = (int)EnumActivityType.BonusLevel, args = args });
        bad.Init();
        Assert.Empty(Run.lvs);
      }

      var act = new ActivityBonusLevel(row);
      act.Init();
      Play(1);
      int first = Run.s;
      // While the run is live with a star won, TryRefreshActivity keeps the run's start time s.
      act.TryRefreshActivity();
      Assert.Equal(first, Run.s);
      // After 72 hours the run has ended and every box counts as claimed, so the next refresh
      // starts a new run at Now with no stars.
      Later(72 * TimeUtil.SECOND_PER_HOUR);
      Assert.False(act.IsAlreadyOpen());
      Assert.True(act.IsAllBonusClaimed());
      act.TryRefreshActivity();
      Assert.Equal(Now, Run.s);
      Assert.Equal(0, Run.GetStars());

      // At a refresh count of 7 the pattern would give 50 × 8 = 400, but the cost stays at 150.
      Run.rc = 7;
      Assert.Equal(150, act.GetCost());
    }

    [Fact]
    public void BonusLevelWindow_RefreshChargesAndRerolls_OrOpensStore_OrOnlySwitchesWhileLive()
    {
      Boot(() =>
      {
        S.mapProxy.lastLv = AllLevels;
        // 120 gems pay one 50-gem refresh, which leaves 70, short of the next cost of 100.
        S.currency.pd = 120;
      });
      var act = Act<ActivityBonusLevel>(EnumActivityType.BonusLevel);
      var old = Run.lvs.Select(l => l.id).ToList();
      // All 15 stages played and all three boxes claimed is the state in which the refresh button
      // shows and stars read 0.
      Play(15);
      Run.bs = new System.Collections.Generic.List<int> { 9001, 9002, 9003 };
      act.PopByClick();
      var w = Assert.IsType<ActivityBonusLevelController>(Top);
      Assert.True(w.m_RefreshButton.gameObject.activeSelf);
      Assert.Equal("0", w.m_StarText.text);
      World.Run(1);
      // With the refresh button showing, the timer shows the refresh countdown. The +1 allows for
      // a second passing between drawing the text and reading the countdown.
      AssertCountdown(act.GetRefreshCountdown() + 1, w.m_TimeText.text);

      // The paid refresh takes 50 gems (120 → 70), counts rc = 1, draws new stages and shows Play
      // with the next cost of 100.
      w.m_RefreshButton.onClick.Invoke();
      Assert.Equal(70, S.currency.pd);
      Assert.Equal(1, Run.rc);
      Assert.NotEqual(old, Run.lvs.Select(l => l.id).ToList());
      Assert.True(w.m_PlayButton.gameObject.activeSelf);
      Assert.Equal("100", w.m_CostText.text);

      // With the new run live, a second click neither charges nor counts a refresh.
      w.m_RefreshButton.onClick.Invoke();
      Assert.Equal(70, S.currency.pd);
      Assert.Equal(1, Run.rc);

      Play(15);
      Run.bs = new System.Collections.Generic.List<int> { 9001, 9002, 9003 };
      // With the run finished again, the next refresh costs 100 but only 70 gems remain, so the
      // store opens and nothing is charged.
      w.m_RefreshButton.onClick.Invoke();
      Assert.Equal(UIDef.UIStore, Top.name);
      Assert.Equal(70, S.currency.pd);
    }

    [Fact]
    public void DailyEnergy_SlotEdges_WrongEntry_NewDay_ClockBack_AndAutoPop()
    {
      World.Fresh();
      int h = Hour();
      var v = Singleton<Globals>.Instance.V;
      // The activity is built with no args. LoadLocalConfig reads its slots from
      // Globals.V.dailyEnergy.
      var act = new ActivityDailyEnergy(EnumActivityType.Energy, new TableActivity() { type = (int)EnumActivityType.Energy });
      // The first slot has no cost field. It comes out as no config (GetCfg(1) is null) and reads
      // DoNotClaim, while slot 2 keeps its number and its cost of 30.
      v.dailyEnergy = $"{h}-{h + 1}:5,0-{h}:7:30,{h + 1}-{h + 2}:9:10";
      act.LoadLocalConfig();
      Assert.Null(act.GetCfg(1));
      Assert.Equal(30, act.GetCfg(2).Cost);
      Assert.Equal(DailyEnergyState.DoNotClaim, act.GetState(1));
      Assert.Null(act.GetRedPointData());

      v.dailyEnergy = Slots(h);
      act.LoadLocalConfig();
      // States are read by slot number from 1.
      Assert.Equal(new[] { DailyEnergyState.FreeClaim, DailyEnergyState.PayClaim, DailyEnergyState.DoNotClaim },
        new[] { 1, 2, 3 }.Select(act.GetState));

      var energy = Singleton<EnergyManager>.Instance;
      // At energy 20 the red point is a number and the page may auto pop; at 21 it may not. At 0
      // energy, an energy buff that is still active blocks the pop.
      S.currency.sc.energy = 20;
      Assert.Equal(RedPointType.Number, act.GetRedPointData().Type);
      Assert.True(act.CanAutoPop(0));
      S.currency.sc.energy = 21;
      Assert.False(act.CanAutoPop(0));
      S.currency.sc.energy = 0;
      S.activity.energyBuff.endTime = Now + 60;
      Assert.True(energy.IsEnergyUnlimit());
      Assert.False(act.CanAutoPop(0));
      S.activity.energyBuff.endTime = 0;

      // With the free slot claimed there is no red point and no auto pop, though the paid slot is
      // still open.
      act.SetClaimed(1);
      Assert.Equal(DailyEnergyState.Claimed, act.GetState(1));
      Assert.Null(act.GetRedPointData());
      Assert.False(act.CanAutoPop(0));

      // With the clock moved a day back, every slot reads as claimed.
      Later(-TimeUtil.SECOND_PER_DAY);
      Assert.All(new[] { 1, 2, 3 }, i => Assert.Equal(DailyEnergyState.Claimed, act.GetState(i)));
      // Two days on from there is one day after the start. Claims reset, the stored index empties
      // and slot 1 is free again.
      Later(2 * TimeUtil.SECOND_PER_DAY);
      Assert.Equal(DailyEnergyState.FreeClaim, act.GetState(1));
      Assert.Empty(S.activity.energy.index);
    }
  }
}
