using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pop window shown inside another pop window (UIRoot.AddChildToCurrentPopNode). It is hidden and
/// shown again with its parent, closed with it, and leaves it once closed.
/// </summary>
public class UISubPopWindow : UIStandaloneWindow
{
  public Text m_Text;

  private UIPopWindow m_Parent;

  /// <summary>
  /// Still open: the parent shows it again when the parent is shown.
  /// </summary>
  public bool IsActive
  {
    get { return !m_IsClose; }
  }

  public void SetParent(UIPopWindow parent)
  {
    m_Parent = parent;
  }

  /// <summary>
  /// Shows its argument (a help page's topic, say) in its text.
  /// </summary>
  protected override void OnOpened(object arg)
  {
    base.OnOpened(arg);
    m_Text.text = arg != null ? arg.ToString() : string.Empty;
  }

  /// <summary>
  /// Leaves the parent once destroyed at the end of the frame, so a parent closing its sub windows
  /// one by one does not see its list shrink under it.
  /// </summary>
  private void OnDestroy()
  {
    if (m_Parent != null)
    {
      m_Parent.RemoveSubWindow(this);
    }
  }
}
