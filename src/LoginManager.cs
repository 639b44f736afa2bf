using UnityEngine;

public class LoginManager
{
  /// <summary>
  /// True when the device has no network; then, if notify, the network box says so.
  /// </summary>
  public bool CheckNetAndNotifyOffline(LoginStatus status, bool notify)
  {
    if (Application.internetReachability != NetworkReachability.NotReachable)
    {
      return false;
    }
    if (notify)
    {
      UIManager.Instance.ShowNetworkMsgBox(EnumTextKey.UI_network_offline, EnumTextKey.UI_common_ok, EnumTextKey.UI_network_error);
    }
    return true;
  }
}
