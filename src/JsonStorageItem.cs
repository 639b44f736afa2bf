/// <summary>
/// One map's saved progress. Every field that ToJson writes must also be handled in Parse, IsDirty,
/// IsAutoDirty, MergeDirty, CacheAndResetDirty and ToJsonLite, or it will be lost on save or load.
/// </summary>
public class StorageMap : StorageItem
{
	protected bool isFirstCreated;

	private int _mapId;

	protected StorageDirtyFlag mapIdFlag = new StorageDirtyFlag();

	private System.Collections.Generic.Dictionary<string, StorageLevel> _levs = new System.Collections.Generic.Dictionary<string, StorageLevel>();

	private System.Collections.Generic.List<StorageContent> _contents = new System.Collections.Generic.List<StorageContent>();

	private System.Collections.Generic.List<StorageFood> _foods = new System.Collections.Generic.List<StorageFood>();

	private int _stage;

	protected StorageDirtyFlag stageFlag = new StorageDirtyFlag();

	private System.Collections.Generic.List<int> _tasks = new System.Collections.Generic.List<int>();

	protected StorageDirtyFlag tasksFlag = new StorageDirtyFlag();

	public StorageMap()
	{
	}

	/// <summary>
	/// Pass true for a record that has no entry in the saved data yet, so its first ToJsonLite
	/// writes it in full.
	/// </summary>
	public StorageMap(bool firstCreate)
	{
		isFirstCreated = firstCreate;
	}

