/*
 * Holds five integer values and three integer lists as one saved record, tracks which of them
 * changed, and writes them to SimpleJSON either whole or as a patch of changed fields. Each setter
 * raises its own StorageDirtyFlag and the base flag, but only while both the instance
 * IsDirtyActive and the static StorageDirtyFlag.isDirtyActive are on; the value is stored either
 * way. IsDirty and IsAutoDirty read as the OR of every flag, and MergeDirty and CacheAndResetDirty
 * pass the call to the base and to each field flag. ToJsonLite uses those flags to choose what to
 * emit, ToJson emits everything, and Parse rebuilds an instance without raising any flag.
 */
using System.Collections.Generic;
using SimpleJSON;

public class StorageDailyStore : StorageItem
{
    /// <summary>
    /// Set only by the bool constructor. While it is true, the next ToJsonLite writes the full
    /// object and then clears it. Parse and the default constructor leave it false.
    /// </summary>
    protected bool isFirstCreated;
    private int _dt;
    private int _f;
    private int _fd;
    private int _c;
    private int _cp;
    /// <summary>
    /// The three list fields start empty rather than null, so a fresh or parsed instance can be
    /// iterated without checks. ToJson still tests for null because the setters accept one.
    /// </summary>
    private List<int> _dp = new List<int>();
    private List<int> _cpBox = new List<int>();
    private List<int> _dpBox = new List<int>();
    private int _dpOff;

    /// <summary>
    /// One flag per field lets ToJsonLite send only changed values. The flag field that IsDirty's
    /// setter writes comes from StorageItem and is separate from these.
    /// </summary>
    protected StorageDirtyFlag dtFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag fFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag fdFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag cFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag cpFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag dpFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag cpBoxFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag dpBoxFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag dpOffFlag = new StorageDirtyFlag();

    public StorageDailyStore() { }

    public StorageDailyStore(bool firstCreate)
    {
        isFirstCreated = firstCreate;
    }

