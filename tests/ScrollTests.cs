using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LoopScrollViewExtern;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Layout = LoopScrollViewExtern.LoopScrollView.ItemLayoutType;

namespace Game.Tests
{
  public class ScrollTests
  {
    // A 300x300 view over entries of 100x100, set up as the inspector would (layout, item prefab).
    static LoopScrollView Make(int count, Layout layout = Layout.Vertical)
    {
      var go = new GameObject("scroll");
      var viewRect = (RectTransform)go.transform;
      viewRect.pivot = Vector2.up;
      viewRect.sizeDelta = new Vector2(300, 300);
      var content = new GameObject("content");
      content.transform.SetParent(go.transform, false);
      var view = go.AddComponent<LoopScrollView>();
      view.content = (RectTransform)content.transform;
      const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
      typeof(LoopScrollView).GetField("m_layoutType", flags).SetValue(view, layout);
      var prefabs = (List<ItemPrefabConfData>)typeof(LoopScrollView).GetField("mItemPrefabDataList", flags).GetValue(view);
      prefabs.Add(new ItemPrefabConfData { mItemPrefab = Resources.Load<GameObject>("ScrollList/Prefabs/scroll_item"), mInitCreateCount = 2 });
      view.Init(count, (v, i) =>
      {
        var item = v.GetItem("scroll_item");
        item.GetComponent<Text>().text = "Entry " + i;
        return item;
      }, i => new Vector2(100, 100));
      return view;
    }

    static int[] Live(LoopScrollView view, int count = 100)
    {
      return Enumerable.Range(0, count).Where(i => view.GetItemByIndex(i) != null).ToArray();
    }

    // A drag over several frames, step a frame.
    static void Drag(LoopScrollView view, int frames, float step)
    {
      for (int i = 0; i < frames; i++)
      {
        view.OnDrag(new Vector2(0, step));
        World.Run(1);
      }
    }

    [Fact]
    public void VerticalListShowsTheEntriesInViewAndFollowsADrag()
    {
      World.Fresh();
      var view = Make(100);
      World.Run(2);
      Assert.Equal(new[] { 0, 1, 2 }, Live(view));
      Assert.Equal(10000, view.content.sizeDelta.y);

      Drag(view, 5, 100);
      Assert.Equal(500, view.content.anchoredPosition.y);
      Assert.Equal(new[] { 5, 6, 7 }, Live(view));
      var item = view.GetItemByIndex(6);
      Assert.Equal("Entry 6", item.GetComponent<Text>().text);
      Assert.Equal(-700, item.transform.localPosition.y);
      Assert.Same(view.content, item.transform.parent);
      Assert.True(item.gameObject.activeInHierarchy);

      Drag(view, 2, -100);
      Assert.Equal(new[] { 3, 4, 5 }, Live(view));
      Assert.Equal("Entry 3", view.GetItemByIndex(3).GetComponent<Text>().text);
    }

    [Fact]
    public void ScrolledOutItemsGoBackToThePoolAndAreReused()
    {
      World.Fresh();
      var view = Make(100);
      var first = view.GetItemByIndex(0);
      Drag(view, 1, 100);
      // The item leaving at the top comes back at the bottom: three items serve the whole drag.
      Assert.Same(first, view.GetItemByIndex(3));
      var seen = new HashSet<LoopScrollItem>();
      for (int i = 0; i < 5; i++)
      {
        Drag(view, 1, 100);
        seen.UnionWith(Live(view).Select(view.GetItemByIndex));
      }
      Assert.Equal(3, seen.Count);

      // Four in view for a moment, then one back to the (inactive) pool.
      Drag(view, 1, 50);
      var six = view.GetItemByIndex(6);
      Assert.Equal(new[] { 6, 7, 8, 9 }, Live(view));
      Drag(view, 1, 50);
      Assert.Equal(new[] { 7, 8, 9 }, Live(view));
      Assert.False(six.gameObject.activeSelf);
      Assert.Equal("Pool", six.transform.parent.name);
    }

    [Fact]
    public void UpdateDataShrinksAndGrowsTheListGivingDroppedItemsBack()
    {
      World.Fresh();
      var view = Make(100);
      var third = view.GetItemByIndex(2);
      view.UpdateData(2);
      Assert.Equal(new[] { 0, 1 }, Live(view, 2));
      Assert.Equal(200, view.content.sizeDelta.y);
      Assert.False(third.gameObject.activeSelf);
      Assert.Equal("Pool", third.transform.parent.name);

      view.UpdateData(10);
      Assert.Equal(new[] { 0, 1, 2 }, Live(view, 10));
      Assert.Same(third, view.GetItemByIndex(2));
    }

