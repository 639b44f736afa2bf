/// <summary>
/// 소지중인 재화
/// <para>재화</para>
/// </summary>
public class StorageCurrency : StorageItem
{
    /// <summary>
    /// Cleared by the first ToJsonLite call, so the whole-object write happens at most once per
    /// instance.
    /// </summary>
    protected  bool isFirstCreated;
    /// <summary>
    /// Parse uses this constructor, so parsed instances start with isFirstCreated false and only
    /// write changed fields.
    /// </summary>
    public StorageCurrency()
    {
    }

    /// <summary>
    /// With true, the first ToJsonLite call writes the whole object under its key instead of single
    /// field paths.
    /// </summary>
    public StorageCurrency(bool firstCreate)
    {
        this.isFirstCreated = firstCreate;
    }

    /// <summary>
    /// Each scalar property pairs a private backing field with its own StorageDirtyFlag; the setter
    /// marks that flag, and ToJsonLite reads it to choose which fields to write.
    /// </summary>
    private int _pc;
    protected StorageDirtyFlag pcFlag = new StorageDirtyFlag();
    /// <summary>
    /// <para>PC</para>
    /// </summary>
    public int pc
    {
        get
        {
            return _pc;
        }
        set
        {
            // The flag is marked only when both the instance switch and the static switch are on.
            // The value is stored either way, so a change made with tracking off is kept but is
            // not written by ToJsonLite. Setting IsDirty here also marks the object-level flag.
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                this.pcFlag.isDirty = true;
                IsDirty = true;
            }
            _pc = value;
        }
    }
    private int _pd;
    protected StorageDirtyFlag pdFlag = new StorageDirtyFlag();
    /// <summary>
    /// <para>PD</para>
    /// </summary>
    public int pd
    {
        get
        {
            return _pd;
        }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                this.pdFlag.isDirty = true;
                IsDirty = true;
            }
            _pd = value;
        }
    }
    /// <summary>
    /// prop, sc and buffs have no field flag of their own. Their setters mark only the object-level
    /// flag, and their changes reach ToJsonLite through each child's own tracking.
    /// </summary>
    private System.Collections.Generic.List<StorageProps> _prop = new System.Collections.Generic.List<StorageProps>();
    /// <summary>
    /// <para>소모성 아이템</para>
    /// </summary>
    public System.Collections.Generic.List<StorageProps> prop
    {
        get
        {
            return _prop;
        }
        set
        {
            // Assigning a new list marks only the object-level flag. ToJsonLite walks whatever
            // list is current and writes each element's own dirty fields.
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                IsDirty = true;
            }
            _prop = value;
        }
    }
    private StorageSubCurrency _sc = new StorageSubCurrency();
    /// <summary>
    /// <para>사용처에 따라 갯수가 다른 재화</para>
    /// </summary>
    public StorageSubCurrency sc
    {
        get
        {
            return _sc;
        }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                IsDirty = true;
            }
            _sc = value;
        }
    }
    private long _etc;
    protected StorageDirtyFlag etcFlag = new StorageDirtyFlag();
    /// <summary>
    /// <para>에너지 타이머 카운트 (ms)</para>
    /// </summary>
    public long etc
    {
        get
        {
            return _etc;
        }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                this.etcFlag.isDirty = true;
                IsDirty = true;
            }
            _etc = value;
        }
    }
    private long _eut;
    protected StorageDirtyFlag eutFlag = new StorageDirtyFlag();
    /// <summary>
    /// <para>에너지 타이머 갱신시간 (ms)</para>
    /// </summary>
    public long eut
    {
        get
        {
            return _eut;
        }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                this.eutFlag.isDirty = true;
                IsDirty = true;
            }
            _eut = value;
        }
    }
    private float _tp;
    protected StorageDirtyFlag tpFlag = new StorageDirtyFlag();
    /// <summary>
    /// <para>나무꾹 포인트</para>
    /// </summary>
    public float tp
    {
        get
        {
            return _tp;
        }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                this.tpFlag.isDirty = true;
                IsDirty = true;
            }
            _tp = value;
        }
    }
    private int _tc;
    protected StorageDirtyFlag tcFlag = new StorageDirtyFlag();
    /// <summary>
    /// <para>나무꾹 코인</para>
    /// </summary>
    public int tc
    {
        get
        {
            return _tc;
        }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                this.tcFlag.isDirty = true;
                IsDirty = true;
            }
            _tc = value;
        }
    }
    /// <summary>
    /// dp is written as a whole list. Add or Remove on the returned list does not pass through the
    /// setter, so dpFlag is marked only when a list is assigned, and ToJsonLite then rewrites the
    /// full array.
    /// </summary>
    private System.Collections.Generic.List<string> _dp = new System.Collections.Generic.List<string>();
    protected StorageDirtyFlag dpFlag = new StorageDirtyFlag();
    /// <summary>
    /// <para>드레그 소모 [0] 는 이미 열중인 슬롯이면 즉시 해독 이 소모한 시간만큼 [1] 은 키가 이미 열렸는지</para>
    /// </summary>
    public System.Collections.Generic.List<string> dp
    {
        get
        {
            return _dp;
        }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                this.dpFlag.isDirty = true;
                IsDirty = true;
            }
            _dp = value;
        }
    }
    private long _eub;
    protected StorageDirtyFlag eubFlag = new StorageDirtyFlag();
    /// <summary>
    /// <para>버프 아이템 카운트 틱 (ms)</para>
    /// </summary>
    public long eub
    {
        get
        {
            return _eub;
        }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                this.eubFlag.isDirty = true;
                IsDirty = true;
            }
            _eub = value;
        }
    }
    private long _eul;
    protected StorageDirtyFlag eulFlag = new StorageDirtyFlag();
    /// <summary>
    /// <para>마지막 버프 아이템 체크시간</para>
    /// </summary>
    public long eul
    {
        get
        {
            return _eul;
        }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                this.eulFlag.isDirty = true;
                IsDirty = true;
            }
            _eul = value;
        }
    }
    private System.Collections.Generic.List<StorageBuff> _buffs = new System.Collections.Generic.List<StorageBuff>();
    /// <summary>
    /// <para>구매한 버프 아이템들</para>
    /// </summary>
    public System.Collections.Generic.List<StorageBuff> buffs
    {
        get
        {
            return _buffs;
        }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                IsDirty = true;
            }
            _buffs = value;
        }
    }

    /// <summary>
    /// The getter ORs the object-level flag, every field flag and every child in prop, sc and
    /// buffs, and returns at the first true; null collections are skipped.
    /// </summary>
    public override bool IsDirty
    {
        get
        {
            if (flag.isDirty) { return true; }
            if (this.pcFlag.isDirty) { return true; }
            if (this.pdFlag.isDirty) { return true; }
            if (prop != null)
            {
                for (int i = 0; i < prop.Count; i++)
                {
                    if (prop[i].IsDirty) { return true; }
                }
            }
            // sc is checked as one child, and its own IsDirty decides whether any sub-currency
            // changed.
            if (sc != null)
            {
                if (sc.IsDirty) { return true; }
            }
            if (this.etcFlag.isDirty) { return true; }
            if (this.eutFlag.isDirty) { return true; }
            if (this.tpFlag.isDirty) { return true; }
            if (this.tcFlag.isDirty) { return true; }
            if (this.dpFlag.isDirty) { return true; }
            if (this.eubFlag.isDirty) { return true; }
            if (this.eulFlag.isDirty) { return true; }
            if (buffs != null)
            {
                for (int i = 0; i < buffs.Count; i++)
                {
                    if (buffs[i].IsDirty) { return true; }
                }
            }
            return false;
        }
        // Writes only the object-level flag. Setting false does not clear field flags or children,
        // so the getter can still return true afterwards.
        set
        {
            flag.isDirty = value;
        }
    }

    /// <summary>
    /// Walks the same tree as IsDirty, but over the auto-dirty bits.
    /// </summary>
    public override bool IsAutoDirty
    {
        get
        {
            if (flag.isAutoDirty) { return true; }
            if (this.pcFlag.isAutoDirty) { return true; }
            if (this.pdFlag.isAutoDirty) { return true; }
            if (prop != null)
            {
                for (int i = 0; i < prop.Count; i++)
                {
                    if (prop[i].IsAutoDirty) { return true; }
                }
            }
            if (sc != null)
            {
                if (sc.IsAutoDirty) { return true; }
            }
            if (this.etcFlag.isAutoDirty) { return true; }
            if (this.eutFlag.isAutoDirty) { return true; }
            if (this.tpFlag.isAutoDirty) { return true; }
            if (this.tcFlag.isAutoDirty) { return true; }
            if (this.dpFlag.isAutoDirty) { return true; }
            if (this.eubFlag.isAutoDirty) { return true; }
            if (this.eulFlag.isAutoDirty) { return true; }
            if (buffs != null)
            {
                for (int i = 0; i < buffs.Count; i++)
                {
                    if (buffs[i].IsAutoDirty) { return true; }
                }
            }
            return false;
        }
        // Unlike IsDirty, this setter pushes the value down to every field flag and to every child
        // present at that moment; children added later keep their own setting.
        set
        {
            flag.isAutoDirty = value;
            this.pcFlag.isAutoDirty = value;
            this.pdFlag.isAutoDirty = value;
            if (prop != null)
            {
                for (int i = 0; i < prop.Count; i++)
                {
                    prop[i].IsAutoDirty = value;
                }
            }
            if (sc != null)
            {
                sc.IsAutoDirty = value;
            }
            this.etcFlag.isAutoDirty = value;
            this.eutFlag.isAutoDirty = value;
            this.tpFlag.isAutoDirty = value;
            this.tcFlag.isAutoDirty = value;
            this.dpFlag.isAutoDirty = value;
            this.eubFlag.isAutoDirty = value;
            this.eulFlag.isAutoDirty = value;
            if (buffs != null)
            {
                for (int i = 0; i < buffs.Count; i++)
                {
                    buffs[i].IsAutoDirty = value;
                }
            }
        }
    }

    /// <summary>
    /// Forwards the merge to the base flag, then each field flag and each child, in declaration
    /// order, so one call covers every flag in the tree.
    /// </summary>
    public override void MergeDirty()
    {
        base.MergeDirty();
        this.pcFlag.Merge();
        this.pdFlag.Merge();
        if (prop != null)
        {
            for (int i = 0; i < prop.Count; i++)
            {
                prop[i].MergeDirty();
            }
        }
        if (sc != null)
        {
            sc.MergeDirty();
        }
        this.etcFlag.Merge();
        this.eutFlag.Merge();
        this.tpFlag.Merge();
        this.tcFlag.Merge();
        this.dpFlag.Merge();
        this.eubFlag.Merge();
        this.eulFlag.Merge();
        if (buffs != null)
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                buffs[i].MergeDirty();
            }
        }
    }

    /// <summary>
    /// Walks the same tree as MergeDirty, calling each flag's CacheAndReset and each child's
    /// CacheAndResetDirty, so one call on this object covers all nested currency data.
    /// </summary>
    public override void CacheAndResetDirty()
    {
        base.CacheAndResetDirty();
        this.pcFlag.CacheAndReset();
        this.pdFlag.CacheAndReset();
        if (prop != null)
        {
            for (int i = 0; i < prop.Count; i++)
            {
                prop[i].CacheAndResetDirty();
            }
        }
        if (sc != null)
        {
            sc.CacheAndResetDirty();
        }
        this.etcFlag.CacheAndReset();
        this.eutFlag.CacheAndReset();
        this.tpFlag.CacheAndReset();
        this.tcFlag.CacheAndReset();
        this.dpFlag.CacheAndReset();
        this.eubFlag.CacheAndReset();
        this.eulFlag.CacheAndReset();
        if (buffs != null)
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                buffs[i].CacheAndResetDirty();
            }
        }
    }

    /// <summary>
    /// Writes changes into a flat node N using dotted paths under key. For key "cur", a dirty pc
    /// becomes N["cur.pc"], and the second prop element writes its fields under the prefix
    /// "cur.prop.1".
    /// </summary>
    public void ToJsonLite(string key, SimpleJSON.JSONNode N)
    {
        // An object built with firstCreate true puts its full ToJson tree under key itself on the
        // first call and writes no dotted paths. The flag is cleared first, so later calls fall
        // through to the per-field path.
        if (this.isFirstCreated)
        {
            this.isFirstCreated = false;
            N[key] = ToJson();
            return;
        }
        if (this.pcFlag.isDirty)
        {
            string nkey = string.Format("{0}.{1}", key, "pc");
            N[nkey] = pc;
        }
        if (this.pdFlag.isDirty)
        {
            string nkey = string.Format("{0}.{1}", key, "pd");
            N[nkey] = pd;
        }
        // Children are always visited here without checking a flag; each child's ToJsonLite
        // decides what to write. The index in the path is the element's current list position.
        if (prop != null)
        {
            for (int i = 0; i < prop.Count; i++)
            {
                string nkey = string.Format("{0}.{1}.{2}", key, "prop", i);
                prop[i].ToJsonLite(nkey, N);
            }
        }
        // sc is written under "key.sc" whenever it is set, and its own ToJsonLite chooses the
        // fields.
        if (sc != null)
        {
            string nkey = string.Format("{0}.{1}", key, "sc");
            sc.ToJsonLite(nkey, N);
        }
        if (this.etcFlag.isDirty)
        {
            string nkey = string.Format("{0}.{1}", key, "etc");
            N[nkey] = etc;
        }
        if (this.eutFlag.isDirty)
        {
            string nkey = string.Format("{0}.{1}", key, "eut");
            N[nkey] = eut;
        }
        if (this.tpFlag.isDirty)
        {
            string nkey = string.Format("{0}.{1}", key, "tp");
            N[nkey] = tp;
        }
        if (this.tcFlag.isDirty)
        {
            string nkey = string.Format("{0}.{1}", key, "tc");
            N[nkey] = tc;
        }
        // The array is rebuilt from scratch, so the whole dp list replaces the stored one. In
        // SimpleJSON, indexer -1 appends, so entries keep their list order.
        if (this.dpFlag.isDirty)
        {
            string nkey = string.Format("{0}.{1}", key, "dp");
            N[nkey] = new SimpleJSON.JSONArray();
            for (int i = 0; i < this.dp.Count; i++)
            {
                N[nkey][-1] = dp[i];
            }
        }
        if (this.eubFlag.isDirty)
        {
            string nkey = string.Format("{0}.{1}", key, "eub");
            N[nkey] = eub;
        }
        if (this.eulFlag.isDirty)
        {
            string nkey = string.Format("{0}.{1}", key, "eul");
            N[nkey] = eul;
        }
        // Follows the same scheme as prop: the first buff writes under "cur.buffs.0" when key is
        // "cur".
        if (buffs != null)
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                string nkey = string.Format("{0}.{1}.{2}", key, "buffs", i);
                buffs[i].ToJsonLite(nkey, N);
            }
        }
    }

    /// <summary>
    /// Builds a full snapshot. Scalars are always written, even when zero; a null list or a null sc
    /// is left out rather than written as an empty value.
    /// </summary>
    public SimpleJSON.JSONNode ToJson()
    {
        SimpleJSON.JSONObject N = new SimpleJSON.JSONObject();
        N["pc"] = pc;
        N["pd"] = pd;
        if (prop != null)
        {
            N["prop"] = new SimpleJSON.JSONArray();
            for (int i = 0; i < prop.Count; i++)
            {
                // Each element is serialised in full with its own ToJson, not the lite form.
                N["prop"][-1] = prop[i].ToJson();
            }
        }
        if (sc != null)
        {
            N["sc"] = sc.ToJson();
        }
        N["etc"] = etc;
        N["eut"] = eut;
        N["tp"] = tp;
        N["tc"] = tc;
        if (dp != null)
        {
            N["dp"] = new SimpleJSON.JSONArray();
            for (int i = 0; i < dp.Count; i++)
            {
                N["dp"][-1] = dp[i];
            }
        }
        N["eub"] = eub;
        N["eul"] = eul;
        if (buffs != null)
        {
            N["buffs"] = new SimpleJSON.JSONArray();
            for (int i = 0; i < buffs.Count; i++)
            {
                N["buffs"][-1] = buffs[i].ToJson();
            }
        }
        return N;
    }

    /// <summary>
    /// Builds a new instance from a full snapshot. It assigns backing fields directly, so the
    /// setters never run and no dirty flag is marked. A missing key leaves the default zero, the
    /// empty list or the new sc.
    /// </summary>
    public static StorageCurrency Parse(SimpleJSON.JSONNode N)
    {
        var ret = new StorageCurrency();
        if (N["pc"] != null)
        {
            ret._pc = N["pc"].AsInt;
        }
        if (N["pd"] != null)
        {
            ret._pd = N["pd"].AsInt;
        }
        // A present key replaces the default list. If the value is not an array, AsArray yields
        // null and the result is an empty list. Null entries are skipped, so the indices after
        // them shift down by one.
        if (N["prop"] != null)
        {
            ret._prop = new System.Collections.Generic.List<StorageProps>();
            var _N = N["prop"].AsArray;
            if (_N != null)
            {
                for (int i = 0; i < _N.Count; i++)
                {
                    if (_N[i] == null) { continue; }
                    ret.prop.Add(StorageProps.Parse(_N[i]));
                }
            }
        }
        if (N["sc"] != null)
        {
            // A present sc replaces the default instance created by the field initializer.
            ret._sc = StorageSubCurrency.Parse(N["sc"]);
        }
        if (N["etc"] != null)
        {
            ret._etc = N["etc"].AsLong;
        }
        if (N["eut"] != null)
        {
            ret._eut = N["eut"].AsLong;
        }
        if (N["tp"] != null)
        {
            ret._tp = N["tp"].AsFloat;
        }
        if (N["tc"] != null)
        {
            ret._tc = N["tc"].AsInt;
        }
        if (N["dp"] != null)
        {
            ret._dp = new System.Collections.Generic.List<string>();
            var _N = N["dp"].AsArray;
            if (_N != null)
            {
                for (int i = 0; i < _N.Count; i++)
                {
                    if (_N[i] == null) { continue; }
                    // Value takes the string form of each entry, so dp always holds text.
                    ret.dp.Add(_N[i].Value);
                }
            }
        }
        if (N["eub"] != null)
        {
            ret._eub = N["eub"].AsLong;
        }
        if (N["eul"] != null)
        {
            ret._eul = N["eul"].AsLong;
        }
        // Follows the same pattern as prop: a present key replaces the default list, null entries
        // are dropped, and StorageBuff.Parse parses each buff.
        if (N["buffs"] != null)
        {
            ret._buffs = new System.Collections.Generic.List<StorageBuff>();
            var _N = N["buffs"].AsArray;
            if (_N != null)
            {
                for (int i = 0; i < _N.Count; i++)
                {
                    if (_N[i] == null) { continue; }
                    ret.buffs.Add(StorageBuff.Parse(_N[i]));
                }
            }
        }
        return ret;
    }

}
