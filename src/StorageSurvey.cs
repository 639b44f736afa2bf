/*
 * Stores one saved integer with change tracking, written whole once for a first-created item and
 * then as a single dotted field when changed.
 */
using SimpleJSON;
public class StorageSurvey : StorageItem
{
	protected bool isFirstCreated;

	public StorageSurvey()
	{
	}

	public StorageSurvey(bool firstCreate)
	{
		this.isFirstCreated = firstCreate;
	}

	public int finishId
	{
		get
		{
			return this._finishId;
		}
		set
		{
			// With either switch off, finishId changes but no flag is raised.
			if (base.IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				this.finishIdFlag.isDirty = true;
				this.IsDirty = true;
			}
			this._finishId = value;
		}
	}

	public override bool IsDirty
	{
		get
		{
			return this.flag.isDirty || this.finishIdFlag.isDirty;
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
			return this.flag.isAutoDirty || this.finishIdFlag.isAutoDirty;
		}
		set
		{
			this.flag.isAutoDirty = value;
			this.finishIdFlag.isAutoDirty = value;
		}
	}

	public override void MergeDirty()
	{
		base.MergeDirty();
		this.finishIdFlag.Merge();
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		this.finishIdFlag.CacheAndReset();
	}

	public void ToJsonLite(string key, JSONNode N)
	{
		if (this.isFirstCreated)
		{
			this.isFirstCreated = false;
			N[key] = this.ToJson();
			return;
		}
		// For key "survey" with finishId changed to 5, the update is N["survey.finishId"] = 5.
		if (this.finishIdFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "finishId");
			N[fieldKey] = this.finishId;
		}
	}

	public JSONNode ToJson()
	{
		return new JSONObject
		{
			["finishId"] = this.finishId
		};
	}

	public static StorageSurvey Parse(JSONNode N)
	{
		StorageSurvey storageSurvey = new StorageSurvey();
		if (N["finishId"] != null)
		{
			// A missing key leaves the initialiser's -1 rather than 0, and nothing is flagged
			// because the backing field is set directly.
			storageSurvey._finishId = N["finishId"].AsInt;
		}
		return storageSurvey;
	}

	private int _finishId = -1;

	protected StorageDirtyFlag finishIdFlag = new StorageDirtyFlag();
}
