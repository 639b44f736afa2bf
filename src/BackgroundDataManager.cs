using CK.Slots;

/// <summary>
/// What the level scene leaves for the lobby: whether the last level was a bonus stage and how it
/// ended. Whoever plays a level sets them.
/// </summary>
public class BackgroundDataManager
{
  public bool IsBonusLevel { get; set; }

  public LevelResult PreLevelResult { get; set; }

  /// <summary>
  /// Forgets which upgrades the player has already seen as new.
  /// </summary>
  public void ClearNewUpgradeData()
  {
    SingletonPersistent<StorageManager>.Instance.GetStorage().newUpgrade.readNewUpgrades = string.Empty;
  }
}