    public int dt
    {
        get { return _dt; }
        // Both switches must be on for the change to be recorded. With either one off, the value
        // still changes but ToJsonLite will not send it. Every setter below repeats this pattern.
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                dtFlag.isDirty = true;
                IsDirty = true;
            }
            _dt = value;
        }
    }

    public int f
    {
        get { return _f; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                fFlag.isDirty = true;
                IsDirty = true;
            }
            _f = value;
        }
    }

    public int fd
    {
        get { return _fd; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                fdFlag.isDirty = true;
                IsDirty = true;
            }
            _fd = value;
        }
    }

    public int c
    {
        get { return _c; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                cFlag.isDirty = true;
                IsDirty = true;
            }
            _c = value;
        }
    }

    public int cp
    {
        get { return _cp; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                cpFlag.isDirty = true;
                IsDirty = true;
            }
            _cp = value;
        }
    }

    /// <summary>
    /// Only assigning a new list marks dpFlag. Calling Add or Remove on the list returned by the
    /// getter changes the data without marking anything, so such edits reach ToJsonLite only if the
    /// list is reassigned. cpBox and dpBox behave the same way.
    /// </summary>
    public List<int> dp
    {
        get { return _dp; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                dpFlag.isDirty = true;
                IsDirty = true;
            }
            _dp = value;
        }
    }

    public List<int> cpBox
    {
        get { return _cpBox; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                cpBoxFlag.isDirty = true;
                IsDirty = true;
            }
            _cpBox = value;
        }
    }

    public List<int> dpBox
    {
        get { return _dpBox; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                dpBoxFlag.isDirty = true;
                IsDirty = true;
            }
            _dpBox = value;
        }
    }

    public int dpOff
    {
        get { return _dpOff; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                dpOffFlag.isDirty = true;
                IsDirty = true;
            }
            _dpOff = value;
        }
    }

    /// <summary>
    /// Reads true if the base flag or any field flag is set, checking in declaration order and
    /// stopping at the first hit.
    /// </summary>
    public override bool IsDirty
    {
        get
        {
            if (flag.isDirty) return true;
            if (dtFlag.isDirty) return true;
            if (fFlag.isDirty) return true;
            if (fdFlag.isDirty) return true;
            if (cFlag.isDirty) return true;
            if (cpFlag.isDirty) return true;
            if (dpFlag.isDirty) return true;
            if (cpBoxFlag.isDirty) return true;
            if (dpBoxFlag.isDirty) return true;
            if (dpOffFlag.isDirty) return true;
            return false;
        }
        // Writing touches only the base flag. Setting it to false leaves the field flags as they
        // are, so the getter can still return true afterwards.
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
            if (dtFlag.isAutoDirty) return true;
            if (fFlag.isAutoDirty) return true;
            if (fdFlag.isAutoDirty) return true;
            if (cFlag.isAutoDirty) return true;
            if (cpFlag.isAutoDirty) return true;
            if (dpFlag.isAutoDirty) return true;
            if (cpBoxFlag.isAutoDirty) return true;
            if (dpBoxFlag.isAutoDirty) return true;
            if (dpOffFlag.isAutoDirty) return true;
            return false;
        }
        // Unlike IsDirty, this setter pushes the same value to the base flag and to all nine field
        // flags.
        set
        {
            flag.isAutoDirty = value;
            dtFlag.isAutoDirty = value;
            fFlag.isAutoDirty = value;
            fdFlag.isAutoDirty = value;
            cFlag.isAutoDirty = value;
            cpFlag.isAutoDirty = value;
            dpFlag.isAutoDirty = value;
            cpBoxFlag.isAutoDirty = value;
            dpBoxFlag.isAutoDirty = value;
            dpOffFlag.isAutoDirty = value;
        }
    }

    /// <summary>
    /// Calls the base first, then each field flag in declaration order. A new field needs a line
    /// here as well as in CacheAndResetDirty, IsDirty, IsAutoDirty and the three JSON methods.
    /// </summary>
    public override void MergeDirty()
    {
        base.MergeDirty();
        dtFlag.Merge();
        fFlag.Merge();
        fdFlag.Merge();
        cFlag.Merge();
        cpFlag.Merge();
        dpFlag.Merge();
        cpBoxFlag.Merge();
        dpBoxFlag.Merge();
        dpOffFlag.Merge();
    }

    public override void CacheAndResetDirty()
    {
        base.CacheAndResetDirty();
        dtFlag.CacheAndReset();
        fFlag.CacheAndReset();
        fdFlag.CacheAndReset();
        cFlag.CacheAndReset();
        cpFlag.CacheAndReset();
        dpFlag.CacheAndReset();
        cpBoxFlag.CacheAndReset();
        dpBoxFlag.CacheAndReset();
        dpOffFlag.CacheAndReset();
    }

    /// <summary>
    /// Writes into the caller's node N rather than returning one, using flat dotted keys. With key
    /// "daily" and only dt and dp dirty, it sets N["daily.dt"] and N["daily.dp"] and nothing else.
    /// Flags are read here but not cleared.
    /// </summary>
    public void ToJsonLite(string key, JSONNode N)
    {
        // A newly created record has no earlier copy to patch. The whole object therefore goes
        // under the plain key once, and the per-field checks are skipped.
        if (isFirstCreated)
        {
            isFirstCreated = false;
            N[key] = ToJson();
            return;
        }
        if (dtFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "dt");
            N[keyNext] = dt;
        }
        if (fFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "f");
            N[keyNext] = f;
        }
        if (fdFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "fd");
            N[keyNext] = fd;
        }
        if (cFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "c");
            N[keyNext] = c;
        }
        if (cpFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "cp");
            N[keyNext] = cp;
        }
        if (dpFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "dp");
            // Lists are never patched element by element: the whole list is rewritten, with index
            // -1 acting as SimpleJSON's append. A dirty list must be non-null here because its
            // Count is read.
            N[keyNext] = new JSONArray();
            for (int i = 0; i < dp.Count; i++)
            {
                N[keyNext][-1] = dp[i];
            }
        }
        if (cpBoxFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "cpBox");
            N[keyNext] = new JSONArray();
            for (int i = 0; i < cpBox.Count; i++)
            {
                N[keyNext][-1] = cpBox[i];
            }
        }
        if (dpBoxFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "dpBox");
            N[keyNext] = new JSONArray();
            for (int i = 0; i < dpBox.Count; i++)
            {
                N[keyNext][-1] = dpBox[i];
            }
        }
        if (dpOffFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "dpOff");
            N[keyNext] = dpOff;
        }
    }

    /// <summary>
    /// Emits every scalar, including zeros. A null list is left out entirely rather than written as
    /// an empty array, and Parse then leaves that list empty.
    /// </summary>
    public JSONNode ToJson()
    {
        JSONObject N = new JSONObject();
        N["dt"] = dt;
        N["f"] = f;
        N["fd"] = fd;
        N["c"] = c;
        N["cp"] = cp;
        if (dp != null)
        {
            N["dp"] = new JSONArray();
            for (int i = 0; i < dp.Count; i++)
            {
                N["dp"][-1] = dp[i];
            }
        }
        if (cpBox != null)
        {
            N["cpBox"] = new JSONArray();
            for (int i = 0; i < cpBox.Count; i++)
            {
                N["cpBox"][-1] = cpBox[i];
            }
        }
        if (dpBox != null)
        {
            N["dpBox"] = new JSONArray();
            for (int i = 0; i < dpBox.Count; i++)
            {
                N["dpBox"][-1] = dpBox[i];
            }
        }
        N["dpOff"] = dpOff;
        return N;
    }

    /// <summary>
    /// Assigns backing fields directly, so no field flag is raised and isFirstCreated stays false.
    /// A later ToJsonLite therefore writes only fields changed after loading.
    /// </summary>
    public static StorageDailyStore Parse(JSONNode N)
    {
        StorageDailyStore mStorageDailyStore = new StorageDailyStore();
        // A key missing from N leaves the field at its declared default, here 0.
        if (N["dt"] != null)
        {
            mStorageDailyStore._dt = N["dt"].AsInt;
        }
        if (N["f"] != null)
        {
            mStorageDailyStore._f = N["f"].AsInt;
        }
        if (N["fd"] != null)
        {
            mStorageDailyStore._fd = N["fd"].AsInt;
        }
        if (N["c"] != null)
        {
            mStorageDailyStore._c = N["c"].AsInt;
        }
        if (N["cp"] != null)
        {
            mStorageDailyStore._cp = N["cp"].AsInt;
        }
        if (N["dp"] != null)
        {
            // A present key replaces the default list even if its value is not an array. In that
            // case AsArray gives null and the list stays empty.
            mStorageDailyStore._dp = new List<int>();
            JSONArray array = N["dp"].AsArray;
            if (array != null)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    // Null entries are dropped, so later values move up: [3, null, 5] loads as [3,
                    // 5].
                    if (array[i] == null)
                        continue;
                    // Add goes through the getter, which marks nothing.
                    mStorageDailyStore.dp.Add(array[i].AsInt);
                }
            }
        }
        if (N["cpBox"] != null)
        {
            mStorageDailyStore._cpBox = new List<int>();
            JSONArray array = N["cpBox"].AsArray;
            if (array != null)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    if (array[i] == null)
                        continue;
                    mStorageDailyStore.cpBox.Add(array[i].AsInt);
                }
            }
        }
        if (N["dpBox"] != null)
        {
            mStorageDailyStore._dpBox = new List<int>();
            JSONArray array = N["dpBox"].AsArray;
            if (array != null)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    if (array[i] == null)
                        continue;
                    mStorageDailyStore.dpBox.Add(array[i].AsInt);
                }
            }
        }
        if (N["dpOff"] != null)
        {
            mStorageDailyStore._dpOff = N["dpOff"].AsInt;
        }
        return mStorageDailyStore;
    }
}
