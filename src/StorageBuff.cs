/// <summary>
/// Stores three ints, t, s and d, each behind a setter that raises its own dirty flag and the
/// object flag when both the instance switch and the static StorageDirtyFlag switch are on. IsDirty
/// and IsAutoDirty read across all four flags, and the IsAutoDirty setter writes to all of them.
/// MergeDirty and CacheAndResetDirty call the base and then each field flag. ToJson writes all
/// three values, ToJsonLite writes only the flagged ones under dotted keys, and Parse reads
/// ToJson's shape back without marking anything.
/// </summary>
public class StorageBuff : StorageItem
{
    protected bool isFirstCreated = false;
    private int _t;
    protected StorageDirtyFlag tFlag = new StorageDirtyFlag();
    private int _s;
    protected StorageDirtyFlag sFlag = new StorageDirtyFlag();
    private int _d;
    protected StorageDirtyFlag dFlag = new StorageDirtyFlag();

    public StorageBuff() { }
    /// <summary>
    /// Passing true makes the next ToJsonLite call write the whole object once, after which it
    /// falls back to per-field output.
    /// </summary>
    public StorageBuff(bool firstCreate)
    {
        isFirstCreated = firstCreate;
    }
    public int t
    {
        get { return _t; }
        set
        {
            // Marks the field even when the new value equals the old one.
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { tFlag.isDirty = true; IsDirty = true; }
            _t = value;
        }
    }
    public int s
    {
        get { return _s; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { sFlag.isDirty = true; IsDirty = true; }
            _s = value;
        }
    }
    public int d
    {
        get { return _d; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { dFlag.isDirty = true; IsDirty = true; }
            _d = value;
        }
    }

    public override bool IsDirty
    {
        get
        {
            if (flag.isDirty) return true;
            if (tFlag.isDirty) return true;
            if (sFlag.isDirty) return true;
            if (dFlag.isDirty) return true;
            return false;
        }
        // Sets only the object flag. Clearing it leaves tFlag, sFlag and dFlag raised, so the
        // getter may still return true.
        set { flag.isDirty = value; }
    }
    public override bool IsAutoDirty
    {
        get
        {
            if (flag.isAutoDirty) return true;
            if (tFlag.isAutoDirty) return true;
            if (sFlag.isAutoDirty) return true;
            if (dFlag.isAutoDirty) return true;
            return false;
        }
        set
        {
            flag.isAutoDirty = value;
            tFlag.isAutoDirty = value;
            sFlag.isAutoDirty = value;
            dFlag.isAutoDirty = value;
        }
    }
    public override void MergeDirty()
    {
        base.MergeDirty();
        tFlag.Merge();
        sFlag.Merge();
        dFlag.Merge();
    }
    public override void CacheAndResetDirty()
    {
        base.CacheAndResetDirty();
        tFlag.CacheAndReset();
        sFlag.CacheAndReset();
        dFlag.CacheAndReset();
    }

    /// <summary>
    /// For key "buff" with only d dirty, this adds "buff.d" to N and leaves the flags raised.
    /// </summary>
    public void ToJsonLite(string key, SimpleJSON.JSONNode N)
    {
        if (isFirstCreated)
        {
            isFirstCreated = false;
            N[key] = ToJson();
            return;
        }
        if (tFlag.isDirty)
        {
            var lKey = string.Format("{0}.{1}", key, "t");
            N[lKey] = t;
        }
        if (sFlag.isDirty)
        {
            var lKey = string.Format("{0}.{1}", key, "s");
            N[lKey] = s;
        }
        if (dFlag.isDirty)
        {
            var lKey = string.Format("{0}.{1}", key, "d");
            N[lKey] = d;
        }
    }

    public SimpleJSON.JSONNode ToJson()
    {
        var N = new SimpleJSON.JSONObject();
        N["t"] = t;
        N["s"] = s;
        N["d"] = d;
        return N;
    }

    /// <summary>
    /// Absent keys stay zero. Values go to the backing fields, so no flag changes.
    /// </summary>
    public static StorageBuff Parse(SimpleJSON.JSONNode N)
    {
        var rData = new StorageBuff();
        if (N["t"] != null) rData._t = N["t"].AsInt;
        if (N["s"] != null) rData._s = N["s"].AsInt;
        if (N["d"] != null) rData._d = N["d"].AsInt;
        return rData;
    }
}
