/*
 * Base pop-up window driven by UIManager: Open stores the argument and activates the object, and
 * Show fires the animator's open trigger and runs OnShow and OnOpened. Hide and Close both end in
 * OnHideBack, which runs at once without an animator; with one, it runs only when something calls
 * the public OnHideBack after the hide trigger. OnHideBack then reports to UIManager through
 * ClosePopWindow when closing or OnPopWindowHideEnded when only hiding. Sub windows registered
 * with AddSubWindow are hidden and closed along with it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIPopWindow : UIBase
{
  public Button BtnClose;

  public object m_OpenArg;
  public Action m_CallBack;

  /// <summary>
  /// Set once by Close and never cleared here, so a second Close is ignored and every later
  /// OnHideBack takes the close path.
  /// </summary>
  protected bool m_IsClose;
  protected bool m_IsHiding;
  private bool m_IsShowOver;

  public bool CanCloseByMask = true;
  private List<UISubPopWindow> m_SubPopWindows = new List<UISubPopWindow>();

  protected override UIBase.UIType GetUIType()
  {
      return UIBase.UIType.PopWindow;
  }

  protected void OnEnable()
  {
    if (BtnClose != null)
    {
      // The listener is added on each activation and removed on deactivation, so the manager's
      // deactivate-then-show cycle leaves one OnBtnClose handler.
      BtnClose.onClick.AddListener(OnBtnClose);
    }
  }

  protected virtual void OnDisable()
  {
    if (BtnClose != null)
    {
      BtnClose.onClick.RemoveAllListeners();
    }
  }

  protected virtual void OnBtnClose()
  {
    SingletonPersistent<SoundManager>.Instance.PlayEffectMusic(EnumAudioKey.snd_BtnClose);
    Close();
  }

  public sealed override void Open(object arg = null)
  {
    m_OpenArg = arg;
    if (!gameObject.activeSelf)
      gameObject.SetActive(true);
  }

  public sealed override void Show()
  {
    if (!gameObject.activeSelf)
      gameObject.SetActive(true);
    if (m_Animator != null)
    {
      // A pending hide trigger is cleared so it cannot fire after open, and the hide counts as
      // ended so a later Hide runs. Update(0) applies the new state this frame.
      m_IsHiding = false;
      m_Animator.ResetTrigger("hide");
      m_Animator.SetTrigger("open");
      m_Animator.Update(0);
    }
    OnShow();
    OnOpened(m_OpenArg);
  }

  protected override void OnOpened(object arg)
  {
    base.OnOpened(arg);
    if(m_SubPopWindows.Count > 0)
    {
      for(int i=0; i < m_SubPopWindows.Count; ++i)
      {
        if(m_SubPopWindows[i].IsActive)
        {
          m_SubPopWindows[i].Show();
        }
      }
      UIRoot.Instance.SetMaskToCurrentPopNode(this);
    }
  }

  public sealed override void Hide()
  {
    // A Close during a running hide returns here and relies on that hide's OnHideBack, which then
    // sees m_IsClose and takes the close path.
    if(m_IsHiding) return;
    OnHide();
    for(int i=0; i < m_SubPopWindows.Count; ++i)
    {
      m_SubPopWindows[i].gameObject.SetActive(false);
    }

    if (m_Animator!=null && gameObject.activeSelf)
    {
      m_IsHiding = true;
      m_Animator.ResetTrigger("open");
      m_Animator.SetTrigger("hide");
    }
    else
    {
      OnHideBack();
    }
  }

  public sealed override void Close()
  {
    if (m_IsClose) return;
    m_IsClose = true;
    OnClosed();
    if (gameObject.activeSelf && m_Animator!=null)
    {
      Hide();
    }
    else
    {
      OnHideBack();
    }
  }

  public virtual void OnHideBack()
  {
    m_IsHiding = false;
    m_IsShowOver = false;
    if (m_IsClose)
    {
      // The manager is told first, so the next window is already promoted by the time sub windows
      // close and m_CallBack runs.
      UIManager.Instance.ClosePopWindow(this);
      for(int i=0; i < m_SubPopWindows.Count; ++i)
      {
        m_SubPopWindows[i].Close();
      }

      if(m_CallBack != null)
      {
        m_CallBack();
      }
    }
    else
    {
      if (gameObject.activeSelf)
      {
        gameObject.SetActive(false);
      }
      UIManager.Instance.OnPopWindowHideEnded(this);
    }
  }

  protected override void OnShow()
  {
    base.OnShow();
    SingletonPersistent<SoundManager>.Instance.PlayEffectMusic(EnumAudioKey.snd_PanelIn);
  }

  public virtual void OnShowOver()
  {
    m_IsShowOver = true;
  }

  protected override void OnHide()
  {
    base.OnHide();
    SingletonPersistent<SoundManager>.Instance.PlayEffectMusic(EnumAudioKey.snd_PanelOut);
  }

  public void AddSubWindow(UISubPopWindow window)
  {
    m_SubPopWindows.Add(window);
    window.SetParent(this);
  }

  public void RemoveSubWindow(UISubPopWindow window)
  {
    if(m_SubPopWindows.Contains(window))
    {
      m_SubPopWindows.Remove(window);
    }
  }

  public int SubWindowCount()
  {
    return m_SubPopWindows.Count;
  }

  public List<UISubPopWindow> GetSubWindows()
  {
    return m_SubPopWindows;
  }

  public bool IsShowOver()
  {
    return m_IsShowOver;
  }
}
