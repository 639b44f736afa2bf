using UnityEngine.UI;

/// <summary>
/// A window of the level or top layer (UIManager.OpenLevelWindow / OpenTopWindow).
/// It shows its argument in its text.
/// </summary>
public class UITopWindow : UIBase
{
  public Text m_Text;

  protected override void OnOpened(object arg)
  {
    base.OnOpened(arg);
    m_Text.text = arg != null ? arg.ToString() : string.Empty;
  }
}
