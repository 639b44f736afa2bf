/*
 * Stores an integer and a string that are saved with per-field change tracking; setters flag
 * changes, ToJsonLite writes either the whole object once or only changed fields, and Parse
 * rebuilds an instance from JSON without raising flags.
 */
using SimpleJSON;
public class StorageRateUs : StorageItem
{
	protected bool isFirstCreated;

	public StorageRateUs()
	{
	}

	public StorageRateUs(bool firstCreate)
	{
		this.isFirstCreated = firstCreate;
	}

	public int liked
	{
		get
		{
			return this._liked;
		}
		set
		{
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.likedFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._liked = value;
		}
	}

	public string ratedVersion
	{
		get
		{
			return this._ratedVersion;
		}
		set
		{
			// With either switch off the new string is kept but ratedVersionFlag stays as it was,
			// so ToJsonLite will not send it.
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.ratedVersionFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._ratedVersion = value;
		}
	}

	public override bool IsDirty
	{
		get
		{
			return this.flag.isDirty || this.likedFlag.isDirty || this.ratedVersionFlag.isDirty;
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
			return this.flag.isAutoDirty || this.likedFlag.isAutoDirty || this.ratedVersionFlag.isAutoDirty;
		}
		// Setting applies one value to the item flag and both field flags, while reading is true
		// if any one of them is set.
		set
		{
			this.flag.isAutoDirty = value;
			this.likedFlag.isAutoDirty = value;
			this.ratedVersionFlag.isAutoDirty = value;
		}
	}

	public override void MergeDirty()
	{
		base.MergeDirty();
		this.likedFlag.Merge();
		this.ratedVersionFlag.Merge();
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		this.likedFlag.CacheAndReset();
		this.ratedVersionFlag.CacheAndReset();
	}

	public void ToJsonLite(string key, JSONNode N)
	{
		if (this.isFirstCreated)
		{
			this.isFirstCreated = false;
			N[key] = this.ToJson();
			return;
		}
		// Fields are checked in declaration order; each dirty one adds a "key.liked" or
		// "key.ratedVersion" entry beside whatever N already holds.
		if (this.likedFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "liked");
			N[fieldKey] = this.liked;
		}
		if (this.ratedVersionFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "ratedVersion");
			N[fieldKey] = this.ratedVersion;
		}
	}

	public JSONNode ToJson()
	{
		return new JSONObject
		{
			["liked"] = this.liked,
			["ratedVersion"] = this.ratedVersion
		};
	}

	public static StorageRateUs Parse(JSONNode N)
	{
		// A missing key leaves _ratedVersion null and _liked 0.
		StorageRateUs storageRateUs = new StorageRateUs();
		if (N["liked"] != null)
		{
			storageRateUs._liked = N["liked"].AsInt;
		}
		if (N["ratedVersion"] != null)
		{
			storageRateUs._ratedVersion = N["ratedVersion"].Value;
		}
		return storageRateUs;
	}

	private int _liked;

	private string _ratedVersion;

	protected StorageDirtyFlag likedFlag = new StorageDirtyFlag();

	protected StorageDirtyFlag ratedVersionFlag = new StorageDirtyFlag();
}
