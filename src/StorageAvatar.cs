/*
 * Keeps the wardrobe save record and turns it into JSON in two ways. ToJson writes every field.
 * ToJsonLite writes only the fields whose flags are marked, under dotted keys, or else the whole
 * object once after a first-created construction. Each setter marks its field flag and the record
 * flag when both switches are on, while Parse fills the private fields directly, so a loaded
 * record starts unmarked. ToJsonLite reads the isDirty marks, so calling it after
 * CacheAndResetDirty writes no changed fields.
 */
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// The wardrobe (see StorageExtension): owned pieces (avatar id string -> expiry in StableLocalTime seconds,
/// -1 for ever), the like points and when they were last accrued, and the worn clothes, hair and adornments
/// (0 or -1 for clothes and hair means the default piece). owned and adorns are marked only when reassigned
/// and are then written whole.
/// </summary>
public class StorageAvatar : StorageItem
{
  /// <summary>
  /// Set only by the bool constructor and cleared by the first ToJsonLite call, which then writes
  /// the whole record.
  /// </summary>
  protected bool isFirstCreated;

  private Dictionary<string, int> _owned = new Dictionary<string, int>();
  protected StorageDirtyFlag ownedFlag = new StorageDirtyFlag();

  private int _likeTS;
  protected StorageDirtyFlag likeTSFlag = new StorageDirtyFlag();

  private int _like;
  protected StorageDirtyFlag likeFlag = new StorageDirtyFlag();

  private int _clothes;
  protected StorageDirtyFlag clothesFlag = new StorageDirtyFlag();

  private int _hair;
  protected StorageDirtyFlag hairFlag = new StorageDirtyFlag();

  private List<int> _adorns = new List<int>();
  protected StorageDirtyFlag adornsFlag = new StorageDirtyFlag();

  public StorageAvatar()
  {
  }

  public StorageAvatar(bool firstCreate)
  {
    isFirstCreated = firstCreate;
  }

  public Dictionary<string, int> owned
  {
    get { return _owned; }
    set
    {
      // Marks the field flag and, through IsDirty, the record flag, even when the value is
      // unchanged. With either switch off, the value is stored unmarked.
      if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { ownedFlag.isDirty = true; IsDirty = true; }
      _owned = value;
    }
  }

  public int likeTS
  {
    get { return _likeTS; }
    set
    {
      if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { likeTSFlag.isDirty = true; IsDirty = true; }
      _likeTS = value;
    }
  }

  public int like
  {
    get { return _like; }
    set
    {
      if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { likeFlag.isDirty = true; IsDirty = true; }
      _like = value;
    }
  }

  public int clothes
  {
    get { return _clothes; }
    set
    {
      if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { clothesFlag.isDirty = true; IsDirty = true; }
      _clothes = value;
    }
  }

  public int hair
  {
    get { return _hair; }
    set
    {
      if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { hairFlag.isDirty = true; IsDirty = true; }
      _hair = value;
    }
  }

  public List<int> adorns
  {
    get { return _adorns; }
    set
    {
      if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { adornsFlag.isDirty = true; IsDirty = true; }
      _adorns = value;
    }
  }

  public override bool IsDirty
  {
    get
    {
      // True when the record flag or any field flag is marked, so a change to one field makes the
      // whole record dirty.
      return flag.isDirty || ownedFlag.isDirty || likeTSFlag.isDirty || likeFlag.isDirty
        || clothesFlag.isDirty || hairFlag.isDirty || adornsFlag.isDirty;
    }
    // Only the record flag is set here. Setting false leaves the field marks in place, so the
    // getter can stay true.
    set { flag.isDirty = value; }
  }

  public override bool IsAutoDirty
  {
    get
    {
      return flag.isAutoDirty || ownedFlag.isAutoDirty || likeTSFlag.isAutoDirty || likeFlag.isAutoDirty
        || clothesFlag.isAutoDirty || hairFlag.isAutoDirty || adornsFlag.isAutoDirty;
    }
    // Writes every flag, so setting false clears the auto marks of all fields at once.
    set
    {
      flag.isAutoDirty = value;
      ownedFlag.isAutoDirty = value;
      likeTSFlag.isAutoDirty = value;
      likeFlag.isAutoDirty = value;
      clothesFlag.isAutoDirty = value;
      hairFlag.isAutoDirty = value;
      adornsFlag.isAutoDirty = value;
    }
  }