    [Fact]
    public void FocusEntryIsNeverRecycledAndStaysPinnedInView()
    {
      World.Fresh();
      var view = Make(100);
      view.SetFocusIndex(1);
      var focus = view.GetFocusItem();
      Drag(view, 5, 100);
      Assert.Equal(new[] { 1, 5, 6, 7 }, Live(view));
      Assert.Same(focus, view.GetFocusItem());
      // Pinned to the viewport's top edge (content at 500): its top at -500.
      Assert.Equal(-600, focus.transform.localPosition.y);

      Drag(view, 4, -100);
      Assert.Equal(new[] { 1, 2, 3 }, Live(view));
      Assert.Equal(-200, focus.transform.localPosition.y);

      // A focus entry out of view gets an item at once, pinned to the bottom edge.
      view.SetFocusIndex(50);
      Assert.Equal(-400, view.GetFocusItem().transform.localPosition.y);
      Assert.Contains(50, Live(view));
      view.SetFocusIndex(2); // the old focus entry, out of view, goes back to the pool
      Assert.Equal(new[] { 1, 2, 3 }, Live(view));
    }

    [Fact]
    public void MovingTheFocusShiftsTheEntriesBetweenAndKeepsEachSlot()
    {
      World.Fresh();
      var view = Make(100);
      view.SetFocusIndex(2);
      var focus = view.GetFocusItem();
      view.MoveFocusToNewIndex(10);
      Assert.Equal(700, view.content.anchoredPosition.y);
      Assert.Equal(new[] { 7, 8, 9, 10 }, Live(view));
      Assert.Same(focus, view.GetItemByIndex(10));
      Assert.Equal(new[] { -800f, -900f }, new[] { 7, 8 }.Select(i => view.GetItemByIndex(i).transform.localPosition.y));

      // A long move up scrolls as far as a long move down does, not past the top.
      view.MoveFocusToNewIndex(2);
      Assert.Equal(0, view.content.anchoredPosition.y);
      Assert.Equal(new[] { 0, 1, 2 }, Live(view));
      Assert.Same(focus, view.GetFocusItem());
      Assert.Equal(-300, focus.transform.localPosition.y);
    }

    [Fact]
    public void ScrollToItemIsClampedAtTheEnds()
    {
      World.Fresh();
      var view = Make(100);
      view.ScrollToItem(99, ScrollToEnum.Top);
      Assert.Equal(9700, view.content.anchoredPosition.y);
      Assert.Equal(new[] { 97, 98, 99 }, Live(view));
      view.ScrollToItem(0, ScrollToEnum.Middle);
      Assert.Equal(0, view.content.anchoredPosition.y);
      Assert.Equal(new[] { 0, 1, 2 }, Live(view));

      // Tweened: the content arrives over the frames, then the callback runs.
      bool done = false;
      view.ScrollToItem(99, ScrollToEnum.Top, 0.5f, () => done = true);
      World.Run(8);
      Assert.True(done);
      Assert.Equal(9700, view.content.anchoredPosition.y);
      Assert.Equal(new[] { 97, 98, 99 }, Live(view));

      // Horizontal: the entry is centred by moving the content left.
      var row = Make(100, Layout.Horizontal);
      row.ScrollToItem(50, ScrollToEnum.Middle);
      Assert.Equal(-4900, row.content.anchoredPosition.x);
      Assert.Equal(new[] { 49, 50, 51 }, Live(row));
    }

    [Fact]
    public void WrappingLayoutsSizeTheContentByFullRowsAndColumns()
    {
      World.Fresh();
      // Columns of three (the viewport's height); a full last column adds no empty one.
      Assert.Equal(new Vector2(300, 300), Make(9, Layout.VerticalThenHorizontal).content.sizeDelta);
      Assert.Equal(new Vector2(400, 300), Make(10, Layout.VerticalThenHorizontal).content.sizeDelta);
      var rows = Make(10, Layout.HorizontalThenVertical);
      Assert.Equal(new Vector2(300, 400), rows.content.sizeDelta);
      Assert.Equal(Enumerable.Range(0, 9), Live(rows, 10));
    }
  }
}
