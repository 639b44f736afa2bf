/// <summary>
/// A window of the level or top layer (UIManager.OpenLevelWindow / OpenTopWindow).
/// </summary>
public class UITopWindow : UIBase
{
}
