/*
 * Holds one child record of ten scalar values: two groups of id, count and show index, plus
 * counters, a float and a selection index. It tracks which values changed so it can be written to
 * SimpleJSON whole or as a patch. Each setter raises its own flag and the base flag while both the
 * instance and the static dirty switches are on, and stores the value regardless. StorageDelivery
 * keeps these objects in a list and forwards dirty queries, auto-dirty changes, merges, resets and
 * ToJsonLite calls to each one with an index-bearing key. Parse mirrors ToJson and leaves all
 * flags untouched.
 */
using SimpleJSON;

public class StorageDeliveryItem : StorageItem
{
    /// <summary>
    /// True only when built with firstCreate. It makes the next ToJsonLite write the whole item at
    /// its key, then clears itself.
    /// </summary>
    protected bool isFirstCreated;
    private int _soldFlag;
    /// <summary>
    /// Ids, show indexes and selectedIdx start at -1 while counts start at 0. Parse keeps these
    /// values for absent keys, so where data is missing a parsed item matches a new one field for
    /// field.
    /// </summary>
    private int _p0Id = -1;
    private int _p0Num;
    private int _p0ShowIdx = -1;
    private int _p1Id = -1;
    private int _p1Num;
    private int _p1ShowIdx = -1;
    private int _vCnt;
    /// <summary>
    /// The only non-integer field. ToJson writes it as a JSON number and Parse reads it back with
    /// AsFloat.
    /// </summary>
    private float _waitHour;
    private int _selectedIdx = -1;

    protected StorageDirtyFlag soldFlagFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag p0IdFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag p0NumFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag p0ShowIdxFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag p1IdFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag p1NumFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag p1ShowIdxFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag vCntFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag waitHourFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag selectedIdxFlag = new StorageDirtyFlag();

    public StorageDeliveryItem() { }

    public StorageDeliveryItem(bool firstCreate)
    {
        isFirstCreated = firstCreate;
    }

