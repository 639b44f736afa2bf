/*
 * Stores two integers with per-field change tracking; setters flag changes, ToJsonLite writes the
 * whole object once for a first-created item and otherwise only changed fields, and ToJson and
 * Parse convert the full state to and from SimpleJSON.
 */
using SimpleJSON;
public class StorageStarterOffer : StorageItem
{
	protected bool isFirstCreated;

	public StorageStarterOffer()
	{
	}

	public StorageStarterOffer(bool firstCreate)
	{
		this.isFirstCreated = firstCreate;
	}

	public int dt
	{
		get
		{
			return this._dt;
		}
		set
		{
			// The change is recorded only when this item and the static StorageDirtyFlag switch
			// are both active.
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.dtFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._dt = value;
		}
	}

	public int buy
	{
		get
		{
			return this._buy;
		}
		set
		{
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.buyFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._buy = value;
		}
	}

	public override bool IsDirty
	{
		get
		{
			return this.flag.isDirty || this.dtFlag.isDirty || this.buyFlag.isDirty;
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
			return this.flag.isAutoDirty || this.dtFlag.isAutoDirty || this.buyFlag.isAutoDirty;
		}
		set
		{
			// Setting IsAutoDirty pushes the same value into the item flag and both field flags.
			this.flag.isAutoDirty = value;
			this.dtFlag.isAutoDirty = value;
			this.buyFlag.isAutoDirty = value;
		}
	}

	public override void MergeDirty()
	{
		base.MergeDirty();
		// The base step runs before the field flags, as in CacheAndResetDirty below.
		this.dtFlag.Merge();
		this.buyFlag.Merge();
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		this.dtFlag.CacheAndReset();
		this.buyFlag.CacheAndReset();
	}

	public void ToJsonLite(string key, JSONNode N)
	{
		if (this.isFirstCreated)
		{
			this.isFirstCreated = false;
			N[key] = this.ToJson();
			return;
		}
		if (this.dtFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "dt");
			N[fieldKey] = this.dt;
		}
		if (this.buyFlag.isDirty)
		{
			// With key "offer" and buy dirty at 1, this writes N["offer.buy"] = 1; dt is skipped
			// unless its flag is set too.
			string fieldKey = string.Format("{0}.{1}", key, "buy");
			N[fieldKey] = this.buy;
		}
	}

	public JSONNode ToJson()
	{
		return new JSONObject
		{
			["dt"] = this.dt,
			["buy"] = this.buy
		};
	}

	public static StorageStarterOffer Parse(JSONNode N)
	{
		// Missing keys leave both fields at 0, and isFirstCreated is false.
		StorageStarterOffer storageStarterOffer = new StorageStarterOffer();
		if (N["dt"] != null)
		{
			storageStarterOffer._dt = N["dt"].AsInt;
		}
		if (N["buy"] != null)
		{
			storageStarterOffer._buy = N["buy"].AsInt;
		}
		return storageStarterOffer;
	}

	private int _dt;

	private int _buy;

	protected StorageDirtyFlag dtFlag = new StorageDirtyFlag();

	protected StorageDirtyFlag buyFlag = new StorageDirtyFlag();
}
