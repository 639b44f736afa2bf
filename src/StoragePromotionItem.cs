/*
 * Keeps four saved values and records which of them changed, so a save can send only the changes.
 * Each setter raises its own field flag and the item flag; IsDirty and IsAutoDirty combine those
 * flags, and MergeDirty and CacheAndResetDirty run the base step and then the same step on each
 * field flag. ToJsonLite builds the partial update, ToJson builds the full object, and Parse reads
 * one back.
 */
using SimpleJSON;
public class StoragePromotionItem : StorageItem
{
	protected bool isFirstCreated;

	public StoragePromotionItem()
	{
	}

	public StoragePromotionItem(bool firstCreate)
	{
		this.isFirstCreated = firstCreate;
	}

	public string n
	{
		get
		{
			return this._n;
		}
		set
		{
			// A change is recorded only while both this item's IsDirtyActive and the static
			// StorageDirtyFlag.isDirtyActive are true; the value is stored either way.
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.nFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._n = value;
		}
	}

	public int i
	{
		get
		{
			return this._i;
		}
		set
		{
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.iFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._i = value;
		}
	}

	public long t
	{
		get
		{
			return this._t;
		}
		set
		{
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.tFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._t = value;
		}
	}

	public int c
	{
		get
		{
			return this._c;
		}
		set
		{
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.cFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._c = value;
		}
	}

	/// <summary>
	/// Writing sets only the item flag, so assigning false does not clear field flags, and those
	/// can keep the getter true.
	/// </summary>
	public override bool IsDirty
	{
		get
		{
			return this.flag.isDirty || this.nFlag.isDirty || this.iFlag.isDirty || this.tFlag.isDirty || this.cFlag.isDirty;
		}
		set
		{
			this.flag.isDirty = value;
		}
	}

	public override bool IsAutoDirty
	{
		get
		{
			return this.flag.isAutoDirty || this.nFlag.isAutoDirty || this.iFlag.isAutoDirty || this.tFlag.isAutoDirty || this.cFlag.isAutoDirty;
		}
		set
		{
			this.flag.isAutoDirty = value;
			this.nFlag.isAutoDirty = value;
			this.iFlag.isAutoDirty = value;
			this.tFlag.isAutoDirty = value;
			this.cFlag.isAutoDirty = value;
		}
	}

	public override void MergeDirty()
	{
		base.MergeDirty();
		this.nFlag.Merge();
		this.iFlag.Merge();
		this.tFlag.Merge();
		this.cFlag.Merge();
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		this.nFlag.CacheAndReset();
		this.iFlag.CacheAndReset();
		this.tFlag.CacheAndReset();
		this.cFlag.CacheAndReset();
	}

	public void ToJsonLite(string key, JSONNode N)
	{
		// After construction with true, the first call writes the whole object under key and
		// clears the marker; later calls write only dirty fields.
		if (this.isFirstCreated)
		{
			this.isFirstCreated = false;
			N[key] = this.ToJson();
			return;
		}
		if (this.nFlag.isDirty)
		{
			// Dirty fields use dotted keys: with key "promo" and i dirty at 3, N["promo.i"]
			// becomes 3. Flags are left set here.
			string fieldKey = string.Format("{0}.{1}", key, "n");
			N[fieldKey] = this.n;
		}
		if (this.iFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "i");
			N[fieldKey] = this.i;
		}
		if (this.tFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "t");
			N[fieldKey] = this.t;
		}
		if (this.cFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "c");
			N[fieldKey] = this.c;
		}
	}

	public JSONNode ToJson()
	{
		return new JSONObject
		{
			["n"] = this.n,
			["i"] = this.i,
			["t"] = this.t,
			["c"] = this.c
		};
	}

	public static StoragePromotionItem Parse(JSONNode N)
	{
		// Backing fields are filled directly, so loading marks nothing dirty; a key missing from N
		// compares equal to null in SimpleJSON and leaves the default.
		StoragePromotionItem storagePromotionItem = new StoragePromotionItem();
		if (N["n"] != null)
		{
			storagePromotionItem._n = N["n"].Value;
		}
		if (N["i"] != null)
		{
			storagePromotionItem._i = N["i"].AsInt;
		}
		if (N["t"] != null)
		{
			storagePromotionItem._t = N["t"].AsLong;
		}
		if (N["c"] != null)
		{
			storagePromotionItem._c = N["c"].AsInt;
		}
		return storagePromotionItem;
	}

	private string _n;

	private int _i;

	private long _t;

	private int _c;

	protected StorageDirtyFlag nFlag = new StorageDirtyFlag();

	protected StorageDirtyFlag iFlag = new StorageDirtyFlag();

	protected StorageDirtyFlag tFlag = new StorageDirtyFlag();

	protected StorageDirtyFlag cFlag = new StorageDirtyFlag();
}
