/*
 * Saves the energy count under the shared record protocol. The setter marks the energy flag and
 * the record flag. ToJsonLite sends key.energy only while that mark is set, or the whole object on
 * a first-created record's first call. Parse loads the value without marking it.
 */
using SimpleJSON;

/// <summary>
/// Currencies counted apart from gems (StorageCurrency.sc): the player's energy.
/// </summary>
public class StorageSubCurrency : StorageItem
{
  protected bool isFirstCreated;

  private int _energy;
  protected StorageDirtyFlag energyFlag = new StorageDirtyFlag();

  public StorageSubCurrency()
  {
  }

  public StorageSubCurrency(bool firstCreate)
  {
    isFirstCreated = firstCreate;
  }

  public int energy
  {
    get { return _energy; }
    set
    {
      // Any assignment marks, even of an unchanged value. With either switch off, the value is
      // stored unmarked.
      if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { energyFlag.isDirty = true; IsDirty = true; }
      _energy = value;
    }
  }

  public override bool IsDirty
  {
    get { return flag.isDirty || energyFlag.isDirty; }
    set { flag.isDirty = value; }
  }

  public override bool IsAutoDirty
  {
    get { return flag.isAutoDirty || energyFlag.isAutoDirty; }
    set
    {
      flag.isAutoDirty = value;
      energyFlag.isAutoDirty = value;
    }
  }

  public override void MergeDirty()
  {
    base.MergeDirty();
    energyFlag.Merge();
  }

  public override void CacheAndResetDirty()
  {
    base.CacheAndResetDirty();
    energyFlag.CacheAndReset();
  }

  public void ToJsonLite(string key, JSONNode N)
  {
    if (isFirstCreated)
    {
      isFirstCreated = false;
      N[key] = ToJson();
      return;
    }
    // Example: key "sc" with energy 20 writes N["sc.energy"] = 20.
    if (energyFlag.isDirty) { N[string.Format("{0}.{1}", key, "energy")] = energy; }
  }

  public JSONNode ToJson()
  {
    var N = new JSONObject();
    N["energy"] = energy;
    return N;
  }

  public static StorageSubCurrency Parse(JSONNode N)
  {
    var ret = new StorageSubCurrency();
    // Without "energy", the count loads as 0.
    if (N["energy"] != null) { ret._energy = N["energy"].AsInt; }
    return ret;
  }
}
