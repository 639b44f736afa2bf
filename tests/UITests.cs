/*
 * Drives UIManager against a booted UIRoot: pop windows stack with only the top shown, guide,
 * level, top and message box windows go under their own nodes, the clear calls drop groups of
 * them, and the loading indicator counts its shows. Boot must run first in each test, since it
 * resets the world, instantiates the UIRoot whose nodes the asserts inspect and adds a disabled
 * GameManager. Closes are followed by World.Run(1) because Unity destroys objects at the end of a
 * frame. Logged captures Console output to check the manager's log messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CK.Slots;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
  public class UITests
  {
    /// <summary>
    /// Resource paths of the prefabs; an opened window is named by its path, which the asserts
    /// compare with.
    /// </summary>
    const string Store = "store/Prefabs/store", Challenge = "challenge/Prefabs/cooking_challenge", Help = "Common/Prefabs/common_help";

    static UIManager UI { get { return Singleton<UIManager>.Instance; } }
    static UIRoot Root { get { return UIRoot.Instance; } }

    /// <summary>The boot UIRoot, and a GameManager kept disabled so no activity adds windows.</summary>
    static void Boot()
    {
      World.Fresh();
      UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UIRoot"));
      new GameObject("GameManager").AddComponent<GameManager>().enabled = false;
    }

    /// <summary>
    /// Finds the first T under the message box node, or null when there is none.
    /// </summary>
    static T Msg<T>() { return Root.m_MsgBox.GetComponentInChildren<T>(); }

    static void Click(Button button) { button.onClick.Invoke(); }

    /// <summary>
    /// Console.Out goes to a StringWriter while action runs and is restored in the finally block
    /// even if action throws.
    /// </summary>
    static string Logged(Action action)
    {
      var old = Console.Out;
      var log = new StringWriter();
      Console.SetOut(log);
      try { action(); } finally { Console.SetOut(old); }
      return log.ToString();
    }

    [Fact]
    public void PopWindowsShowOnlyTheTopAndClosingShowsTheOneUnder()
    {
      Boot();
      // The data goes to the window, which shows the map and stage ids.
      var data = new LevelBeginController.LevelBeginControllerData { map = new TableMap { id = 2 }, timeLine = new TableTimeline { id = 31 } };
      UIPopWindow a = null, b = null;
      bool closedB = false;
      UI.OpenPopWindow("Level/Prefabs/start_bonus_level", w => a = w, data);
      Assert.Contains("m_Map \"Map 2\"", Engine.ScreenDump());
      Assert.Contains("m_Stage \"Stage 31\"", Engine.ScreenDump());
      // Opening b hides a, so only the top pop window stays active.
      UI.OpenPopWindow(Challenge, w => b = w, null, () => closedB = true);
      Assert.Same(b, UI.GetTopPopWindow());
      Assert.Same(Root.m_PopNode, b.transform.parent);
      Assert.True(b.gameObject.activeSelf);
      Assert.False(a.gameObject.activeSelf);

      // A second open of a name already open is refused with a log line, so no third window
      // appears.
      Assert.Contains("is opened", Logged(() => UI.OpenPopWindow(Challenge)));
      Assert.Equal(3, Root.m_PopNode.childCount); // the mask, a and b

      Click(b.BtnClose);
      World.Run(1);
      Assert.True(closedB);
      // Unity's overloaded == makes a destroyed window compare equal to null.
      Assert.True(b == null);
      Assert.Same(a, UI.GetTopPopWindow());
      Assert.True(a.gameObject.activeSelf);

      UI.OpenPopWindow(Challenge);
      Assert.Equal(Challenge, UI.GetTopPopWindow().name);
      UI.CloseTopWindow();
      Assert.Same(a, UI.GetTopPopWindow());
      Assert.True(a.gameObject.activeSelf);
      UI.OpenPopWindow(Challenge); // CloseTopWindow let the name go
      Assert.Equal(Challenge, UI.GetTopPopWindow().name);

      UI.GetTopPopWindow().gameObject.SetActive(false);
      UI.OpenPopWindow(Store); // an inactive top window has no hide to wait for
      Assert.Equal(Store, UI.GetTopPopWindow().name);
    }

    [Fact]
    public void ClearingDropsPopLevelAndTopWindowsThenAllButTheKeptMessageBoxes()
    {
      Boot();
      // ClearPopUpWindows resets this flag.
      GameManager.Instance.TryToQuit = true;
      UI.OpenPopWindow(Store);
      UI.OpenPopWindow(Challenge);
      UI.OpenLevelWindow("Island/Prefabs/island_scene");
      UI.OpenTopWindow("Island/top_ui/Prefabs/top_ui");
      UI.OpenGuideWindow("Story/Prefabs/UIGuider");
      UI.ShowMsgBox("gone", "OK");
      // The last two arguments mark this box as kept, so it survives ClearAllWindows, while "gone"
      // does not.
      UI.ShowMsgBox("kept", "OK", null, true, false);

      UI.ClearPopUpWindows();
      World.Run(1);
      Assert.Null(UI.GetTopPopWindow());
      Assert.Equal(1, Root.m_PopNode.childCount); // the mask
      Assert.False(Root.m_Mask.activeSelf);
      // ClearPopUpWindows leaves the guide window and both message boxes in place; ClearAllWindows
      // below removes the guide and every box not kept.
      Assert.Equal(0, Root.m_Level.childCount + Root.m_Top.childCount);
      Assert.Equal(1, Root.m_Guide.childCount);
      Assert.Equal(2, Root.m_MsgBox.childCount);
      Assert.False(GameManager.Instance.TryToQuit);

      UI.ClearAllWindows();
      World.Run(1);
      Assert.Equal(0, Root.m_Guide.childCount);
      Assert.Equal(1, Root.m_MsgBox.childCount);
      Assert.Equal("kept", Msg<UIMsgBox>().m_Content.text);

      UI.OpenPopWindow(Store); // the open names were dropped
      Assert.Equal(Store, UI.GetTopPopWindow().name);
    }

    [Fact]
    public void MsgBoxShowsLanguageTextsAndAButtonClosesItRaisingTheEvent()
    {
      Boot();
      int pressed = -1;
      // The callback gets the index of the pressed button, 1 for the second one.
      UI.ShowMsgBoxByKey(EnumTextKey.UI_common_notice, EnumTextKey.UI_network_error, EnumTextKey.UI_common_retry, EnumTextKey.UI_common_cancel, i => pressed = i);
      var box = Msg<UIMsgBox>();
      Assert.Equal(new[] { EnumTextKey.UI_common_notice.L(), EnumTextKey.UI_network_error.L(), EnumTextKey.UI_common_retry.L(), EnumTextKey.UI_common_cancel.L() },
        new[] { box.m_Title.text, box.m_Content.text, box.m_ButtonTexts[0].text, box.m_ButtonTexts[1].text });
      Assert.True(box.m_Buttons[1].gameObject.activeSelf);
      Click(box.m_Buttons[1]);
      World.Run(1);
      Assert.Equal(1, pressed);
      Assert.Equal(0, Root.m_MsgBox.childCount);

      // This form has one button, so the second stays hidden.
      UI.ShowMsgBoxByKey(EnumTextKey.UI_diamond_not_enough, EnumTextKey.UI_common_ok, i => pressed = i, false);
      box = Msg<UIMsgBox>();
      Assert.Equal(EnumTextKey.UI_diamond_not_enough.L(), box.m_Content.text);
      Assert.False(box.m_Buttons[1].gameObject.activeSelf);
      Click(box.m_Buttons[0]); // autoClose false: the event only
      World.Run(1);
      Assert.Equal(0, pressed);
      // The box is not destroyed, so it still compares unequal to null.
      Assert.True(box != null && box.gameObject.activeSelf);
    }

    [Fact]
    public void NetworkTextureAndImageBoxesShowTheirArgumentAndTheirButtonRunsTheCallback()
    {
      Boot();
      int calls = 0;
      UI.ShowNetworkMsgBox(EnumTextKey.UI_network_offline, EnumTextKey.UI_common_retry, EnumTextKey.UI_common_notice, () => calls++);
      // No texture is passed, and the counts show as "x3" and "x5".
      UI.ShowTextureMsgBox(null, 3, 7, "got it", "Claim", () => calls++, true);
      UI.ShowMsgBoxWithTexture(null, 5, "with image", "Fine", "Title", () => calls++);
      string screen = Engine.ScreenDump();
      // Quotes around each text make it match a whole text in the dump, not part of a longer one.
      foreach (var text in new[] { EnumTextKey.UI_network_offline.L(), EnumTextKey.UI_common_retry.L(), "got it", "x3", "Claim", "with image", "x5", "Fine", "Title" })
        Assert.Contains("\"" + text + "\"", screen);

      Click(Msg<UINetworkMsgBox>().m_Buttons[0]);
      Click(Msg<UITextureMsgBox>().m_Button);
      Click(Msg<UIMsgBoxWithTexture>().m_Button);
      World.Run(1);
      Assert.Equal(3, calls);
      Assert.Equal(0, Root.m_MsgBox.childCount);
    }

    [Fact]
    public void BoxRewardCreditsThePropsToTheSaveThenShowsThemOnTheMessageNode()
    {
      Boot();
      var currency = SingletonPersistent<StorageManager>.Instance.GetStorage().currency;
      currency.prop = new List<StorageProps> { new StorageProps { i = 1, n = 2 } };
      // The save starts with one of prop 1 at amount 2 and a cleared dirty flag, so IsDirty
      // afterwards shows the reward set it.
      currency.CacheAndResetDirty();
      bool closed = false;
      var props = new List<Props> { new Props { id = 1, amount = 3 }, new Props { id = 9, amount = 4 } };
      UI.ShowBoxRewardMsgBox(props, "test", UIShowBoxRewards.UIShowBoxType.Normal, () => closed = true);

      // Prop 1 adds up to 2 + 3 = 5, and prop 9, absent before, is appended with 4.
      Assert.Equal(new[] { "1:5", "9:4" }, currency.prop.Select(p => p.i + ":" + p.n));
      Assert.True(currency.IsDirty);
      var box = Msg<UIShowBoxRewards>();
      Assert.Equal("1 x3, 9 x4", box.m_Props.text);
      // The reward box goes under the message box node, not onto the pop window stack.
      Assert.Null(UI.GetTopPopWindow());
      Click(box.BtnClose);
      World.Run(1);
      Assert.True(closed);
      Assert.Equal(0, Root.m_MsgBox.childCount);
    }

    [Fact]
    public void SubWindowsLiveInTheTopPopWindowAndCloseWithIt()
    {
      Boot();
      UIPopWindow a = null;
      var subs = new List<UISubPopWindow>();
      int subsClosed = 0;
      UI.OpenPopWindow(Store, w => a = w);
      // Each sub window is parented to the current top pop window, here a.
      for (int i = 0; i < 3; i++) UI.ShowSubPopWindow(Help, subs.Add, "help_activity", () => subsClosed++);
      Assert.All(subs, s => Assert.Same(a.transform, s.transform.parent));
      Click(subs[0].BtnClose); // leaves a alone
      World.Run(1);
      Assert.Equal(1, subsClosed);
      Assert.Equal(2, a.SubWindowCount());

      UI.OpenPopWindow(Challenge); // hides a with its sub windows
      Assert.False(subs[1].gameObject.activeSelf);
      UI.CloseTopWindow(); // shows them again, the mask just behind a
      Assert.True(subs[1].gameObject.activeSelf && subs[2].gameObject.activeSelf);
      Assert.True(Root.m_Mask.activeSelf);
      Assert.Same(Root.m_PopNode, Root.m_Mask.transform.parent);
      // The mask sits just before a among its siblings, so it covers whatever lies under a.
      Assert.Equal(a.transform.GetSiblingIndex() - 1, Root.m_Mask.transform.GetSiblingIndex());

      Click(a.BtnClose);
      World.Run(1);
      // Closing a also closes its two remaining sub windows: 1 + 2 = 3.
      Assert.Equal(3, subsClosed);
      Assert.True(a == null && subs.All(s => s == null));
    }

    [Fact]
    public void GuideLevelAndTopWindowsGoToTheirNodes()
    {
      Boot();
      UIGuideWindow guide = null;
      UITopWindow level = null;
      GameObject top = null;
      bool missingCalled = false;
      UI.OpenGuideWindow("Story/Prefabs/UIGuider", w => guide = w, "step 1");
      UI.OpenLevelWindow("Island/Prefabs/island_scene", w => level = w, "island");
      UI.OpenTopWindow("Island/top_ui/Prefabs/top_ui", o => top = o, "coins");
      // A missing prefab still runs the callback, with null.
      UI.OpenGuideWindow("Story/Prefabs/none", w => missingCalled = w == null);
      Assert.Same(Root.m_Guide, guide.transform.parent);
      Assert.Same(Root.m_Level, level.transform.parent);
      Assert.Same(Root.m_Top, top.transform.parent);
      Assert.True(guide.gameObject.activeInHierarchy && level.gameObject.activeInHierarchy && top.activeInHierarchy);
      Assert.Equal("step 1", guide.m_Text.text);
      Assert.Equal("island", level.m_Text.text);
      Assert.Equal("coins", top.GetComponent<UITopWindow>().m_Text.text);
      Assert.True(missingCalled);
    }

    [Fact]
    public void IndicatorStaysUntilEveryShowIsHiddenAndExtraHidesLeaveNoDebt()
    {
      Boot();
      UI.ShowIndicator();
      UI.ShowIndicator();
      // Two shows and one hide keep the indicator.
      UI.HideIndicator();
      World.Run(1);
      Assert.NotNull(Root.m_Loading.GetComponentInChildren<ProgressIndicatorController>());
      UI.HideIndicator();
      // The extra hide does not drive the count below zero, so the single show after it brings the
      // indicator back.
      UI.HideIndicator();
      World.Run(1);
      Assert.Equal(0, Root.m_Loading.childCount);
      UI.ShowIndicator();
      Assert.NotNull(Root.m_Loading.GetComponentInChildren<ProgressIndicatorController>());
    }

    [Fact]
    public void AWindowWithoutTheExpectedComponentIsDestroyedAndLogged()
    {
      Boot();
      // This prefab has none of the expected window components, so each call logs an error and
      // destroys the new object.
      const string spin = "loading/Prefabs/indicator_spin";
      string log = Logged(() =>
      {
        UI.OpenPopWindow(spin);
        UI.ShowPageOnMsgBoxNode(spin);
        UI.ShowSubPopWindow(spin);
      });
      World.Run(1);
      Assert.Contains("Error: UIPopWindow component NOT found! [" + spin + "]", log);
      Assert.Contains("Error: ShowPageOnMsgBoxNode component NOT found! [" + spin + "]", log);
      Assert.Contains("Error: ShowSubPopWindow component NOT found! [" + spin + "]", log);
      Assert.Null(UnityEngine.Object.FindObjectOfType<ProgressIndicatorController>());
      Assert.Null(UI.GetTopPopWindow());
    }

    /// <summary>A window with an animator waits for its hide to end; what opens meanwhile waits in the
    /// queue, and hide ends reported by other windows are ignored.</summary>
    [Fact]
    public void QueuedWindowWaitsForTheTopWindowsHideAndOtherHideEndsAreIgnored()
    {
      Boot();
      UIPopWindow a = null, b = null;
      UISubPopWindow sub = null;
      UI.OpenPopWindow(Store, w => a = w);
      // With an animator set, a's hide waits for OnHideBack instead of ending at once.
      typeof(UIBase).GetField("m_Animator", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(a, a.gameObject.AddComponent<Animator>());
      UI.ShowSubPopWindow(Help, s => sub = s);
      UI.OpenPopWindow(Challenge, w => b = w);
      Assert.Same(a, UI.GetTopPopWindow());
      // b is created but waits inactive in the queue until a's hide ends.
      Assert.False(b.gameObject.activeSelf);

      // b is not the window being hidden, so this hide end changes nothing.
      UI.OnPopWindowHideEnded(b);
      Assert.Same(a, UI.GetTopPopWindow());
      Assert.False(b.gameObject.activeSelf);

      a.Show(); // calls the hide off; a later hide runs again
      Assert.True(sub.gameObject.activeSelf);
      a.Hide();
      Assert.False(sub.gameObject.activeSelf);

      a.OnHideBack(); // the hide animation ended
      Assert.Same(b, UI.GetTopPopWindow());
      Assert.True(b.gameObject.activeSelf);
      Assert.False(a.gameObject.activeSelf);
    }

    [Fact]
    public void ForceOpenOpensAWindowThatIsAlreadyOpen()
    {
      Boot();
      UIPopWindow a = null;
      UI.OpenPopWindow(Store, w => a = w);
      // The fifth argument forces a second window under a name already open; the first is hidden
      // like any window under a new top.
      UI.OpenPopWindow(Store, null, null, null, true);
      Assert.NotSame(a, UI.GetTopPopWindow());
      Assert.Equal(Store, UI.GetTopPopWindow().name);
      Assert.False(a.gameObject.activeSelf);
    }
  }
}
