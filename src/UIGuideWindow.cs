/// <summary>
/// A window of the guide layer (UIManager.OpenGuideWindow).
/// </summary>
public class UIGuideWindow : UIBase
{
}
