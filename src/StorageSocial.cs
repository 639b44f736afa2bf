/*
 * Stores an integer count and two long values that are saved with per-field change tracking. Each
 * setter records its field only while both dirty switches are on. IsDirty and IsAutoDirty join the
 * item flag with the three field flags, and the merge and cache-reset calls run the base step
 * before the field flags. ToJsonLite sends the full object once for a first-created item and
 * afterwards only changed fields.
 */
using SimpleJSON;
public class StorageSocial : StorageItem
{
	protected bool isFirstCreated;

	public StorageSocial()
	{
	}

	public StorageSocial(bool firstCreate)
	{
		this.isFirstCreated = firstCreate;
	}

	public int fcount
	{
		get
		{
			return this._fcount;
		}
		set
		{
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.fcountFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._fcount = value;
		}
	}

	public long sentEnergyTime
	{
		get
		{
			return this._sentEnergyTime;
		}
		set
		{
			// Parse reads both times with AsLong and fcount with AsInt, matching the field types.
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.sentEnergyTimeFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._sentEnergyTime = value;
		}
	}

	public long askEnergyTime
	{
		get
		{
			return this._askEnergyTime;
		}
		set
		{
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.askEnergyTimeFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._askEnergyTime = value;
		}
	}

	public override bool IsDirty
	{
		get
		{
			return this.flag.isDirty || this.fcountFlag.isDirty || this.sentEnergyTimeFlag.isDirty || this.askEnergyTimeFlag.isDirty;
		}
		// Assigning IsDirty changes only the item flag; a dirty field flag still makes the getter
		// return true.
		set
		{
			this.flag.isDirty = value;
		}
	}

	public override bool IsAutoDirty
	{
		get
		{
			return this.flag.isAutoDirty || this.fcountFlag.isAutoDirty || this.sentEnergyTimeFlag.isAutoDirty || this.askEnergyTimeFlag.isAutoDirty;
		}
		set
		{
			this.flag.isAutoDirty = value;
			this.fcountFlag.isAutoDirty = value;
			this.sentEnergyTimeFlag.isAutoDirty = value;
			this.askEnergyTimeFlag.isAutoDirty = value;
		}
	}

	public override void MergeDirty()
	{
		base.MergeDirty();
		this.fcountFlag.Merge();
		this.sentEnergyTimeFlag.Merge();
		this.askEnergyTimeFlag.Merge();
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		this.fcountFlag.CacheAndReset();
		this.sentEnergyTimeFlag.CacheAndReset();
		this.askEnergyTimeFlag.CacheAndReset();
	}

	public void ToJsonLite(string key, JSONNode N)
	{
		if (this.isFirstCreated)
		{
			this.isFirstCreated = false;
			// The marker is cleared before returning, so a second call writes dotted field keys
			// even if no flag was reset in between.
			N[key] = this.ToJson();
			return;
		}
		if (this.fcountFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "fcount");
			N[fieldKey] = this.fcount;
		}
		if (this.sentEnergyTimeFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "sentEnergyTime");
			// With key "social" and only sentEnergyTime changed, one entry
			// N["social.sentEnergyTime"] is written; flags are not cleared here.
			N[fieldKey] = this.sentEnergyTime;
		}
		if (this.askEnergyTimeFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "askEnergyTime");
			N[fieldKey] = this.askEnergyTime;
		}
	}

	public JSONNode ToJson()
	{
		return new JSONObject
		{
			["fcount"] = this.fcount,
			["sentEnergyTime"] = this.sentEnergyTime,
			["askEnergyTime"] = this.askEnergyTime
		};
	}

	public static StorageSocial Parse(JSONNode N)
	{
		// Loading assigns backing fields, not properties, so no field flag is raised and missing
		// keys stay 0.
		StorageSocial storageSocial = new StorageSocial();
		if (N["fcount"] != null)
		{
			storageSocial._fcount = N["fcount"].AsInt;
		}
		if (N["sentEnergyTime"] != null)
		{
			storageSocial._sentEnergyTime = N["sentEnergyTime"].AsLong;
		}
		if (N["askEnergyTime"] != null)
		{
			storageSocial._askEnergyTime = N["askEnergyTime"].AsLong;
		}
		return storageSocial;
	}

	private int _fcount;

	private long _sentEnergyTime;

	private long _askEnergyTime;

	protected StorageDirtyFlag fcountFlag = new StorageDirtyFlag();

	protected StorageDirtyFlag sentEnergyTimeFlag = new StorageDirtyFlag();

	protected StorageDirtyFlag askEnergyTimeFlag = new StorageDirtyFlag();
}
