using System.Collections.Generic;
using CK.Slots;

public class CurrencyManager : Singleton<CurrencyManager>
{
  /// <summary>
  /// Adds amount to the saved prop of that id (a new entry when there is none). The list is assigned
  /// back because only that marks the currency record dirty for the save.
  /// </summary>
  public void IncProps(int id, int amount, string reason)
  {
    StorageCurrency currency = SingletonPersistent<StorageManager>.Instance.GetStorage().currency;
    List<StorageProps> props = currency.prop;
    StorageProps entry = props.Find(p => p.i == id);
    if (entry == null)
    {
      entry = new StorageProps(true) { i = id };
      props.Add(entry);
    }
    entry.n += amount;
    currency.prop = props;
  }
}
