/*
 * Stores two saved integers with per-field change tracking: setters raise field flags, ToJsonLite
 * emits changes as dotted key entries or the full object once, and Parse loads an instance without
 * marking anything dirty.
 */
using SimpleJSON;
public class StorageProps : StorageItem
{
	protected bool isFirstCreated;

	public StorageProps()
	{
	}

	public StorageProps(bool firstCreate)
	{
		this.isFirstCreated = firstCreate;
	}

	public int i
	{
		get
		{
			return this._i;
		}
		set
		{
			// Both the instance switch and the static switch must be on for the change to be
			// recorded; _i is assigned in any case.
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.iFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._i = value;
		}
	}

	public int n
	{
		get
		{
			return this._n;
		}
		set
		{
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.nFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._n = value;
		}
	}

	public override bool IsDirty
	{
		get
		{
			return this.flag.isDirty || this.iFlag.isDirty || this.nFlag.isDirty;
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
			return this.flag.isAutoDirty || this.iFlag.isAutoDirty || this.nFlag.isAutoDirty;
		}
		set
		{
			this.flag.isAutoDirty = value;
			this.iFlag.isAutoDirty = value;
			this.nFlag.isAutoDirty = value;
		}
	}

	public override void MergeDirty()
	{
		base.MergeDirty();
		this.iFlag.Merge();
		this.nFlag.Merge();
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		this.iFlag.CacheAndReset();
		this.nFlag.CacheAndReset();
	}

	public void ToJsonLite(string key, JSONNode N)
	{
		// A first-created item sends its full object once, under key itself rather than under
		// dotted field keys.
		if (this.isFirstCreated)
		{
			this.isFirstCreated = false;
			N[key] = this.ToJson();
			return;
		}
		if (this.iFlag.isDirty)
		{
			// For key "props" with only n dirty, just N["props.n"] is written; clean fields are
			// left out of N.
			string fieldKey = string.Format("{0}.{1}", key, "i");
			N[fieldKey] = this.i;
		}
		if (this.nFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "n");
			N[fieldKey] = this.n;
		}
	}

	public JSONNode ToJson()
	{
		return new JSONObject
		{
			["i"] = this.i,
			["n"] = this.n
		};
	}

	public static StorageProps Parse(JSONNode N)
	{
		StorageProps storageProps = new StorageProps();
		// Both fields are read with AsInt; absent keys keep 0.
		if (N["i"] != null)
		{
			storageProps._i = N["i"].AsInt;
		}
		if (N["n"] != null)
		{
			storageProps._n = N["n"].AsInt;
		}
		return storageProps;
	}

	private int _i;

	private int _n;

	protected StorageDirtyFlag iFlag = new StorageDirtyFlag();

	protected StorageDirtyFlag nFlag = new StorageDirtyFlag();
}
