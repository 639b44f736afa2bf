/// <summary>
/// Keeps two ints, id and p, for one entry of StorageBonusLevel's lvs list, with a dirty flag for
/// each. It serializes them in full through ToJson, or in part through ToJsonLite, which the parent
/// calls with a path such as "bonus.lvs.2". Setters mark a field only while both dirty switches are
/// on, and Parse fills the backing fields directly so nothing is marked.
/// </summary>
public class StorageBonusLevelData : StorageItem
{
    protected bool isFirstCreated = false;
    private int _id;
    protected StorageDirtyFlag idFlag = new StorageDirtyFlag();
    private int _p;
    protected StorageDirtyFlag pFlag = new StorageDirtyFlag();

    public StorageBonusLevelData() { }
    /// <summary>
    /// With true, the first ToJsonLite call writes the entry whole under its path, and later calls
    /// write only the dirty fields.
    /// </summary>
    public StorageBonusLevelData(bool firstCreate)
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
    public int p
    {
        get { return _p; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive) { pFlag.isDirty = true; IsDirty = true; }
            _p = value;
        }
    }

    /// <summary>
    /// OR of the object flag and both field flags. The setter changes only the object flag.
    /// </summary>
    public override bool IsDirty
    {
        get
        {
            if (flag.isDirty) return true;
            if (idFlag.isDirty) return true;
            if (pFlag.isDirty) return true;
            return false;
        }
        set { flag.isDirty = value; }
    }
    public override bool IsAutoDirty
    {
        get
        {
            if (flag.isAutoDirty) return true;
            if (idFlag.isAutoDirty) return true;
            if (pFlag.isAutoDirty) return true;
            return false;
        }
        set
        {
            flag.isAutoDirty = value;
            idFlag.isAutoDirty = value;
            pFlag.isAutoDirty = value;
        }
    }
    public override void MergeDirty()
    {
        base.MergeDirty();
        idFlag.Merge();
        pFlag.Merge();
    }
    public override void CacheAndResetDirty()
    {
        base.CacheAndResetDirty();
        idFlag.CacheAndReset();
        pFlag.CacheAndReset();
    }

    /// <summary>
    /// For path "bonus.lvs.2" with only p dirty, this writes one key, "bonus.lvs.2.p". With nothing
    /// dirty it writes nothing, and the flags stay as they were.
    /// </summary>
    public void ToJsonLite(string key, SimpleJSON.JSONNode N)
    {
        if (isFirstCreated)
        {
            isFirstCreated = false;
            N[key] = ToJson();
            return;
        }
        if (idFlag.isDirty)
        {
            var lKey = string.Format("{0}.{1}", key, "id");
            N[lKey] = id;
        }
        if (pFlag.isDirty)
        {
            var lKey = string.Format("{0}.{1}", key, "p");
            N[lKey] = p;
        }
    }

    public SimpleJSON.JSONNode ToJson()
    {
        var N = new SimpleJSON.JSONObject();
        N["id"] = id;
        N["p"] = p;
        return N;
    }

    /// <summary>
    /// Missing keys leave the field at zero, and no flag is raised.
    /// </summary>
    public static StorageBonusLevelData Parse(SimpleJSON.JSONNode N)
    {
        var rData = new StorageBonusLevelData();
        if (N["id"] != null) rData._id = N["id"].AsInt;
        if (N["p"] != null) rData._p = N["p"].AsInt;
        return rData;
    }
}
