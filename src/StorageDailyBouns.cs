/// <summary>
/// <para>일일 보너스</para>
/// </summary>
public class StorageDailyBouns : StorageItem
{
    /// <summary>
    /// Set only by the bool constructor. It is cleared by the first ToJsonLite call, which then
    /// writes the whole object under its key.
    /// </summary>
    protected  bool isFirstCreated;
    public StorageDailyBouns()
    {
    }

    public StorageDailyBouns(bool firstCreate)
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
            // The field flag and the object flag are marked only when both the instance and static
            // switches are on; the value is stored regardless.
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                this.timeFlag.isDirty = true;
                IsDirty = true;
            }
            _time = value;
        }
    }
    private int _day;
    protected StorageDirtyFlag dayFlag = new StorageDirtyFlag();
    /// <summary>
    /// <para>받은 횟수</para>
    /// </summary>
    public int day
    {
        get
        {
            return _day;
        }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                this.dayFlag.isDirty = true;
                IsDirty = true;
            }
            _day = value;
        }
    }
    private int _maxDay;
    protected StorageDirtyFlag maxDayFlag = new StorageDirtyFlag();
    /// <summary>
    /// <para>최고 받은 횟수</para>
    /// </summary>
    public int maxDay
    {
        get
        {
            return _maxDay;
        }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                this.maxDayFlag.isDirty = true;
                IsDirty = true;
            }
            _maxDay = value;
        }
    }

    /// <summary>
    /// True if the object-level flag or any of the time, day or maxDay flags is marked. The setter
    /// writes only the object-level flag, so clearing it leaves field flags set.
    /// </summary>
    public override bool IsDirty
    {
        get
        {
            if (flag.isDirty) { return true; }
            if (this.timeFlag.isDirty) { return true; }
            if (this.dayFlag.isDirty) { return true; }
            if (this.maxDayFlag.isDirty) { return true; }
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
            if (this.dayFlag.isAutoDirty) { return true; }
            if (this.maxDayFlag.isAutoDirty) { return true; }
            return false;
        }
        // Pushes the same value to the object flag and to all three field flags.
        set
        {
            flag.isAutoDirty = value;
            this.timeFlag.isAutoDirty = value;
            this.dayFlag.isAutoDirty = value;
            this.maxDayFlag.isAutoDirty = value;
        }
    }

    /// <summary>
    /// Merges the base flag first, then each field flag in declaration order; CacheAndResetDirty
    /// follows the same order.
    /// </summary>
    public override void MergeDirty()
    {
        base.MergeDirty();
        this.timeFlag.Merge();
        this.dayFlag.Merge();
        this.maxDayFlag.Merge();
    }

    public override void CacheAndResetDirty()
    {
        base.CacheAndResetDirty();
        this.timeFlag.CacheAndReset();
        this.dayFlag.CacheAndReset();
        this.maxDayFlag.CacheAndReset();
    }

    /// <summary>
    /// For key "bonus", a changed day and maxDay produce N["bonus.day"] and N["bonus.maxDay"],
    /// while an unchanged time is left out.
    /// </summary>
    public void ToJsonLite(string key, SimpleJSON.JSONNode N)
    {
        // On the first call, an object made with true writes ToJson under key and returns without
        // writing any field paths.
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
        if (this.dayFlag.isDirty)
        {
            string nkey = string.Format("{0}.{1}", key, "day");
            N[nkey] = day;
        }
        if (this.maxDayFlag.isDirty)
        {
            string nkey = string.Format("{0}.{1}", key, "maxDay");
            N[nkey] = maxDay;
        }
    }

    /// <summary>
    /// Always writes all three values, zeros included.
    /// </summary>
    public SimpleJSON.JSONNode ToJson()
    {
        return new SimpleJSON.JSONObject(){
            ["time"] = time,
            ["day"] = day,
            ["maxDay"] = maxDay,
        };
    }

    /// <summary>
    /// Assigns backing fields directly, so no flag is marked, and a missing key leaves that value
    /// at zero. The result has isFirstCreated false.
    /// </summary>
    public static StorageDailyBouns Parse(SimpleJSON.JSONNode N)
    {
        var ret = new StorageDailyBouns();
        if (N["time"] != null)
        {
            ret._time = N["time"].AsLong;
        }
        if (N["day"] != null)
        {
            ret._day = N["day"].AsInt;
        }
        if (N["maxDay"] != null)
        {
            ret._maxDay = N["maxDay"].AsInt;
        }
        return ret;
    }

}
