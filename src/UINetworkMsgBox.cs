/// <summary>
/// The network message box (Common/Prefabs/common_offline): a UIMsgBox whose button closes it and then
/// runs m_CallBack.
/// </summary>
public class UINetworkMsgBox : UIMsgBox
{
}