	public int mapId
	{
		get
		{
			return _mapId;
		}
		set
		{
			// Both the per-instance switch and the static StorageDirtyFlag.isDirtyActive must be
			// on for a change to be recorded. With either off, the value is stored but no flag is
			// raised, so ToJsonLite will not write it.
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				mapIdFlag.isDirty = true;
				IsDirty = true;
			}
			_mapId = value;
		}
	}

	public System.Collections.Generic.Dictionary<string, StorageLevel> levs
	{
		get
		{
			return _levs;
		}
		set
		{
			// Replacing the dictionary raises only the record-level flag; there is no levs field
			// flag. ToJsonLite reaches entries only through each StorageLevel's own ToJsonLite, so
			// entries are written by their own dirty state, not because the dictionary was
			// swapped.
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				IsDirty = true;
			}
			_levs = value;
		}
	}

	public System.Collections.Generic.List<StorageContent> contents
	{
		get
		{
			return _contents;
		}
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				IsDirty = true;
			}
			_contents = value;
		}
	}

	public System.Collections.Generic.List<StorageFood> foods
	{
		get
		{
			return _foods;
		}
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				IsDirty = true;
			}
			_foods = value;
		}
	}

	public int stage
	{
		get
		{
			return _stage;
		}
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				stageFlag.isDirty = true;
				IsDirty = true;
			}
			_stage = value;
		}
	}

	public System.Collections.Generic.List<int> tasks
	{
		get
		{
			return _tasks;
		}
		set
		{
			// Only assigning a new list raises tasksFlag. Adding to or removing from the list
			// returned by the getter changes nothing that ToJsonLite looks at.
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				tasksFlag.isDirty = true;
				IsDirty = true;
			}
			_tasks = value;
		}
	}

	/// <summary>
	/// True if the record flag, any field flag or any child record is dirty. Children are asked
	/// recursively, so one changed level makes the whole map dirty.
	/// </summary>
	public override bool IsDirty
	{
		get
		{
			if (flag.isDirty)
			{
				return true;
			}
			if (mapIdFlag.isDirty)
			{
				return true;
			}
			if (levs != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<string, StorageLevel> levy in levs)
				{
					if (levy.Value.IsDirty)
					{
						return true;
					}
				}
			}
			if (contents != null)
			{
				for (int num = 0; num < contents.Count; num++)
				{
					if (contents[num].IsDirty)
					{
						return true;
					}
				}
			}
			if (foods != null)
			{
				for (int num2 = 0; num2 < foods.Count; num2++)
				{
					if (foods[num2].IsDirty)
					{
						return true;
					}
				}
			}
			if (stageFlag.isDirty)
			{
				return true;
			}
			if (tasksFlag.isDirty)
			{
				return true;
			}
			return false;
		}
		// Sets only this record's own flag. Setting false leaves field flags and children as they
		// are, so the getter can still return true afterwards.
		set
		{
			flag.isDirty = value;
		}
	}

	public override bool IsAutoDirty
	{
		get
		{
			if (flag.isAutoDirty)
			{
				return true;
			}
			if (mapIdFlag.isAutoDirty)
			{
				return true;
			}
			if (levs != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<string, StorageLevel> levy in levs)
				{
					if (levy.Value.IsAutoDirty)
					{
						return true;
					}
				}
			}
			if (contents != null)
			{
				for (int num = 0; num < contents.Count; num++)
				{
					if (contents[num].IsAutoDirty)
					{
						return true;
					}
				}
			}
			if (foods != null)
			{
				for (int num2 = 0; num2 < foods.Count; num2++)
				{
					if (foods[num2].IsAutoDirty)
					{
						return true;
					}
				}
			}
			if (stageFlag.isAutoDirty)
			{
				return true;
			}
			if (tasksFlag.isAutoDirty)
			{
				return true;
			}
			return false;
		}
		// Unlike IsDirty, this setter pushes the value down to every field flag and every child
		// record.
		set
		{
			flag.isAutoDirty = value;
			mapIdFlag.isAutoDirty = value;
			if (levs != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<string, StorageLevel> levy in levs)
				{
					levy.Value.IsAutoDirty = value;
				}
			}
			if (contents != null)
			{
				for (int num = 0; num < contents.Count; num++)
				{
					contents[num].IsAutoDirty = value;
				}
			}
			if (foods != null)
			{
				for (int num2 = 0; num2 < foods.Count; num2++)
				{
					foods[num2].IsAutoDirty = value;
				}
			}
			stageFlag.isAutoDirty = value;
			tasksFlag.isAutoDirty = value;
		}
	}

	/// <summary>
	/// Walks the same flags and children as IsDirty, base class first. A new field or child list
	/// must be added here as well.
	/// </summary>
	public override void MergeDirty()
	{
		base.MergeDirty();
		mapIdFlag.Merge();
		if (levs != null)
		{
			foreach (System.Collections.Generic.KeyValuePair<string, StorageLevel> levy in levs)
			{
				levy.Value.MergeDirty();
			}
		}
		if (contents != null)
		{
			for (int num = 0; num < contents.Count; num++)
			{
				contents[num].MergeDirty();
			}
		}
		if (foods != null)
		{
			for (int num2 = 0; num2 < foods.Count; num2++)
			{
				foods[num2].MergeDirty();
			}
		}
		stageFlag.Merge();
		tasksFlag.Merge();
	}

	/// <summary>
	/// Walks the same flags and children as MergeDirty. A flag left out here stays set and would be
	/// written again on the next ToJsonLite.
	/// </summary>
	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		mapIdFlag.CacheAndReset();
		if (levs != null)
		{
			foreach (System.Collections.Generic.KeyValuePair<string, StorageLevel> levy in levs)
			{
				levy.Value.CacheAndResetDirty();
			}
		}
		if (contents != null)
		{
			for (int num = 0; num < contents.Count; num++)
			{
				contents[num].CacheAndResetDirty();
			}
		}
		if (foods != null)
		{
			for (int num2 = 0; num2 < foods.Count; num2++)
			{
				foods[num2].CacheAndResetDirty();
			}
		}
		stageFlag.CacheAndReset();
		tasksFlag.CacheAndReset();
	}

	public void ToJsonLite(string key, SimpleJSON.JSONNode N)
	{
		// A record built with firstCreate=true writes its whole ToJson() under the key once. The
		// flag is then cleared, so every later call writes only dirty fields as flat dotted paths.
		if (isFirstCreated)
		{
			isFirstCreated = false;
			N[key] = ToJson();
			return;
		}
		if (mapIdFlag.isDirty)
		{
			// The target node is flat: the dotted string is a single key, not a nested path. For
			// example, key "maps.0" gives the entry "maps.0.mapId".
			string aSKey = string.Format("{0}.{1}", key, "mapId");
			N[aSKey] = mapId;
		}
		if (levs != null)
		{
			foreach (System.Collections.Generic.KeyValuePair<string, StorageLevel> levy in levs)
			{
				// Dictionary entries are addressed by their string key. For example, "maps.0" plus
				// level key "7" hands "maps.0.levs.7" to the level, which appends its own field
				// names.
				string key2 = string.Format("{0}.{1}.{2}", key, "levs", levy.Key);
				levy.Value.ToJsonLite(key2, N);
			}
		}
		if (contents != null)
		{
			for (int num = 0; num < contents.Count; num++)
			{
				// List elements are addressed by position. For example, element 2 gets
				// "maps.0.contents.2", so reordering or inserting into the list changes which path
				// an element is written under.
				string key3 = string.Format("{0}.{1}.{2}", key, "contents", num);
				contents[num].ToJsonLite(key3, N);
			}
		}
		if (foods != null)
		{
			for (int num2 = 0; num2 < foods.Count; num2++)
			{
				string key4 = string.Format("{0}.{1}.{2}", key, "foods", num2);
				foods[num2].ToJsonLite(key4, N);
			}
		}
		if (stageFlag.isDirty)
		{
			string aSKey2 = string.Format("{0}.{1}", key, "stage");
			N[aSKey2] = stage;
		}
		if (tasksFlag.isDirty)
		{
			string aSKey3 = string.Format("{0}.{1}", key, "tasks");
			// A dirty tasks list is always rewritten as a whole array, never per element. Index -1
			// appends in SimpleJSON.
			N[aSKey3] = new SimpleJSON.JSONArray();
			for (int num3 = 0; num3 < tasks.Count; num3++)
			{
				N[aSKey3][-1] = tasks[num3];
			}
		}
	}

	/// <summary>
	/// Full snapshot. mapId and stage are always written, even when zero; null collections are left
	/// out rather than written as empty.
	/// </summary>
	public SimpleJSON.JSONNode ToJson()
	{
		SimpleJSON.JSONObject jSONObject = new SimpleJSON.JSONObject();
		jSONObject["mapId"] = mapId;
		if (levs != null)
		{
			jSONObject["levs"] = new SimpleJSON.JSONObject();
			foreach (System.Collections.Generic.KeyValuePair<string, StorageLevel> levy in levs)
			{
				jSONObject["levs"][levy.Key] = levy.Value.ToJson();
			}
		}
		if (contents != null)
		{
			jSONObject["contents"] = new SimpleJSON.JSONArray();
			for (int num = 0; num < contents.Count; num++)
			{
				jSONObject["contents"][-1] = contents[num].ToJson();
			}
		}
		if (foods != null)
		{
			jSONObject["foods"] = new SimpleJSON.JSONArray();
			for (int num2 = 0; num2 < foods.Count; num2++)
			{
				jSONObject["foods"][-1] = foods[num2].ToJson();
			}
		}
		jSONObject["stage"] = stage;
		if (tasks != null)
		{
			jSONObject["tasks"] = new SimpleJSON.JSONArray();
			for (int num3 = 0; num3 < tasks.Count; num3++)
			{
				jSONObject["tasks"][-1] = tasks[num3];
			}
		}
		return jSONObject;
	}

	/// <summary>
	/// Uses the parameterless constructor, so a parsed record is never treated as first-created and
	/// only writes changes afterwards.
	/// </summary>
	public static StorageMap Parse(SimpleJSON.JSONNode N)
	{
		StorageMap storageMap = new StorageMap();
		// A missing key yields a SimpleJSON placeholder that compares equal to null. This test
		// therefore keeps the default value when the key is absent.
		if (N["mapId"] != null)
		{
			// Parse writes the backing fields rather than the properties, so a freshly loaded
			// record starts with no field flags raised.
			storageMap._mapId = N["mapId"].AsInt;
		}
		if (N["levs"] != null)
		{
			storageMap._levs = new System.Collections.Generic.Dictionary<string, StorageLevel>();
			foreach (System.Collections.Generic.KeyValuePair<string, SimpleJSON.JSONNode> levy in N["levs"])
			{
				// Entries with an empty key or a null value are dropped rather than added to the
				// dictionary.
				if (string.IsNullOrEmpty(levy.Key) || levy.Value == null)
				{
					continue;
				}
				storageMap.levs.Add(levy.Key, StorageLevel.Parse(levy.Value));
			}
		}
		if (N["contents"] != null)
		{
			storageMap._contents = new System.Collections.Generic.List<StorageContent>();
			// A key that is present but not an array leaves an empty list, not the list from the
			// field initializer and not null.
			SimpleJSON.JSONArray asArray = N["contents"].AsArray;
			if (asArray != null)
			{
				for (int num = 0; num < asArray.Count; num++)
				{
					// Skipping a null element shifts every later element down one place. The
					// rebuilt list's indexes, which ToJsonLite uses as path segments, are those of
					// the compacted list.
					if (asArray[num] == null)
					{
						continue;
					}
					storageMap.contents.Add(StorageContent.Parse(asArray[num]));
				}
			}
		}
		if (N["foods"] != null)
		{
			storageMap._foods = new System.Collections.Generic.List<StorageFood>();
			SimpleJSON.JSONArray asArray2 = N["foods"].AsArray;
			if (asArray2 != null)
			{
				for (int num2 = 0; num2 < asArray2.Count; num2++)
				{
					if (asArray2[num2] == null)
					{
						continue;
					}
					storageMap.foods.Add(StorageFood.Parse(asArray2[num2]));
				}
			}
		}
		if (N["stage"] != null)
		{
			storageMap._stage = N["stage"].AsInt;
		}
		if (N["tasks"] != null)
		{
			storageMap._tasks = new System.Collections.Generic.List<int>();
			SimpleJSON.JSONArray asArray3 = N["tasks"].AsArray;
			if (asArray3 != null)
			{
				for (int num3 = 0; num3 < asArray3.Count; num3++)
				{
					if (asArray3[num3] == null)
					{
						continue;
					}
					storageMap.tasks.Add(asArray3[num3].AsInt);
				}
			}
		}
		return storageMap;
	}
}
/// <summary>
/// Holds the list of maps plus lastLv. Map entries are written under "maps.N" by list position.
/// </summary>
public class StorageMapProxy : StorageItem
{
	protected bool isFirstCreated;

