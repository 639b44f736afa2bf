/// <summary>
/// Holds three ints (s, r and rc), an int list bs and a list of StorageBonusLevelData, and records
/// which of them change so they can be saved as JSON, either whole or in part. Each property setter
/// raises its own field flag and the object flag, but only while both the instance switch and the
/// static dirty switch are on. IsDirty and IsAutoDirty fold those flags together with each lvs
/// element's flags. ToJson writes everything, ToJsonLite writes only flagged values under dotted
/// keys, and Parse rebuilds an object from ToJson's shape without raising any flag. MergeDirty and
/// CacheAndResetDirty pass the same call to the base, to each field flag and to each element.
/// </summary>
public class StorageBonusLevel : StorageItem
{
    /// <summary>
    /// Set only by the bool constructor. The first ToJsonLite call then writes the whole object and
    /// clears this field, so the full dump happens once.
    /// </summary>
    protected bool isFirstCreated = false;
    private int _s;
    protected StorageDirtyFlag sFlag = new StorageDirtyFlag();
    private int _r;
    protected StorageDirtyFlag rFlag = new StorageDirtyFlag();
    /// <summary>
    /// Has no flag of its own. Assigning a new list raises only the object flag, and the elements
    /// track their own changes.
    /// </summary>
    private System.Collections.Generic.List<StorageBonusLevelData> _lvs = new System.Collections.Generic.List<StorageBonusLevelData>();
    private System.Collections.Generic.List<int> _bs = new System.Collections.Generic.List<int>();
    protected StorageDirtyFlag bsFlag = new StorageDirtyFlag();
    private int _rc;
    protected StorageDirtyFlag rcFlag = new StorageDirtyFlag();

    public StorageBonusLevel() { }
    public StorageBonusLevel(bool firstCreate)
    {
        isFirstCreated = firstCreate;
    }
    public int s
    {
        get { return _s; }
        set
        {
            // The flag is raised before the store, and it is raised even when the new value equals
            // the old one.
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { sFlag.isDirty = true; IsDirty = true; }
            _s = value;
        }
    }
    public int r
    {
        get { return _r; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { rFlag.isDirty = true; IsDirty = true; }
            _r = value;
        }
    }
    public System.Collections.Generic.List<StorageBonusLevelData> lvs
    {
        get { return _lvs; }
        set
        {
            // Adding to or removing from the list through the getter raises no flag. Only
            // assigning a new list marks anything, and then only the object flag, not a per-field
            // one.
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { IsDirty = true; }
            _lvs = value;
        }
    }
    public System.Collections.Generic.List<int> bs
    {
        get { return _bs; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { bsFlag.isDirty = true; IsDirty = true; }
            _bs = value;
        }
    }
    public int rc
    {
        get { return _rc; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { rcFlag.isDirty = true; IsDirty = true; }
            _rc = value;
        }
    }

    /// <summary>
    /// True if the object flag, any field flag or any lvs element is dirty. The setter touches only
    /// the object flag, so setting false leaves the field flags and the elements as they were.
    /// </summary>
    public override bool IsDirty
    {
        get
        {
            if (flag.isDirty) return true;
            if (sFlag.isDirty) return true;
            if (rFlag.isDirty) return true;
            if (lvs != null)
            {
                for (int i = 0; i < lvs.Count; i++) if (lvs[i].IsDirty) return true;
            }
            if (bsFlag.isDirty) return true;
            if (rcFlag.isDirty) return true;
            return false;
        }
        set { flag.isDirty = value; }
    }
    public override bool IsAutoDirty
    {
        get
        {
            if (flag.isAutoDirty) return true;
            if (sFlag.isAutoDirty) return true;
            if (rFlag.isAutoDirty) return true;
            if (lvs != null)
            {
                for (int i = 0; i < lvs.Count; i++) if (lvs[i].IsAutoDirty) return true;
            }
            if (bsFlag.isAutoDirty) return true;
            if (rcFlag.isAutoDirty) return true;
            return false;
        }
        // Unlike IsDirty, this setter pushes the value down to every field flag and every current
        // lvs element. Elements added later keep their own value.
        set
        {
            flag.isAutoDirty = value;
            sFlag.isAutoDirty = value;
            rFlag.isAutoDirty = value;
            if (lvs != null)
            {
                for (int i = 0; i < lvs.Count; i++) lvs[i].IsAutoDirty = value;
            }
            bsFlag.isAutoDirty = value;
            rcFlag.isAutoDirty = value;
        }
    }
    /// <summary>
    /// Calls the base first, then each field flag and each lvs element, so the whole tree gets the
    /// call in one pass.
    /// </summary>
    public override void MergeDirty()
    {
        base.MergeDirty();
        sFlag.Merge();
        rFlag.Merge();
        if (lvs != null)
        {
            for (int i = 0; i < lvs.Count; i++) lvs[i].MergeDirty();
        }
        bsFlag.Merge();
        rcFlag.Merge();
    }
    public override void CacheAndResetDirty()
    {
        base.CacheAndResetDirty();
        sFlag.CacheAndReset();
        rFlag.CacheAndReset();
        if (lvs != null)
        {
            for (int i = 0; i < lvs.Count; i++) lvs[i].CacheAndResetDirty();
        }
        bsFlag.CacheAndReset();
        rcFlag.CacheAndReset();
    }

