/*
 * Stores two code strings, a list of integer ids and an integer status, with per-field change
 * tracking. Setters flag a field only when it is reassigned. ToJsonLite and ToJson write the list
 * as a JSON array, and Parse rebuilds it entry by entry, skipping null entries.
 */
using System.Collections.Generic;
using SimpleJSON;
public class StorageReferral : StorageItem
{
	protected bool isFirstCreated;

	public StorageReferral()
	{
	}

	public StorageReferral(bool firstCreate)
	{
		this.isFirstCreated = firstCreate;
	}

	public string sCode
	{
		get
		{
			return this._sCode;
		}
		set
		{
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.sCodeFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._sCode = value;
		}
	}

	public List<int> stageIds
	{
		get
		{
			return this._stageIds;
		}
		set
		{
			// Only assigning a new list marks stageIds dirty; adding to or removing from the list
			// returned by the getter does not raise stageIdsFlag.
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.stageIdsFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._stageIds = value;
		}
	}

	public string oCode
	{
		get
		{
			return this._oCode;
		}
		set
		{
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.oCodeFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._oCode = value;
		}
	}

	public int sendStatus
	{
		get
		{
			return this._sendStatus;
		}
		set
		{
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.sendStatusFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._sendStatus = value;
		}
	}

	public override bool IsDirty
	{
		get
		{
			return this.flag.isDirty || this.sCodeFlag.isDirty || this.stageIdsFlag.isDirty || this.oCodeFlag.isDirty || this.sendStatusFlag.isDirty;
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
			return this.flag.isAutoDirty || this.sCodeFlag.isAutoDirty || this.stageIdsFlag.isAutoDirty || this.oCodeFlag.isAutoDirty || this.sendStatusFlag.isAutoDirty;
		}
		set
		{
			this.flag.isAutoDirty = value;
			this.sCodeFlag.isAutoDirty = value;
			this.stageIdsFlag.isAutoDirty = value;
			this.oCodeFlag.isAutoDirty = value;
			this.sendStatusFlag.isAutoDirty = value;
		}
	}

	public override void MergeDirty()
	{
		base.MergeDirty();
		this.sCodeFlag.Merge();
		this.stageIdsFlag.Merge();
		this.oCodeFlag.Merge();
		this.sendStatusFlag.Merge();
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		this.sCodeFlag.CacheAndReset();
		this.stageIdsFlag.CacheAndReset();
		this.oCodeFlag.CacheAndReset();
		this.sendStatusFlag.CacheAndReset();
	}

	public void ToJsonLite(string key, JSONNode N)
	{
		// A first-created item writes the full object, including the whole list, once.
		if (this.isFirstCreated)
		{
			this.isFirstCreated = false;
			N[key] = this.ToJson();
			return;
		}
		if (this.sCodeFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "sCode");
			N[fieldKey] = this.sCode;
		}
		if (this.stageIdsFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "stageIds");
			// The dirty list is sent whole, as a fresh array under "key.stageIds", not as separate
			// element changes.
			N[fieldKey] = new JSONArray();
			for (int i = 0; i < this.stageIds.Count; i++)
			{
				// Writing at index -1 appends in SimpleJSON, so ids keep their list order; a list
				// of 4 and 7 becomes the array [4,7].
				N[fieldKey][-1] = this.stageIds[i];
			}
		}
		if (this.oCodeFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "oCode");
			N[fieldKey] = this.oCode;
		}
		if (this.sendStatusFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "sendStatus");
			N[fieldKey] = this.sendStatus;
		}
	}

	public JSONNode ToJson()
	{
		JSONObject jsonobject = new JSONObject();
		jsonobject["sCode"] = this.sCode;
		// A null list leaves the stageIds key out of the full object instead of writing an empty
		// array.
		if (this.stageIds != null)
		{
			jsonobject["stageIds"] = new JSONArray();
			for (int i = 0; i < this.stageIds.Count; i++)
			{
				jsonobject["stageIds"][-1] = this.stageIds[i];
			}
		}
		jsonobject["oCode"] = this.oCode;
		jsonobject["sendStatus"] = this.sendStatus;
		return jsonobject;
	}

	public static StorageReferral Parse(JSONNode N)
	{
		StorageReferral storageReferral = new StorageReferral();
		if (N["sCode"] != null)
		{
			storageReferral._sCode = N["sCode"].Value;
		}
		// When the key is present, the default list is replaced by a new one, which stays empty if
		// the value is not an array; when the key is absent, the initialiser's empty list remains.
		if (N["stageIds"] != null)
		{
			storageReferral._stageIds = new List<int>();
			JSONArray asArray = N["stageIds"].AsArray;
			if (asArray != null)
			{
				for (int i = 0; i < asArray.Count; i++)
				{
					if (asArray[i] != null)
					{
						storageReferral.stageIds.Add(asArray[i].AsInt);
					}
				}
			}
		}
		if (N["oCode"] != null)
		{
			storageReferral._oCode = N["oCode"].Value;
		}
		if (N["sendStatus"] != null)
		{
			storageReferral._sendStatus = N["sendStatus"].AsInt;
		}
		return storageReferral;
	}

	private string _sCode;

	private List<int> _stageIds = new List<int>();

	private string _oCode;

	/// <summary>
	/// sendStatus starts at -1, and Parse keeps that value when the key is missing, so a loaded
	/// item without the key reads -1 rather than 0.
	/// </summary>
	private int _sendStatus = -1;

	protected StorageDirtyFlag sCodeFlag = new StorageDirtyFlag();

	protected StorageDirtyFlag stageIdsFlag = new StorageDirtyFlag();

	protected StorageDirtyFlag oCodeFlag = new StorageDirtyFlag();

	protected StorageDirtyFlag sendStatusFlag = new StorageDirtyFlag();
}
