/// <summary>
/// A pop window that is not on UIManager's stack (message boxes, reward boxes, sub windows): once closed it
/// releases itself.
/// </summary>
public class UIStandaloneWindow : UIPopWindow
{
  public override void OnHideBack()
  {
    base.OnHideBack();
    if (m_IsClose)
    {
      Release();
    }
  }
}
