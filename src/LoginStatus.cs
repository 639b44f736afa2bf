/// <summary>
/// Login state for CheckNetAndNotifyOffline; OfflineNoNet is its only value.
/// </summary>
public enum LoginStatus
{
  OfflineNoNet,
}
