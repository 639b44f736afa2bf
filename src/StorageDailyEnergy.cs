/// <summary>
/// <para>데일리에너지 무료 수령 처리</para>
/// </summary>
public class StorageDailyEnergy : StorageItem
{
    /// <summary>
    /// Works as the same first-write switch as in the other storage types: the first ToJsonLite
    /// clears it and writes the whole object.
    /// </summary>
    protected  bool isFirstCreated;
    public StorageDailyEnergy()
    {
    }

    public StorageDailyEnergy(bool firstCreate)
    {
        this.isFirstCreated = firstCreate;
    }

    private long _time;
    protected StorageDirtyFlag timeFlag = new StorageDirtyFlag();
    /// <summary>
    /// <para>마지막 받은 시간 (단위 : ms)</para>
    /// </summary>
    public long time
    {
        get
        {
            return _time;
        }
        set
        {
            // Marks timeFlag and the object flag only when both tracking switches are on; the
            // value is stored either way.
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                this.timeFlag.isDirty = true;
                IsDirty = true;
            }
            _time = value;
        }
    }
    /// <summary>
    /// Changing index in place with Add or Remove does not pass through the setter, so indexFlag is
    /// marked only when a new list is assigned.
    /// </summary>
    private System.Collections.Generic.List<int> _index = new System.Collections.Generic.List<int>();
    protected StorageDirtyFlag indexFlag = new StorageDirtyFlag();
    public System.Collections.Generic.List<int> index
    {
        get
        {
            return _index;
        }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                this.indexFlag.isDirty = true;
                IsDirty = true;
            }
            _index = value;
        }
    }

    /// <summary>
    /// True when the object flag, timeFlag or indexFlag is marked; the setter writes only the
    /// object flag.
    /// </summary>
    public override bool IsDirty
    {
        get
        {
            if (flag.isDirty) { return true; }
            if (this.timeFlag.isDirty) { return true; }
            if (this.indexFlag.isDirty) { return true; }
            return false;
        }
        set
        {
            flag.isDirty = value;
        }
    }

    public override bool IsAutoDirty
    {
        get
        {
            if (flag.isAutoDirty) { return true; }
            if (this.timeFlag.isAutoDirty) { return true; }
            if (this.indexFlag.isAutoDirty) { return true; }
            return false;
        }
        // Sets the object flag and both field flags to the same value.
        set
        {
            flag.isAutoDirty = value;
            this.timeFlag.isAutoDirty = value;
            this.indexFlag.isAutoDirty = value;
        }
    }

    public override void MergeDirty()
    {
        base.MergeDirty();
        this.timeFlag.Merge();
        this.indexFlag.Merge();
    }

    public override void CacheAndResetDirty()
    {
        base.CacheAndResetDirty();
        this.timeFlag.CacheAndReset();
        this.indexFlag.CacheAndReset();
    }

    public void ToJsonLite(string key, SimpleJSON.JSONNode N)
    {
        if (this.isFirstCreated)
        {
            this.isFirstCreated = false;
            N[key] = ToJson();
            return;
        }
        if (this.timeFlag.isDirty)
        {
            string nkey = string.Format("{0}.{1}", key, "time");
            N[nkey] = time;
        }
        // The array is rebuilt from the current list and replaces the stored one whole. With key
        // "energy" and index [2, 5], the node gets N["energy.index"] = [2, 5].
        if (this.indexFlag.isDirty)
        {
            string nkey = string.Format("{0}.{1}", key, "index");
            N[nkey] = new SimpleJSON.JSONArray();
            for (int i = 0; i < this.index.Count; i++)
            {
                N[nkey][-1] = index[i];
            }
        }
    }

    /// <summary>
    /// time is always written; index is left out only when the list is null.
    /// </summary>
    public SimpleJSON.JSONNode ToJson()
    {
        SimpleJSON.JSONObject N = new SimpleJSON.JSONObject();
        N["time"] = time;
        if (index != null)
        {
            N["index"] = new SimpleJSON.JSONArray();
            for (int i = 0; i < index.Count; i++)
            {
                N["index"][-1] = index[i];
            }
        }
        return N;
    }

    /// <summary>
    /// Parsing assigns backing fields, so nothing is marked dirty. A present index key replaces the
    /// default list, a non-array value gives an empty list, and null entries are skipped.
    /// </summary>
    public static StorageDailyEnergy Parse(SimpleJSON.JSONNode N)
    {
        var ret = new StorageDailyEnergy();
        if (N["time"] != null)
        {
            ret._time = N["time"].AsLong;
        }
        if (N["index"] != null)
        {
            ret._index = new System.Collections.Generic.List<int>();
            var _N = N["index"].AsArray;
            if (_N != null)
            {
                for (int i = 0; i < _N.Count; i++)
                {
                    if (_N[i] == null) { continue; }
                    ret.index.Add(_N[i].AsInt);
                }
            }
        }
        return ret;
    }

}
