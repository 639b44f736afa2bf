/*
 * Saves one timestamp under the same dirty-flag protocol as the other records. The endTime setter
 * marks its field flag. ToJsonLite writes key.endTime only while that flag is marked, or writes
 * the whole object on a first-created record's first call. Parse reads the field directly, so
 * loading marks nothing.
 */
using SimpleJSON;

/// <summary>
/// Unlimited energy (StorageActivity.energyBuff): endTime, the StableLocalTime second it ends.
/// </summary>
public class StorageEnergyBuff : StorageItem
{
  protected bool isFirstCreated;

  private int _endTime;
  protected StorageDirtyFlag endTimeFlag = new StorageDirtyFlag();

  public StorageEnergyBuff()
  {
  }

  public StorageEnergyBuff(bool firstCreate)
  {
    isFirstCreated = firstCreate;
  }

  public int endTime
  {
    get { return _endTime; }
    set
    {
      if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { endTimeFlag.isDirty = true; IsDirty = true; }
      _endTime = value;
    }
  }

  /// <summary>
  /// Setting this touches only the record flag; the getter also reports the endTime mark.
  /// </summary>
  public override bool IsDirty
  {
    get { return flag.isDirty || endTimeFlag.isDirty; }
    set { flag.isDirty = value; }
  }

  public override bool IsAutoDirty
  {
    get { return flag.isAutoDirty || endTimeFlag.isAutoDirty; }
    set
    {
      flag.isAutoDirty = value;
      endTimeFlag.isAutoDirty = value;
    }
  }

  public override void MergeDirty()
  {
    base.MergeDirty();
    endTimeFlag.Merge();
  }

  public override void CacheAndResetDirty()
  {
    base.CacheAndResetDirty();
    endTimeFlag.CacheAndReset();
  }

  public void ToJsonLite(string key, JSONNode N)
  {
    if (isFirstCreated)
    {
      isFirstCreated = false;
      N[key] = ToJson();
      return;
    }
    // Example: key "buff" with endTime set to 1000 writes N["buff.endTime"] = 1000.
    if (endTimeFlag.isDirty) { N[string.Format("{0}.{1}", key, "endTime")] = endTime; }
  }

  public JSONNode ToJson()
  {
    var N = new JSONObject();
    N["endTime"] = endTime;
    return N;
  }

  public static StorageEnergyBuff Parse(JSONNode N)
  {
    var ret = new StorageEnergyBuff();
    // Without "endTime", the buff loads as 0.
    if (N["endTime"] != null) { ret._endTime = N["endTime"].AsInt; }
    return ret;
  }
}
