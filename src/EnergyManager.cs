/*
 * Reads and raises the energy count in the save, and checks whether the unlimited-energy buff is
 * still running.
 */
using CK.Slots;

/// <summary>
/// The player's energy (storage.currency.sc.energy) and the unlimited-energy buff
/// (storage.activity.energyBuff.endTime).
/// </summary>
public class EnergyManager
{
  public int GetEnergy()
  {
    return SingletonPersistent<StorageManager>.Instance.GetStorage().currency.sc.energy;
  }

  public bool IsEnergyUnlimit()
  {
    // Strictly greater: once StableLocalTime reaches the end time, the buff counts as over.
    return SingletonPersistent<StorageManager>.Instance.GetStorage().activity.energyBuff.endTime > TimeUtil.StableLocalTime;
  }

  public void AddEnergy(int amount)
  {
    SingletonPersistent<StorageManager>.Instance.GetStorage().currency.sc.energy += amount;
  }
}
