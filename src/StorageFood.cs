/*
 * Saves a food's id and level under the shared record protocol. Each setter marks its own flag
 * plus the record flag, and the flag members fold both field flags into the record's. ToJsonLite
 * writes key.id and key.lv separately, so changing only lv sends only that field. ToJson always
 * writes both fields, and Parse assigns them without marking.
 */
using SimpleJSON;

/// <summary>
/// One food's level on a map (StorageMap.foods), in the pattern of StorageContent: id and lv, each with
/// its own dirty flag. The level starts at 1, so a record without "lv" loads as level 1.
/// </summary>
public class StorageFood : StorageItem
{
  protected bool isFirstCreated;

  private int _id;
  protected StorageDirtyFlag idFlag = new StorageDirtyFlag();

  private int _lv = 1;
  protected StorageDirtyFlag lvFlag = new StorageDirtyFlag();

  public StorageFood()
  {
  }

  public StorageFood(bool firstCreate)
  {
    isFirstCreated = firstCreate;
  }

  public int id
  {
    get { return _id; }
    set
    {
      if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { idFlag.isDirty = true; IsDirty = true; }
      _id = value;
    }
  }

  public int lv
  {
    get { return _lv; }
    set
    {
      if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { lvFlag.isDirty = true; IsDirty = true; }
      _lv = value;
    }
  }

  public override bool IsDirty
  {
    get { return flag.isDirty || idFlag.isDirty || lvFlag.isDirty; }
    set { flag.isDirty = value; }
  }

  public override bool IsAutoDirty
  {
    get { return flag.isAutoDirty || idFlag.isAutoDirty || lvFlag.isAutoDirty; }
    // Setting this writes all three flags, so false clears every auto mark.
    set
    {
      flag.isAutoDirty = value;
      idFlag.isAutoDirty = value;
      lvFlag.isAutoDirty = value;
    }
  }

  public override void MergeDirty()
  {
    base.MergeDirty();
    idFlag.Merge();
    lvFlag.Merge();
  }

  /// <summary>
  /// Clears the marks that ToJsonLite reads to choose fields, keeping them for MergeDirty.
  /// </summary>
  public override void CacheAndResetDirty()
  {
    base.CacheAndResetDirty();
    idFlag.CacheAndReset();
    lvFlag.CacheAndReset();
  }

  public void ToJsonLite(string key, JSONNode N)
  {
    if (isFirstCreated)
    {
      isFirstCreated = false;
      N[key] = ToJson();
      return;
    }
    if (idFlag.isDirty) { N[string.Format("{0}.{1}", key, "id")] = id; }
    // Example: key "f" with lv raised to 3 writes only N["f.lv"] = 3.
    if (lvFlag.isDirty) { N[string.Format("{0}.{1}", key, "lv")] = lv; }
  }

  public JSONNode ToJson()
  {
    var N = new JSONObject();
    N["id"] = id;
    N["lv"] = lv;
    return N;
  }

  public static StorageFood Parse(JSONNode N)
  {
    var ret = new StorageFood();
    if (N["id"] != null) { ret._id = N["id"].AsInt; }
    // An absent lv keeps 1, while a present one is taken as is, even 0.
    if (N["lv"] != null) { ret._lv = N["lv"].AsInt; }
    return ret;
  }
}
