/*
 * Loads UI prefabs by name through ResourceManager and places each under one of UIRoot's layer
 * nodes: pop, level, top, guide, message box or loading. Pop windows appear one at a time: a
 * loaded one waits inactive in m_ToPopWindows until the current top window finishes hiding, then
 * moves onto m_PopUpWindows, whose StackPeek entry becomes m_TopPopWindow and is shown.
 * UIPopWindow drives the rest by calling OnPopWindowHideEnded when a hide ends and ClosePopWindow
 * when a close ends, and both promote the next window. m_OpenWindows rejects duplicate requests by
 * name, and a reference count keeps one loading spinner alive while any caller still needs it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CK;

public class UIManager : Singleton<UIManager>
{
  /// <summary>
  /// Pop windows that have reached the stack; the entry StackPeek returns is the one made
  /// m_TopPopWindow and shown.
  /// </summary>
  private List<UIPopWindow> m_PopUpWindows;
  /// <summary>
  /// Loaded pop windows kept inactive until the current top finishes hiding; OnPopWindowHideEnded
  /// moves all of them onto m_PopUpWindows in list order.
  /// </summary>
  private List<UIPopWindow> m_ToPopWindows;
  /// <summary>
  /// The pop window currently shown, or null when there is none; OnPopWindowHideEnded only acts for
  /// the window stored here.
  /// </summary>
  private UIPopWindow       m_TopPopWindow;
  /// <summary>
  /// Names requested through the name-based OpenPopWindow, held from the request until the window
  /// is closed or the pop windows are cleared; a name can appear more than once after forceOpen.
  /// </summary>
  private List<string>      m_OpenWindows;

  private ProgressIndicatorController m_IndicatorWindow;
  /// <summary>
  /// Number of ShowIndicator calls not yet matched by HideIndicator; HideIndicator keeps it from
  /// going below 0.
  /// </summary>
  private int                         m_IndicatorShowCount;

  public UIManager()
  {
    m_PopUpWindows = new List<UIPopWindow>();
    m_ToPopWindows = new List<UIPopWindow>();
    m_OpenWindows  = new List<string>();
  }

  /// <summary>
  /// Releases both the shown and the still-pending pop windows, then empties every pop list and
  /// m_OpenWindows, so a later OnPopWindowHideEnded has no stale window to promote. The level and
  /// top layers are emptied too; the guide, loading, effect and message box layers are left to
  /// ClearAllWindows.
  /// </summary>
  public void ClearPopUpWindows()
  {
    UIRoot.Instance.ResetMask();
    for (int i = 0; i < m_PopUpWindows.Count; i++)
    {
      m_PopUpWindows[i].Release();
    }
    m_PopUpWindows.Clear();

    for(int i = 0; i < m_ToPopWindows.Count; i++)
    {
      m_ToPopWindows[i].Release();
    }
    // Cleared so the next HideTopWindow finds no top window and shows the next arrival at once
    // instead of waiting for a hide that can no longer end.
    m_TopPopWindow = null;
    m_ToPopWindows.Clear();
    m_OpenWindows.Clear();
    GameObjectVisitor.RemoveAllChildren(UIRoot.Instance.m_Level.gameObject);
    GameObjectVisitor.RemoveAllChildren(UIRoot.Instance.m_Top.gameObject);
    GameManager.Instance.TryToQuit = false;
  }

  /// <summary>
  /// Removes everything ClearPopUpWindows removes, plus the guide, loading, effect and message box
  /// layers.
  /// </summary>
  public void ClearAllWindows()
  {
    ClearPopUpWindows();
    m_OpenWindows.Clear();
    GameObjectVisitor.RemoveAllChildren(UIRoot.Instance.m_Guide.gameObject);
    GameObjectVisitor.RemoveAllChildren(UIRoot.Instance.m_Loading.gameObject);
    GameObjectVisitor.RemoveAllChildren(UIRoot.Instance.m_Effect.gameObject);

    // Message boxes opened with destroyOnLoad false carry DontAutoDestroy and survive; children
    // without a UIMsgBox are destroyed. Unity defers Destroy to the end of the frame, so
    // destroying children does not disturb this transform loop.
    foreach(Transform tf in UIRoot.Instance.m_MsgBox.transform)
    {
      UIMsgBox ui = tf.GetComponent<UIMsgBox>();
      if(ui == null || !ui.DontAutoDestroy)
      {
        UnityEngine.Object.Destroy(tf.gameObject);
      }
    }
  }

  /// <summary>
  /// forceOpen skips the duplicate check but still adds the name, so the list then holds it twice.
  /// List.Remove drops one entry per close, so after two forced opens and one close,
  /// IsPopWindowOpening still returns true for that name.
  /// </summary>
  public void OpenPopWindow(string name, Action<UIPopWindow> onLoaded = null, object args = null, Action callBack = null, bool forceOpen=false)
  {
    if (!forceOpen && IsPopWindowOpening(name))
    {
      Debug.LogFormat("!!!!!!!!!{0} window is opened", name);
      return;
    }
    // The name is recorded before the asynchronous load starts, so a second request for the same
    // window while it is still loading is rejected. A failed load lets it go again.
    m_OpenWindows.Add(name);

    LoadWindow(name, (obj) =>
    {
      if (obj != null)
      {
        var window = obj.GetComponent<UIPopWindow>();
        if (window != null)
        {
          // The GameObject takes the requested name because ClosePopWindow and CloseTopWindow
          // remove the m_OpenWindows entry by window.name.
          window.name     = name;
          window.m_CallBack = callBack;
          window.Open(args);
          UIRoot.Instance.AddChildToPopNode(window.transform);
          // Open activated the object while storing args; it is deactivated again because it must
          // stay hidden until a hide end promotes it and calls Show.
          obj.SetActive(false);
          m_ToPopWindows.Push(window);
          // onLoaded runs while the window is still inactive and pending, before Show and OnOpened
          // have run.
          if (onLoaded != null)
          {
            onLoaded(window);
          }
          HideTopWindow();
        }
        else
        {
          Debug.LogErrorFormat("Error: UIPopWindow component NOT found! [{0}]", name);
          UnityEngine.Object.Destroy(obj);
          m_OpenWindows.Remove(name);
        }
      }
      else
      {
        m_OpenWindows.Remove(name);
      }
    });
  }

  /// <summary>
  /// Queues an object already in hand the same way as the name-based overload, but adds nothing to
  /// m_OpenWindows and keeps the object's own name, so IsPopWindowOpening does not guard against
  /// opening it twice.
  /// </summary>
  public void OpenPopWindow(GameObject obj, object args = null, Action callBack=null)
  {
    var window = obj.GetComponent<UIPopWindow>();
    if(window != null)
    {
      window.m_CallBack = callBack;
      window.Open(args);
      UIRoot.Instance.AddChildToPopNode(window.transform);
      obj.SetActive(false);
      m_ToPopWindows.Push(window);
      HideTopWindow();
    }
  }


  /// <summary>
  /// Guide windows bypass the pop stack and go straight onto the guide layer. onLoaded receives
  /// null when the loaded object is null or lacks UIGuideWindow.
  /// </summary>
  public void OpenGuideWindow(string name, Action<UIGuideWindow> onLoaded = null, object args=null)
  {
    LoadWindow(name, (obj) =>
    {
      UIGuideWindow window = null;
      if (obj != null)
      {
        window = obj.GetComponent<UIGuideWindow>();
        if (window != null)
        {
          window.name = name;
          window.Open(args);
          window.transform.SetParent(UIRoot.Instance.m_Guide, false);
        }
        else
        {
          Debug.LogErrorFormat("Error: UIPopWindow component NOT found! [{0}]", name);
        }
      }

      if (onLoaded != null)
      {
        onLoaded(window);
      }
    });
  }

  /// <summary>
  /// Pop windows queued by OpenPopWindow only reach the stack once the current top window has
  /// finished hiding. With no top window, or an inactive one, there is no hide animation to wait
  /// for, so the queue is flushed at once as the top window's hide end.
  /// </summary>
  private void HideTopWindow()
  {
    if (m_TopPopWindow == null || !m_TopPopWindow.gameObject.activeSelf)
    {
      OnPopWindowHideEnded(m_TopPopWindow);
    }
    else
    {
      m_TopPopWindow.Hide();
    }
  }

  /// <summary>
  /// Acts only when the window passed in is the current top; null matches null, which HideTopWindow
  /// relies on, and a hide end from any other window is ignored. Every pending window is moved onto
  /// the stack and only the new StackPeek entry is shown. Example: with A on top hiding while B and
  /// C load, both B and C move onto the stack, but only the one StackPeek returns appears.
  /// </summary>
  public void OnPopWindowHideEnded(UIPopWindow window)
  {
    if (window == m_TopPopWindow)
    {
      m_TopPopWindow = null;

      for (var i = 0; i < m_ToPopWindows.Count; i++)
      {
        m_PopUpWindows.Push(m_ToPopWindows[i]);
      }
      m_ToPopWindows.Clear();

      if (m_PopUpWindows.Count > 0)
      {
        m_TopPopWindow = m_PopUpWindows.StackPeek();
        m_TopPopWindow.Show();
      }
    }
  }

  /// <summary>
  /// Called by UIPopWindow.OnHideBack once a closing window has finished. The window is released
  /// only if it is on the stack, and if it was the top, the hide-end path promotes pending windows
  /// and shows the next one.
  /// </summary>
  public void ClosePopWindow(UIPopWindow window)
  {
    if (m_OpenWindows.Contains(window.name))
    {
      m_OpenWindows.Remove(window.name);
    }
    if (m_PopUpWindows.Contains(window))
    {
      m_PopUpWindows.Remove(window);
      window.Release();
    }
    if (window == m_TopPopWindow)
    {
      OnPopWindowHideEnded(window);
    }
  }

  /// <summary>
  /// Releases the top window directly instead of going through UIPopWindow.Close, then shows the
  /// next StackPeek entry. Unlike OnPopWindowHideEnded, it does not move pending windows out of
  /// m_ToPopWindows.
  /// </summary>
  public void CloseTopWindow()
  {
    if (m_TopPopWindow != null)
    {
        m_OpenWindows.Remove(m_TopPopWindow.name);
        m_TopPopWindow.Release();
        m_PopUpWindows.Remove(m_TopPopWindow);
        m_TopPopWindow = null;
    }
    if (m_PopUpWindows.Count > 0)
    {
        m_TopPopWindow = m_PopUpWindows.StackPeek();
        m_TopPopWindow.Show();
    }
  }

  public UIPopWindow GetTopPopWindow()
  {
    return m_TopPopWindow;
  }

  /// <summary>
  /// True from a name-based OpenPopWindow request, through loading and waiting in the pending list,
  /// until the window is closed.
  /// </summary>
  public bool IsPopWindowOpening(string name)
  {
    return m_OpenWindows.Contains(name);
  }

  /// <summary>
  /// Every window in this class loads through here, and each callback treats a null object as a
  /// failed load.
  /// </summary>
  private void LoadWindow(string name, Action<GameObject> onLoaded)
  {
      ResourceManager.LoadUI(name, onLoaded);
  }

  /// <summary>
  /// Level windows skip the pop stack: they are opened, shown and parented to the level layer as
  /// soon as they load. The object is parented even without a UITopWindow component, and onLoaded
  /// then receives null.
  /// </summary>
  public void OpenLevelWindow(string name, Action<UITopWindow> onLoaded=null, object args=null)
  {
    UITopWindow window = null;
    LoadWindow(name, obj =>
    {
      if (obj != null)
      {
        window = obj.GetComponent<UITopWindow>();
        if (window != null)
        {
          window.Open(args);
          window.Show();
        }
        obj.transform.SetParent(UIRoot.Instance.m_Level, false);
      }

      if (onLoaded != null)
      {
        onLoaded(window);
      }
    });
  }

  public void OpenLevelWindow(GameObject obj, object args=null)
  {
    var window = obj.GetComponent<UITopWindow>();
    if (window != null)
    {
      window.Open(args);
      window.Show();
    }
    obj.transform.SetParent(UIRoot.Instance.m_Level, false);
  }

  /// <summary>
  /// Same as OpenLevelWindow but on the top layer. onLoaded receives the GameObject itself, which
  /// is null when the load failed.
  /// </summary>
  public void OpenTopWindow(string name, Action<GameObject> onLoaded = null, object args = null)
  {
    UITopWindow window = null;
    LoadWindow(name, obj =>
    {
      if (obj != null)
      {
        window = obj.GetComponent<UITopWindow>();
        if (window != null)
        {
          window.Open(args);
          window.Show();
        }
        obj.transform.SetParent(UIRoot.Instance.m_Top, false);
      }

      if (onLoaded != null)
      {
        onLoaded(obj);
      }
    });
  }

  public void OpenTopWindow(GameObject obj, object args=null)
  {
    var window = obj.GetComponent<UITopWindow>();
    if (window != null)
    {
      window.Open(args);
      window.Show();
    }
    obj.transform.SetParent(UIRoot.Instance.m_Top, false);
  }

  /// <summary>
  /// Resolves both keys through LanguageManager and shows a single-button box whose button text is
  /// passed unchanged.
  /// </summary>
  public void ShowMsgBoxByKey(EnumTextKey contentKey, EnumTextKey buttonKey, UIMsgBox.CloseEvent onCloseEvent = null, bool autoClose = true, bool destroyOnLoad = true)
  {
    string content = LanguageManager.instance.GetStringByKey(contentKey);
    string btnText = LanguageManager.instance.GetStringByKey(buttonKey);
    ShowMsgBox(content, btnText, onCloseEvent, autoClose, destroyOnLoad);
  }

  public void ShowMsgBoxByKey(EnumTextKey contentKey, EnumTextKey okButtonKey, EnumTextKey cancelButtonKey, UIMsgBox.CloseEvent onCloseEvent = null, bool autoClose = true, bool destroyOnLoad = true)
  {
    string content = LanguageManager.instance.GetStringByKey(contentKey);
    // Both button labels travel in one string joined by '|': labels OK and Cancel become
    // "OK|Cancel".
    string btnText = string.Format("{0}|{1}",LanguageManager.instance.GetStringByKey(okButtonKey), LanguageManager.instance.GetStringByKey(cancelButtonKey));
    ShowMsgBox(content, btnText, onCloseEvent, autoClose, destroyOnLoad);
  }

  public void ShowMsgBoxByKey(EnumTextKey titleKey, EnumTextKey contentKey, EnumTextKey okButtonKey, EnumTextKey cancelButtonKey, UIMsgBox.CloseEvent onCloseEvent = null, bool autoClose = true, bool destroyOnLoad = true)
  {
    string title = LanguageManager.instance.GetStringByKey(titleKey);
    string content = LanguageManager.instance.GetStringByKey(contentKey);
    string btnText = string.Format("{0}|{1}",LanguageManager.instance.GetStringByKey(okButtonKey), LanguageManager.instance.GetStringByKey(cancelButtonKey));
    ShowMsgBox(content, btnText, onCloseEvent, autoClose, destroyOnLoad, title);
  }

  /// <summary>
  /// Message boxes are tracked in no list; they go onto the message box layer, and ClearAllWindows
  /// removes them unless destroyOnLoad was false, which sets DontAutoDestroy. If the load fails or
  /// the prefab lacks UIMsgBox, nothing is shown and onCloseEvent is never subscribed.
  /// </summary>
  public void ShowMsgBox(string content, string btnText, UIMsgBox.CloseEvent onCloseEvent = null, bool autoClose = true, bool destroyOnLoad = true, string title = null)
  {
    UIMsgBox window = null;
    LoadWindow("Common/Prefabs/common_notice", (obj) =>
    {
      if (obj != null)
      {
        window = obj.GetComponent<UIMsgBox>();
        if (window != null)
        {
          window.DontAutoDestroy = !destroyOnLoad;
          var arg = new UIMsgBox.UIMsgBoxArg()
          {
            title = title,
            content = content,
            btnText = btnText,
            autoClose = autoClose
          };
          window.Open(arg);
          window.Show();
          if(onCloseEvent != null)
          {
            window.OnCloseEvent += onCloseEvent;
          }
          UIRoot.Instance.AddChildToMsgNode(window.transform);
        }
      }
    });
  }

  public void ShowTextureMsgBox(Sprite sprite, int num, int propsType, string content, string btnText, Action callBack = null, bool showContent=false, bool useSpriteNativeSize = true)
  {
    UITextureMsgBox window = null;
    LoadWindow("Common/Prefabs/Get_common", (obj) =>
    {
      if (obj != null)
      {
        window = obj.GetComponent<UITextureMsgBox>();
        if (window != null)
        {
          // propsType is passed on as the argument's propsId.
          var arg = new UITextureMsgBox.UITextureMsgBoxArg()
          {
            content = content,
            btnText = btnText,
            sprite = sprite,
            num = num,
            propsId = propsType,
            showContent = showContent,
            useIconNativeSize = useSpriteNativeSize
          };
          window.m_CallBack = callBack;
          window.Open(arg);
          window.Show();
          UIRoot.Instance.AddChildToMsgNode(window.transform);
        }
      }
    });
  }

  public void ShowMsgBoxWithTexture(Sprite sprite, int num, string content, string btnText, string title=null, Action callBack = null)
  {
    UIMsgBoxWithTexture window = null;
    LoadWindow("Common/Prefabs/common_notice_image", (obj) =>
    {
      if (obj != null)
      {
        window = obj.GetComponent<UIMsgBoxWithTexture>();
        if (window != null)
        {
          // Unlike ShowMsgBox, this box is parented to the message layer before Open and Show run.
          UIRoot.Instance.AddChildToMsgNode(window.transform);
          var arg = new UIMsgBoxWithTexture.UIMsgBoxWithTextureArg()
          {
            title =title,
            content = content,
            btnText = btnText,
            sprite = sprite,
            num = num
          };
          window.m_CallBack = callBack;
          window.Open(arg);
          window.Show();
        }
      }
    });
  }

  public void ShowNetworkMsgBox(EnumTextKey content, EnumTextKey btnText, EnumTextKey title, Action callback = null)
  {
    // Resolves the three keys with L() and forwards them to the string overload.
    ShowNetworkMsgBox(content.L(), btnText.L(), title.L(), callback);
  }

  public void ShowNetworkMsgBox(string content, string btnText, string title = null, Action callback = null)
  {
    UINetworkMsgBox window = null;
    LoadWindow("Common/Prefabs/common_offline", (obj) =>
    {
      if (obj != null)
      {
        window = obj.GetComponent<UINetworkMsgBox>();
        if (window != null)
        {
          UIRoot.Instance.AddChildToMsgNode(window.transform);
          // Reuses UIMsgBoxArg and leaves autoClose unset here.
          var arg = new UIMsgBox.UIMsgBoxArg()
          {
            title =title,
            content = content,
            btnText = btnText
          };
          window.m_CallBack = callback;
          window.Open(arg);
          window.Show();
        }
      }
    });
  }

  /// <summary>
  /// The props are credited through CurrencyManager before the reward window is requested, so the
  /// grant happens even if the window fails to load. An empty list credits nothing but still shows
  /// the window.
  /// </summary>
  public void ShowBoxRewardMsgBox(List<Props> propsList, string reason, UIShowBoxRewards.UIShowBoxType boxType, Action callback=null)
  {
    for(int i=0; i < propsList.Count; ++i)
    {
        CurrencyManager.Instance.IncProps(propsList[i].id, propsList[i].amount, reason);
    }

    var reward = new UIShowBoxRewards.UIShowBoxRewardsArgs()
    {
        type = boxType,
        props = propsList
    };
    ShowPageOnMsgBoxNode("Common/Prefabs/common_open_box", null, reward, callback);
  }

  /// <summary>
  /// Shows a UIPopWindow at once on the message box layer instead of through the pop queue. Such a
  /// window is never in m_PopUpWindows or m_TopPopWindow, so when it hides, OnPopWindowHideEnded
  /// ignores it, and when it closes, ClosePopWindow finds nothing on the stack to release.
  /// </summary>
  public void ShowPageOnMsgBoxNode(string name, Action<UIPopWindow> onLoaded = null, object args = null, Action callBack=null)
  {
    LoadWindow(name, (obj) =>
    {
      if (obj != null)
      {
        var window = obj.GetComponent<UIPopWindow>();
        if (window != null)
        {
          window.name     = name;
          window.m_CallBack = callBack;
          window.Open(args);
          window.Show();
          UIRoot.Instance.AddChildToMsgNode(window.transform);
          if (onLoaded != null)
          {
            onLoaded(window);
          }
        }
        else
        {
          Debug.LogErrorFormat("Error: ShowPageOnMsgBoxNode component NOT found! [{0}]", name);
          UnityEngine.Object.Destroy(obj);
        }
      }
    });
  }

  /// <summary>
  /// Sub windows are shown as soon as they load and attached through
  /// UIRoot.AddChildToCurrentPopNode rather than the pop queue; a prefab without UISubPopWindow is
  /// destroyed.
  /// </summary>
  public void ShowSubPopWindow(string name, Action<UISubPopWindow> onLoaded = null, object args = null, Action callBack = null)
  {
    LoadWindow(name, (obj) =>
    {
      if (obj != null)
      {
        var window = obj.GetComponent<UISubPopWindow>();
        if (window != null)
        {
          window.name = name;
          window.m_CallBack = callBack;
          window.Open(args);
          window.Show();
          UIRoot.Instance.AddChildToCurrentPopNode(window);
          if (onLoaded != null)
          {
            onLoaded(window);
          }
        }
        else
        {
          Debug.LogErrorFormat("Error: ShowSubPopWindow component NOT found! [{0}]", name);
          UnityEngine.Object.Destroy(obj);
        }
      }
    });
  }

  public void ShowIndicator()
  {
    // Reference-counted spinner: the first call counts itself before loading. If HideIndicator
    // brings the count back to 0 before the load finishes, or an earlier load already placed a
    // spinner, the loaded object is destroyed instead of shown. Example: Show, Show, Hide leaves
    // the count at 1 and the spinner stays; a second Hide destroys it.
    if(m_IndicatorWindow == null && m_IndicatorShowCount == 0)
    {
      m_IndicatorShowCount++;
      LoadWindow("loading/Prefabs/indicator_spin", (obj) =>
      {
        if (obj != null)
        {
          if(m_IndicatorShowCount > 0 && m_IndicatorWindow == null)
          {
            m_IndicatorWindow = obj.GetComponent<ProgressIndicatorController>();
            m_IndicatorWindow.transform.SetParent(UIRoot.Instance.m_Loading, false);
          }
          else
          {
            UnityEngine.Object.Destroy(obj);
          }
        }
      });
    }else{
      m_IndicatorShowCount++;
    }
  }

  public void HideIndicator()
  {
    m_IndicatorShowCount--;
    // The clamp keeps unmatched hides from banking credit: Hide, Hide, Show leaves the count at 1
    // and loads the spinner, whereas a count of -1 would send that Show into the else branch,
    // raising the count only to 0 without loading anything.
    if( m_IndicatorShowCount < 0)
    {
      m_IndicatorShowCount = 0;
    }
    if(m_IndicatorWindow != null && m_IndicatorShowCount == 0)
    {
      UnityEngine.Object.Destroy(m_IndicatorWindow.gameObject);
      m_IndicatorWindow = null;
    }
  }
}