	private System.Collections.Generic.List<StorageMap> _maps = new System.Collections.Generic.List<StorageMap>();

	private int _lastLv;

	protected StorageDirtyFlag lastLvFlag = new StorageDirtyFlag();

	public StorageMapProxy()
	{
	}

	public StorageMapProxy(bool firstCreate)
	{
		isFirstCreated = firstCreate;
	}

	public System.Collections.Generic.List<StorageMap> maps
	{
		get
		{
			return _maps;
		}
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				IsDirty = true;
			}
			_maps = value;
		}
	}

	public int lastLv
	{
		get
		{
			return _lastLv;
		}
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				lastLvFlag.isDirty = true;
				IsDirty = true;
			}
			_lastLv = value;
		}
	}

	public override bool IsDirty
	{
		get
		{
			if (flag.isDirty)
			{
				return true;
			}
			if (maps != null)
			{
				for (int num = 0; num < maps.Count; num++)
				{
					if (maps[num].IsDirty)
					{
						return true;
					}
				}
			}
			if (lastLvFlag.isDirty)
			{
				return true;
			}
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
			if (flag.isAutoDirty)
			{
				return true;
			}
			if (maps != null)
			{
				for (int num = 0; num < maps.Count; num++)
				{
					if (maps[num].IsAutoDirty)
					{
						return true;
					}
				}
			}
			if (lastLvFlag.isAutoDirty)
			{
				return true;
			}
			return false;
		}
		set
		{
			flag.isAutoDirty = value;
			if (maps != null)
			{
				for (int num = 0; num < maps.Count; num++)
				{
					maps[num].IsAutoDirty = value;
				}
			}
			lastLvFlag.isAutoDirty = value;
		}
	}

	public override void MergeDirty()
	{
		base.MergeDirty();
		if (maps != null)
		{
			for (int num = 0; num < maps.Count; num++)
			{
				maps[num].MergeDirty();
			}
		}
		lastLvFlag.Merge();
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		if (maps != null)
		{
			for (int num = 0; num < maps.Count; num++)
			{
				maps[num].CacheAndResetDirty();
			}
		}
		lastLvFlag.CacheAndReset();
	}

	public void ToJsonLite(string key, SimpleJSON.JSONNode N)
	{
		if (isFirstCreated)
		{
			isFirstCreated = false;
			N[key] = ToJson();
			return;
		}
		if (maps != null)
		{
			for (int num = 0; num < maps.Count; num++)
			{
				// Nesting compounds the dotted paths. For example, a proxy under key "mp" writes
				// the first map's stage as "mp.maps.0.stage".
				string key2 = string.Format("{0}.{1}.{2}", key, "maps", num);
				maps[num].ToJsonLite(key2, N);
			}
		}
		if (lastLvFlag.isDirty)
		{
			string aSKey = string.Format("{0}.{1}", key, "lastLv");
			N[aSKey] = lastLv;
		}
	}

	public SimpleJSON.JSONNode ToJson()
	{
		SimpleJSON.JSONObject jSONObject = new SimpleJSON.JSONObject();
		if (maps != null)
		{
			jSONObject["maps"] = new SimpleJSON.JSONArray();
			for (int num = 0; num < maps.Count; num++)
			{
				jSONObject["maps"][-1] = maps[num].ToJson();
			}
		}
		jSONObject["lastLv"] = lastLv;
		return jSONObject;
	}

	public static StorageMapProxy Parse(SimpleJSON.JSONNode N)
	{
		StorageMapProxy storageMapProxy = new StorageMapProxy();
		if (N["maps"] != null)
		{
			storageMapProxy._maps = new System.Collections.Generic.List<StorageMap>();
			SimpleJSON.JSONArray asArray = N["maps"].AsArray;
			if (asArray != null)
			{
				for (int num = 0; num < asArray.Count; num++)
				{
					if (asArray[num] == null)
					{
						continue;
					}
					storageMapProxy.maps.Add(StorageMap.Parse(asArray[num]));
				}
			}
		}
		if (N["lastLv"] != null)
		{
			storageMapProxy._lastLv = N["lastLv"].AsInt;
		}
		return storageMapProxy;
	}
}
/// <summary>
/// Read news ids. The list is written as a whole array whenever newsIdsFlag is dirty.
/// </summary>
public class StorageNews : StorageItem
{
	protected bool isFirstCreated;