    /// <summary>
    /// Writes into N, a shared flat object, one entry per dirty value, each under a dotted path
    /// built from key. For key "bonus", s goes to "bonus.s" and the third lvs element's fields go
    /// under "bonus.lvs.2". It reads the flags but never clears them.
    /// </summary>
    public void ToJsonLite(string key, SimpleJSON.JSONNode N)
    {
        if (isFirstCreated)
        {
            isFirstCreated = false;
            N[key] = ToJson();
            return;
        }
        if (sFlag.isDirty)
        {
            var lKey = string.Format("{0}.{1}", key, "s");
            N[lKey] = s;
        }
        if (rFlag.isDirty)
        {
            var lKey = string.Format("{0}.{1}", key, "r");
            N[lKey] = r;
        }
        // Every element is visited whatever its state, and each one decides for itself whether to
        // write a full object, some fields or nothing. The index in the path is the element's
        // current position in the list.
        if (lvs != null)
        {
            for (int i = 0; i < lvs.Count; i++)
            {
                var lKey = string.Format("{0}.{1}.{2}", key, "lvs", i);
                lvs[i].ToJsonLite(lKey, N);
            }
        }
        if (bsFlag.isDirty)
        {
            var lKey = string.Format("{0}.{1}", key, "bs");
            N[lKey] = new SimpleJSON.JSONArray();
            // In SimpleJSON, index -1 appends. A null list goes out empty, as it loads back.
            for (int i = 0; bs != null && i < bs.Count; i++) N[lKey][-1] = bs[i];
        }
        if (rcFlag.isDirty)
        {
            var lKey = string.Format("{0}.{1}", key, "rc");
            N[lKey] = rc;
        }
    }

    /// <summary>
    /// Full snapshot under short keys. A null list leaves its key out entirely, so Parse keeps the
    /// new object's empty default list.
    /// </summary>
    public SimpleJSON.JSONNode ToJson()
    {
        var N = new SimpleJSON.JSONObject();
        N["s"] = s;
        N["r"] = r;
        if (lvs != null)
        {
            N["lvs"] = new SimpleJSON.JSONArray();
            for (int i = 0; i < lvs.Count; i++) N["lvs"][-1] = lvs[i].ToJson();
        }
        if (bs != null)
        {
            N["bs"] = new SimpleJSON.JSONArray();
            for (int i = 0; i < bs.Count; i++) N["bs"][-1] = bs[i];
        }
        N["rc"] = rc;
        return N;
    }

    /// <summary>
    /// Writes the backing fields directly, so a parsed object starts with no flags raised and
    /// isFirstCreated false. A missing key keeps the default value, which is zero or an empty list.
    /// </summary>
    public static StorageBonusLevel Parse(SimpleJSON.JSONNode N)
    {
        var rData = new StorageBonusLevel();
        if (N["s"] != null) rData._s = N["s"].AsInt;
        if (N["r"] != null) rData._r = N["r"].AsInt;
        if (N["lvs"] != null)
        {
            rData._lvs = new System.Collections.Generic.List<StorageBonusLevelData>();
            var array = N["lvs"].AsArray;
            if (array != null)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    // Null entries are dropped, so later items move down: for [a, null, b], b
                    // lands at index 1. An "lvs" value that is not an array leaves an empty list.
                    if (array[i] == null) continue;
                    rData.lvs.Add(StorageBonusLevelData.Parse(array[i]));
                }
            }
        }
        if (N["bs"] != null)
        {
            rData._bs = new System.Collections.Generic.List<int>();
            var array = N["bs"].AsArray;
            if (array != null)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    if (array[i] == null) continue;
                    rData.bs.Add(array[i].AsInt);
                }
            }
        }
        if (N["rc"] != null) rData._rc = N["rc"].AsInt;
        return rData;
    }
}
