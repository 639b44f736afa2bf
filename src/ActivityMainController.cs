using UnityEngine;

/// <summary>
/// The event center: opened with a MainTableActivity, it loads that activity's page under m_PageNode and
/// shows it. Lock is set while the page loads.
/// </summary>
public class ActivityMainController : UIPopWindow
{
  public Transform m_PageNode;

  public bool Lock;

  private ActivityMainSubController m_Page;

  protected override void OnOpened(object arg)
  {
    base.OnOpened(arg);
    if (m_Page != null)
    {
      m_Page.OnShow();
      return;
    }

    MainTableActivity activity = arg as MainTableActivity;
    if (activity == null)
    {
      return;
    }

    Lock = true;
    activity.LoadSubController((ActivityMainSubController page) =>
    {
      Lock = false;
      if (page == null)
      {
        return;
      }
      page.transform.SetParent(m_PageNode, false);
      page.MainController = this;
      m_Page = page;
      m_Page.OnShow();
    });
  }

  protected override void OnHide()
  {
    base.OnHide();
    if (m_Page != null)
    {
      m_Page.OnHide();
    }
  }
}