	private System.Collections.Generic.List<int> _newsIds = new System.Collections.Generic.List<int>();

	protected StorageDirtyFlag newsIdsFlag = new StorageDirtyFlag();

	public StorageNews()
	{
	}

	public StorageNews(bool firstCreate)
	{
		isFirstCreated = firstCreate;
	}

	public System.Collections.Generic.List<int> newsIds
	{
		get
		{
			return _newsIds;
		}
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				// As with tasks, only assigning a new list raises this flag; changing the existing
				// list in place does not.
				newsIdsFlag.isDirty = true;
				IsDirty = true;
			}
			_newsIds = value;
		}
	}

	public override bool IsDirty
	{
		get
		{
			if (flag.isDirty)
			{
				return true;
			}
			if (newsIdsFlag.isDirty)
			{
				return true;
			}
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
			if (flag.isAutoDirty)
			{
				return true;
			}
			if (newsIdsFlag.isAutoDirty)
			{
				return true;
			}
			return false;
		}
		set
		{
			flag.isAutoDirty = value;
			newsIdsFlag.isAutoDirty = value;
		}
	}

	public override void MergeDirty()
	{
		base.MergeDirty();
		newsIdsFlag.Merge();
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		newsIdsFlag.CacheAndReset();
	}

	public void ToJsonLite(string key, SimpleJSON.JSONNode N)
	{
		if (isFirstCreated)
		{
			isFirstCreated = false;
			N[key] = ToJson();
			return;
		}
		if (newsIdsFlag.isDirty)
		{
			string aSKey = string.Format("{0}.{1}", key, "newsIds");
			N[aSKey] = new SimpleJSON.JSONArray();
			for (int num = 0; num < newsIds.Count; num++)
			{
				N[aSKey][-1] = newsIds[num];
			}
		}
	}

	public SimpleJSON.JSONNode ToJson()
	{
		SimpleJSON.JSONObject jSONObject = new SimpleJSON.JSONObject();
		if (newsIds != null)
		{
			jSONObject["newsIds"] = new SimpleJSON.JSONArray();
			for (int num = 0; num < newsIds.Count; num++)
			{
				jSONObject["newsIds"][-1] = newsIds[num];
			}
		}
		return jSONObject;
	}

	public static StorageNews Parse(SimpleJSON.JSONNode N)
	{
		StorageNews storageNews = new StorageNews();
		if (N["newsIds"] != null)
		{
			storageNews._newsIds = new System.Collections.Generic.List<int>();
			SimpleJSON.JSONArray asArray = N["newsIds"].AsArray;
			if (asArray != null)
			{
				for (int num = 0; num < asArray.Count; num++)
				{
					if (asArray[num] == null)
					{
						continue;
					}
					storageNews.newsIds.Add(asArray[num].AsInt);
				}
			}
		}
		return storageNews;
	}
}
/// <summary>
/// Single string field; its content is stored and written unchanged.
/// </summary>
public class StorageNewUpgrade : StorageItem
{
	protected bool isFirstCreated;

