using System;
using System.Collections.Generic;
using System.Reflection;
using LoopScrollViewExtern;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the recycling scroll list once: 30 entries in a viewport that fits three, a few frames, one
/// drag over four frames, and which entries have a live item before and after it.
/// </summary>
public static class ScrollDemo
{
  public static void Show()
  {
    var go = new GameObject("ScrollDemo");
    var viewRect = (RectTransform)go.transform;
    viewRect.pivot = Vector2.up;
    viewRect.sizeDelta = new Vector2(300, 300);
    var content = new GameObject("Content");
    content.transform.SetParent(go.transform, false);
    var view = go.AddComponent<LoopScrollView>();
    view.content = (RectTransform)content.transform;

    // What the inspector holds in the game: the item prefab and how many items its pool starts with.
    var prefabs = (List<ItemPrefabConfData>)typeof(LoopScrollView)
      .GetField("mItemPrefabDataList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
    prefabs.Add(new ItemPrefabConfData { mItemPrefab = Resources.Load<GameObject>("ScrollList/Prefabs/scroll_item"), mInitCreateCount = 3 });

    view.Init(30, (v, index) =>
    {
      var item = v.GetItem("scroll_item");
      item.GetComponent<Text>().text = "Entry " + index;
      return item;
    }, index => new Vector2(300, 100));

    for (int i = 0; i < 3; i++) Engine.Tick(0.1f);
    Print(view, 30);
    for (int i = 0; i < 4; i++)
    {
      view.OnDrag(new Vector2(0, 100));
      Engine.Tick(0.1f);
    }
    Print(view, 30);

    UnityEngine.Object.Destroy(go);
    Engine.Tick(0.1f);
  }

  static void Print(LoopScrollView view, int count)
  {
    var live = new List<string>();
    for (int i = 0; i < count; i++)
    {
      var item = view.GetItemByIndex(i);
      if (item != null) live.Add(item.GetComponent<Text>().text);
    }
    Console.WriteLine("Scroll list at y {0}: {1}", view.content.anchoredPosition.y, string.Join(", ", live));
  }
}