    public int soldFlag
    {
        get { return _soldFlag; }
        set
        {
            // With either switch off, the value changes silently and will not appear in the next
            // patch. Every setter here follows this pattern.
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                soldFlagFlag.isDirty = true;
                IsDirty = true;
            }
            _soldFlag = value;
        }
    }

    public int p0Id
    {
        get { return _p0Id; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                p0IdFlag.isDirty = true;
                IsDirty = true;
            }
            _p0Id = value;
        }
    }

    public int p0Num
    {
        get { return _p0Num; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                p0NumFlag.isDirty = true;
                IsDirty = true;
            }
            _p0Num = value;
        }
    }

    public int p0ShowIdx
    {
        get { return _p0ShowIdx; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                p0ShowIdxFlag.isDirty = true;
                IsDirty = true;
            }
            _p0ShowIdx = value;
        }
    }

    public int p1Id
    {
        get { return _p1Id; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                p1IdFlag.isDirty = true;
                IsDirty = true;
            }
            _p1Id = value;
        }
    }

    public int p1Num
    {
        get { return _p1Num; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                p1NumFlag.isDirty = true;
                IsDirty = true;
            }
            _p1Num = value;
        }
    }

    public int p1ShowIdx
    {
        get { return _p1ShowIdx; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                p1ShowIdxFlag.isDirty = true;
                IsDirty = true;
            }
            _p1ShowIdx = value;
        }
    }

    public int vCnt
    {
        get { return _vCnt; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                vCntFlag.isDirty = true;
                IsDirty = true;
            }
            _vCnt = value;
        }
    }

    public float waitHour
    {
        get { return _waitHour; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                waitHourFlag.isDirty = true;
                IsDirty = true;
            }
            _waitHour = value;
        }
    }

    public int selectedIdx
    {
        get { return _selectedIdx; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                selectedIdxFlag.isDirty = true;
                IsDirty = true;
            }
            _selectedIdx = value;
        }
    }

    /// <summary>
    /// True if the base flag or any of the ten field flags is set. StorageDelivery's IsDirty relies
    /// on this to report changes made only inside an item.
    /// </summary>
    public override bool IsDirty
    {
        get
        {
            if (flag.isDirty) return true;
            if (soldFlagFlag.isDirty) return true;
            if (p0IdFlag.isDirty) return true;
            if (p0NumFlag.isDirty) return true;
            if (p0ShowIdxFlag.isDirty) return true;
            if (p1IdFlag.isDirty) return true;
            if (p1NumFlag.isDirty) return true;
            if (p1ShowIdxFlag.isDirty) return true;
            if (vCntFlag.isDirty) return true;
            if (waitHourFlag.isDirty) return true;
            if (selectedIdxFlag.isDirty) return true;
            return false;
        }
        // Only the base flag is written, so assigning false does not clear the field flags and the
        // getter may still read true.
        set
        {
            flag.isDirty = value;
        }
    }

    public override bool IsAutoDirty
    {
        get
        {
            if (flag.isAutoDirty) return true;
            if (soldFlagFlag.isAutoDirty) return true;
            if (p0IdFlag.isAutoDirty) return true;
            if (p0NumFlag.isAutoDirty) return true;
            if (p0ShowIdxFlag.isAutoDirty) return true;
            if (p1IdFlag.isAutoDirty) return true;
            if (p1NumFlag.isAutoDirty) return true;
            if (p1ShowIdxFlag.isAutoDirty) return true;
            if (vCntFlag.isAutoDirty) return true;
            if (waitHourFlag.isAutoDirty) return true;
            if (selectedIdxFlag.isAutoDirty) return true;
            return false;
        }
        // Sets all eleven flags, base included, to the same value. StorageDelivery calls this on
        // each item when its own IsAutoDirty is set.
        set
        {
            flag.isAutoDirty = value;
            soldFlagFlag.isAutoDirty = value;
            p0IdFlag.isAutoDirty = value;
            p0NumFlag.isAutoDirty = value;
            p0ShowIdxFlag.isAutoDirty = value;
            p1IdFlag.isAutoDirty = value;
            p1NumFlag.isAutoDirty = value;
            p1ShowIdxFlag.isAutoDirty = value;
            vCntFlag.isAutoDirty = value;
            waitHourFlag.isAutoDirty = value;
            selectedIdxFlag.isAutoDirty = value;
        }
    }

    /// <summary>
    /// Order matches the field declarations. A new field must also be added to CacheAndResetDirty,
    /// both IsDirty and IsAutoDirty, ToJsonLite, ToJson and Parse, or that path will ignore it.
    /// </summary>
    public override void MergeDirty()
    {
        base.MergeDirty();
        soldFlagFlag.Merge();
        p0IdFlag.Merge();
        p0NumFlag.Merge();
        p0ShowIdxFlag.Merge();
        p1IdFlag.Merge();
        p1NumFlag.Merge();
        p1ShowIdxFlag.Merge();
        vCntFlag.Merge();
        waitHourFlag.Merge();
        selectedIdxFlag.Merge();
    }

    public override void CacheAndResetDirty()
    {
        base.CacheAndResetDirty();
        soldFlagFlag.CacheAndReset();
        p0IdFlag.CacheAndReset();
        p0NumFlag.CacheAndReset();
        p0ShowIdxFlag.CacheAndReset();
        p1IdFlag.CacheAndReset();
        p1NumFlag.CacheAndReset();
        p1ShowIdxFlag.CacheAndReset();
        vCntFlag.CacheAndReset();
        waitHourFlag.CacheAndReset();
        selectedIdxFlag.CacheAndReset();
    }

    /// <summary>
    /// Writes into N under "key.field" for each dirty field. StorageDelivery calls it with a key
    /// such as "del.items.0", which gives entries like N["del.items.0.vCnt"]. Nothing is written
    /// when no field flag is set, and flags are not cleared here.
    /// </summary>
    public void ToJsonLite(string key, JSONNode N)
    {
        // On the first call after construction with firstCreate, the whole item replaces the plain
        // key and the field checks are skipped, even if some flags are also set.
        if (isFirstCreated)
        {
            isFirstCreated = false;
            N[key] = ToJson();
            return;
        }
        if (soldFlagFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "soldFlag");
            N[keyNext] = soldFlag;
        }
        if (p0IdFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "p0Id");
            N[keyNext] = p0Id;
        }
        if (p0NumFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "p0Num");
            N[keyNext] = p0Num;
        }
        if (p0ShowIdxFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "p0ShowIdx");
            N[keyNext] = p0ShowIdx;
        }
        if (p1IdFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "p1Id");
            N[keyNext] = p1Id;
        }
        if (p1NumFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "p1Num");
            N[keyNext] = p1Num;
        }
        if (p1ShowIdxFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "p1ShowIdx");
            N[keyNext] = p1ShowIdx;
        }
        if (vCntFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "vCnt");
            N[keyNext] = vCnt;
        }
        if (waitHourFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "waitHour");
            N[keyNext] = waitHour;
        }
        if (selectedIdxFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "selectedIdx");
            N[keyNext] = selectedIdx;
        }
    }

    /// <summary>
    /// Writes all ten fields in declaration order, including the -1 and 0 defaults.
    /// </summary>
    public JSONNode ToJson()
    {
        JSONObject N = new JSONObject();
        N["soldFlag"] = soldFlag;
        N["p0Id"] = p0Id;
        N["p0Num"] = p0Num;
        N["p0ShowIdx"] = p0ShowIdx;
        N["p1Id"] = p1Id;
        N["p1Num"] = p1Num;
        N["p1ShowIdx"] = p1ShowIdx;
        N["vCnt"] = vCnt;
        N["waitHour"] = waitHour;
        N["selectedIdx"] = selectedIdx;
        return N;
    }

    /// <summary>
    /// Uses the default constructor and assigns backing fields, so the item starts with no field
    /// flag raised and is not first-created.
    /// </summary>
    public static StorageDeliveryItem Parse(JSONNode N)
    {
        StorageDeliveryItem mStorageDeliveryItem = new StorageDeliveryItem();
        // Every key is optional, and an absent one keeps the default set in the field initializer.
        if (N["soldFlag"] != null)
        {
            mStorageDeliveryItem._soldFlag = N["soldFlag"].AsInt;
        }
        if (N["p0Id"] != null)
        {
            mStorageDeliveryItem._p0Id = N["p0Id"].AsInt;
        }
        if (N["p0Num"] != null)
        {
            mStorageDeliveryItem._p0Num = N["p0Num"].AsInt;
        }
        if (N["p0ShowIdx"] != null)
        {
            mStorageDeliveryItem._p0ShowIdx = N["p0ShowIdx"].AsInt;
        }
        if (N["p1Id"] != null)
        {
            mStorageDeliveryItem._p1Id = N["p1Id"].AsInt;
        }
        if (N["p1Num"] != null)
        {
            mStorageDeliveryItem._p1Num = N["p1Num"].AsInt;
        }
        if (N["p1ShowIdx"] != null)
        {
            mStorageDeliveryItem._p1ShowIdx = N["p1ShowIdx"].AsInt;
        }
        if (N["vCnt"] != null)
        {
            mStorageDeliveryItem._vCnt = N["vCnt"].AsInt;
        }
        if (N["waitHour"] != null)
        {
            mStorageDeliveryItem._waitHour = N["waitHour"].AsFloat;
        }
        if (N["selectedIdx"] != null)
        {
            mStorageDeliveryItem._selectedIdx = N["selectedIdx"].AsInt;
        }
        return mStorageDeliveryItem;
    }
}