	private string _readNewUpgrades;

	protected StorageDirtyFlag readNewUpgradesFlag = new StorageDirtyFlag();

	public StorageNewUpgrade()
	{
	}

	public StorageNewUpgrade(bool firstCreate)
	{
		isFirstCreated = firstCreate;
	}

	public string readNewUpgrades
	{
		get
		{
			return _readNewUpgrades;
		}
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				readNewUpgradesFlag.isDirty = true;
				IsDirty = true;
			}
			_readNewUpgrades = value;
		}
	}

	public override bool IsDirty
	{
		get
		{
			if (flag.isDirty)
			{
				return true;
			}
			if (readNewUpgradesFlag.isDirty)
			{
				return true;
			}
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
			if (flag.isAutoDirty)
			{
				return true;
			}
			if (readNewUpgradesFlag.isAutoDirty)
			{
				return true;
			}
			return false;
		}
		set
		{
			flag.isAutoDirty = value;
			readNewUpgradesFlag.isAutoDirty = value;
		}
	}

	public override void MergeDirty()
	{
		base.MergeDirty();
		readNewUpgradesFlag.Merge();
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		readNewUpgradesFlag.CacheAndReset();
	}

	public void ToJsonLite(string key, SimpleJSON.JSONNode N)
	{
		if (isFirstCreated)
		{
			isFirstCreated = false;
			N[key] = ToJson();
			return;
		}
		if (readNewUpgradesFlag.isDirty)
		{
			string aSKey = string.Format("{0}.{1}", key, "readNewUpgrades");
			N[aSKey] = readNewUpgrades;
		}
	}

	public SimpleJSON.JSONNode ToJson()
	{
		SimpleJSON.JSONObject jSONObject = new SimpleJSON.JSONObject();
		jSONObject["readNewUpgrades"] = readNewUpgrades;
		return jSONObject;
	}

	public static StorageNewUpgrade Parse(SimpleJSON.JSONNode N)
	{
		StorageNewUpgrade storageNewUpgrade = new StorageNewUpgrade();
		if (N["readNewUpgrades"] != null)
		{
			// Value reads the node as text, whatever JSON type it holds.
			storageNewUpgrade._readNewUpgrades = N["readNewUpgrades"].Value;
		}
		return storageNewUpgrade;
	}
}
/// <summary>
/// Offers: a single starter offer plus a positional list of festival offers.
/// </summary>
public class StorageOffer : StorageItem
{
	protected bool isFirstCreated;