  public override void MergeDirty()
  {
    // Puts back each kept mark. Marks made since the last CacheAndResetDirty stay set either way.
    base.MergeDirty();
    ownedFlag.Merge();
    likeTSFlag.Merge();
    likeFlag.Merge();
    clothesFlag.Merge();
    hairFlag.Merge();
    adornsFlag.Merge();
  }

  public override void CacheAndResetDirty()
  {
    // Keeps and clears isDirty of the record and of each field; isAutoDirty is left as it is.
    base.CacheAndResetDirty();
    ownedFlag.CacheAndReset();
    likeTSFlag.CacheAndReset();
    likeFlag.CacheAndReset();
    clothesFlag.CacheAndReset();
    hairFlag.CacheAndReset();
    adornsFlag.CacheAndReset();
  }

  public void ToJsonLite(string key, JSONNode N)
  {
    // A new record is written whole under key once, whatever the field flags say, and those flags
    // stay as they are.
    if (isFirstCreated)
    {
      isFirstCreated = false;
      N[key] = ToJson();
      return;
    }
    if (ownedFlag.isDirty)
    {
      // Example: key "avatar" gives the flat key "avatar.owned", and the whole dictionary is
      // rewritten under it as a new object.
      string nkey = string.Format("{0}.{1}", key, "owned");
      N[nkey] = new JSONObject();
      foreach (KeyValuePair<string, int> pair in owned)
      {
        N[nkey][pair.Key] = pair.Value;
      }
    }
    // Only changed numbers appear. With key "avatar" and clothes set to 5, N["avatar.clothes"] = 5
    // is written and nothing more.
    if (likeTSFlag.isDirty) { N[string.Format("{0}.{1}", key, "likeTS")] = likeTS; }
    if (likeFlag.isDirty) { N[string.Format("{0}.{1}", key, "like")] = like; }
    if (clothesFlag.isDirty) { N[string.Format("{0}.{1}", key, "clothes")] = clothes; }
    if (hairFlag.isDirty) { N[string.Format("{0}.{1}", key, "hair")] = hair; }
    if (adornsFlag.isDirty)
    {
      string nkey = string.Format("{0}.{1}", key, "adorns");
      N[nkey] = new JSONArray();
      for (int i = 0; i < adorns.Count; i++)
      {
        // Index -1 appends in SimpleJSON, so the adorns keep their list order.
        N[nkey][-1] = adorns[i];
      }
    }
  }

  /// <summary>
  /// Null owned or adorns are left out; empty ones are written as {} and [].
  /// </summary>
  public JSONNode ToJson()
  {
    var N = new JSONObject();
    if (owned != null)
    {
      N["owned"] = new JSONObject();
      foreach (KeyValuePair<string, int> pair in owned)
      {
        N["owned"][pair.Key] = pair.Value;
      }
    }
    N["likeTS"] = likeTS;
    N["like"] = like;
    N["clothes"] = clothes;
    N["hair"] = hair;
    if (adorns != null)
    {
      N["adorns"] = new JSONArray();
      for (int i = 0; i < adorns.Count; i++)
      {
        N["adorns"][-1] = adorns[i];
      }
    }
    return N;
  }

  public static StorageAvatar Parse(JSONNode N)
  {
    var ret = new StorageAvatar();
    // Assigning private fields skips the setters, so parsing marks no flag. Absent keys keep the
    // defaults: an empty owned, empty adorns and zero numbers.
    if (N["owned"] != null)
    {
      ret._owned = new Dictionary<string, int>();
      foreach (KeyValuePair<string, JSONNode> pair in N["owned"])
      {
        if (string.IsNullOrEmpty(pair.Key) || pair.Value == null) { continue; }
        ret._owned[pair.Key] = pair.Value.AsInt;
      }
    }
    if (N["likeTS"] != null) { ret._likeTS = N["likeTS"].AsInt; }
    if (N["like"] != null) { ret._like = N["like"].AsInt; }
    if (N["clothes"] != null) { ret._clothes = N["clothes"].AsInt; }
    if (N["hair"] != null) { ret._hair = N["hair"].AsInt; }
    if (N["adorns"] != null)
    {
      ret._adorns = new List<int>();
      // When adorns is not an array, AsArray gives null and the list stays empty.
      var _N = N["adorns"].AsArray;
      if (_N != null)
      {
        for (int i = 0; i < _N.Count; i++)
        {
          if (_N[i] == null) { continue; }
          ret._adorns.Add(_N[i].AsInt);
        }
      }
    }
    return ret;
  }
}
