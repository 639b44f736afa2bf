using UnityEngine.UI;

/// <summary>
/// A window of the guide layer (UIManager.OpenGuideWindow).
/// It shows its argument in its text.
/// </summary>
public class UIGuideWindow : UIBase
{
  public Text m_Text;

  protected override void OnOpened(object arg)
  {
    base.OnOpened(arg);
    m_Text.text = arg != null ? arg.ToString() : string.Empty;
  }
}