	private StorageStarterOffer _starter = new StorageStarterOffer();

	private System.Collections.Generic.List<StorageFestivalOffer> _festivalOffers = new System.Collections.Generic.List<StorageFestivalOffer>();

	public StorageOffer()
	{
	}

	public StorageOffer(bool firstCreate)
	{
		isFirstCreated = firstCreate;
	}

	public StorageStarterOffer starter
	{
		get
		{
			return _starter;
		}
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				IsDirty = true;
			}
			_starter = value;
		}
	}

	public System.Collections.Generic.List<StorageFestivalOffer> festivalOffers
	{
		get
		{
			return _festivalOffers;
		}
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				IsDirty = true;
			}
			_festivalOffers = value;
		}
	}

	public override bool IsDirty
	{
		get
		{
			if (flag.isDirty)
			{
				return true;
			}
			// The starter is checked for null, since it can be assigned null through the setter.
			if (starter != null && starter.IsDirty)
			{
				return true;
			}
			if (festivalOffers != null)
			{
				for (int num = 0; num < festivalOffers.Count; num++)
				{
					if (festivalOffers[num].IsDirty)
					{
						return true;
					}
				}
			}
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
			if (flag.isAutoDirty)
			{
				return true;
			}
			if (starter != null && starter.IsAutoDirty)
			{
				return true;
			}
			if (festivalOffers != null)
			{
				for (int num = 0; num < festivalOffers.Count; num++)
				{
					if (festivalOffers[num].IsAutoDirty)
					{
						return true;
					}
				}
			}
			return false;
		}
		set
		{
			flag.isAutoDirty = value;
			if (starter != null)
			{
				starter.IsAutoDirty = value;
			}
			if (festivalOffers != null)
			{
				for (int num = 0; num < festivalOffers.Count; num++)
				{
					festivalOffers[num].IsAutoDirty = value;
				}
			}
		}
	}

	public override void MergeDirty()
	{
		base.MergeDirty();
		if (starter != null)
		{
			starter.MergeDirty();
		}
		if (festivalOffers != null)
		{
			for (int num = 0; num < festivalOffers.Count; num++)
			{
				festivalOffers[num].MergeDirty();
			}
		}
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		if (starter != null)
		{
			starter.CacheAndResetDirty();
		}
		if (festivalOffers != null)
		{
			for (int num = 0; num < festivalOffers.Count; num++)
			{
				festivalOffers[num].CacheAndResetDirty();
			}
		}
	}

	public void ToJsonLite(string key, SimpleJSON.JSONNode N)
	{
		if (isFirstCreated)
		{
			isFirstCreated = false;
			N[key] = ToJson();
			return;
		}
		if (starter != null)
		{
			string key2 = string.Format("{0}.{1}", key, "starter");
			starter.ToJsonLite(key2, N);
		}
		if (festivalOffers != null)
		{
			for (int num = 0; num < festivalOffers.Count; num++)
			{
				// Festival offers are addressed by list index, like map contents.
				string key3 = string.Format("{0}.{1}.{2}", key, "festivalOffers", num);
				festivalOffers[num].ToJsonLite(key3, N);
			}
		}
	}

	public SimpleJSON.JSONNode ToJson()
	{
		SimpleJSON.JSONObject jSONObject = new SimpleJSON.JSONObject();
		if (starter != null)
		{
			jSONObject["starter"] = starter.ToJson();
		}
		if (festivalOffers != null)
		{
			jSONObject["festivalOffers"] = new SimpleJSON.JSONArray();
			for (int num = 0; num < festivalOffers.Count; num++)
			{
				jSONObject["festivalOffers"][-1] = festivalOffers[num].ToJson();
			}
		}
		return jSONObject;
	}

	public static StorageOffer Parse(SimpleJSON.JSONNode N)
	{
		StorageOffer storageOffer = new StorageOffer();
		if (N["starter"] != null)
		{
			// The default starter is kept when the key is absent; it is replaced only when the key
			// is present.
			storageOffer._starter = StorageStarterOffer.Parse(N["starter"]);
		}
		if (N["festivalOffers"] != null)
		{
			storageOffer._festivalOffers = new System.Collections.Generic.List<StorageFestivalOffer>();
			SimpleJSON.JSONArray asArray = N["festivalOffers"].AsArray;
			if (asArray != null)
			{
				for (int num = 0; num < asArray.Count; num++)
				{
					if (asArray[num] == null)
					{
						continue;
					}
					storageOffer.festivalOffers.Add(StorageFestivalOffer.Parse(asArray[num]));
				}
			}
		}
		return storageOffer;
	}
}
/// <summary>
/// Promotions list plus cur strings and the long lt. cur and lt each have their own field flag;
/// promotions rely on each item's flags.
/// </summary>
public class StoragePromotion : StorageItem
{
	protected bool isFirstCreated;

