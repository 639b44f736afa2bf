/*
 * Reads and spends the gem count in the save's currency record; each spend writes one analytics
 * line.
 */
using CK.Slots;

/// <summary>
/// The player's gems (storage.currency.pd).
/// </summary>
public class DiamondManager
{
  public int GetDiamond()
  {
    return SingletonPersistent<StorageManager>.Instance.GetStorage().currency.pd;
  }

  public void CostDiamond(int amount, string reason, string extra)
  {
    StorageCurrency currency = SingletonPersistent<StorageManager>.Instance.GetStorage().currency;
    currency.pd -= amount;
    // Logs the amount as a negative number, then the balance left after the cost.
    Singleton<LogMan>.Instance.EventRecord("currency", "diamond", reason, (-amount).ToString(), currency.pd.ToString(), extra);
  }
}