	private System.Collections.Generic.List<StoragePromotionItem> _promotions = new System.Collections.Generic.List<StoragePromotionItem>();

	private System.Collections.Generic.List<string> _cur = new System.Collections.Generic.List<string>();

	protected StorageDirtyFlag curFlag = new StorageDirtyFlag();

	private long _lt;

	protected StorageDirtyFlag ltFlag = new StorageDirtyFlag();

	public StoragePromotion()
	{
	}

	public StoragePromotion(bool firstCreate)
	{
		isFirstCreated = firstCreate;
	}

	public System.Collections.Generic.List<StoragePromotionItem> promotions
	{
		get
		{
			return _promotions;
		}
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				IsDirty = true;
			}
			_promotions = value;
		}
	}

	public System.Collections.Generic.List<string> cur
	{
		get
		{
			return _cur;
		}
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				curFlag.isDirty = true;
				IsDirty = true;
			}
			_cur = value;
		}
	}

	public long lt
	{
		get
		{
			return _lt;
		}
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				ltFlag.isDirty = true;
				IsDirty = true;
			}
			_lt = value;
		}
	}

	public override bool IsDirty
	{
		get
		{
			if (flag.isDirty)
			{
				return true;
			}
			if (promotions != null)
			{
				for (int num = 0; num < promotions.Count; num++)
				{
					if (promotions[num].IsDirty)
					{
						return true;
					}
				}
			}
			if (curFlag.isDirty)
			{
				return true;
			}
			if (ltFlag.isDirty)
			{
				return true;
			}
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
			if (flag.isAutoDirty)
			{
				return true;
			}
			if (promotions != null)
			{
				for (int num = 0; num < promotions.Count; num++)
				{
					if (promotions[num].IsAutoDirty)
					{
						return true;
					}
				}
			}
			if (curFlag.isAutoDirty)
			{
				return true;
			}
			if (ltFlag.isAutoDirty)
			{
				return true;
			}
			return false;
		}
		set
		{
			flag.isAutoDirty = value;
			if (promotions != null)
			{
				for (int num = 0; num < promotions.Count; num++)
				{
					promotions[num].IsAutoDirty = value;
				}
			}
			curFlag.isAutoDirty = value;
			ltFlag.isAutoDirty = value;
		}
	}

	public override void MergeDirty()
	{
		base.MergeDirty();
		if (promotions != null)
		{
			for (int num = 0; num < promotions.Count; num++)
			{
				promotions[num].MergeDirty();
			}
		}
		curFlag.Merge();
		ltFlag.Merge();
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		if (promotions != null)
		{
			for (int num = 0; num < promotions.Count; num++)
			{
				promotions[num].CacheAndResetDirty();
			}
		}
		curFlag.CacheAndReset();
		ltFlag.CacheAndReset();
	}

	public void ToJsonLite(string key, SimpleJSON.JSONNode N)
	{
		if (isFirstCreated)
		{
			isFirstCreated = false;
			N[key] = ToJson();
			return;
		}
		if (promotions != null)
		{
			for (int num = 0; num < promotions.Count; num++)
			{
				string key2 = string.Format("{0}.{1}.{2}", key, "promotions", num);
				promotions[num].ToJsonLite(key2, N);
			}
		}
		if (curFlag.isDirty)
		{
			string aSKey = string.Format("{0}.{1}", key, "cur");
			N[aSKey] = new SimpleJSON.JSONArray();
			// A dirty cur is rewritten as a whole array of strings.
			for (int num2 = 0; num2 < cur.Count; num2++)
			{
				N[aSKey][-1] = cur[num2];
			}
		}
		if (ltFlag.isDirty)
		{
			string aSKey2 = string.Format("{0}.{1}", key, "lt");
			N[aSKey2] = lt;
		}
	}

	public SimpleJSON.JSONNode ToJson()
	{
		SimpleJSON.JSONObject jSONObject = new SimpleJSON.JSONObject();
		if (promotions != null)
		{
			jSONObject["promotions"] = new SimpleJSON.JSONArray();
			for (int num = 0; num < promotions.Count; num++)
			{
				jSONObject["promotions"][-1] = promotions[num].ToJson();
			}
		}
		if (cur != null)
		{
			jSONObject["cur"] = new SimpleJSON.JSONArray();
			for (int num2 = 0; num2 < cur.Count; num2++)
			{
				jSONObject["cur"][-1] = cur[num2];
			}
		}
		jSONObject["lt"] = lt;
		return jSONObject;
	}

	public static StoragePromotion Parse(SimpleJSON.JSONNode N)
	{
		StoragePromotion storagePromotion = new StoragePromotion();
		if (N["promotions"] != null)
		{
			storagePromotion._promotions = new System.Collections.Generic.List<StoragePromotionItem>();
			SimpleJSON.JSONArray asArray = N["promotions"].AsArray;
			if (asArray != null)
			{
				for (int num = 0; num < asArray.Count; num++)
				{
					if (asArray[num] == null)
					{
						continue;
					}
					storagePromotion.promotions.Add(StoragePromotionItem.Parse(asArray[num]));
				}
			}
		}
		if (N["cur"] != null)
		{
			storagePromotion._cur = new System.Collections.Generic.List<string>();
			SimpleJSON.JSONArray asArray2 = N["cur"].AsArray;
			if (asArray2 != null)
			{
				for (int num2 = 0; num2 < asArray2.Count; num2++)
				{
					if (asArray2[num2] == null)
					{
						continue;
					}
					storagePromotion.cur.Add(asArray2[num2].Value);
				}
			}
		}
		if (N["lt"] != null)
		{
			// Read as long. AsInt would not hold values beyond the int range.
			storagePromotion._lt = N["lt"].AsLong;
		}
		return storagePromotion;
	}
}
