/// <summary>
/// Holds save-data records as a tree of StorageItem nodes that each track which of their fields
/// changed and can write themselves to SimpleJSON either whole or as a set of changes. Setters mark
/// per-field StorageDirtyFlag objects, the IsDirty and IsAutoDirty getters combine those flags with
/// their children's answers, and MergeDirty, CacheAndResetDirty and the IsAutoDirty setter pass the
/// same call down the tree. StorageMapProxy owns StorageMap records, while StorageOffer and
/// StoragePromotion own their own child items. ToJsonLite writes dirty scalar fields under dotted
/// keys and recurses into children with longer keys, ToJson writes a full snapshot, and Parse
/// rebuilds an object from such a snapshot without marking any flag.
/// </summary>
public class StorageMap : StorageItem
{
	/// <summary>
	/// Set only by the bool constructor. The first ToJsonLite call then writes the whole object and
	/// clears it, so every later call falls through to per-field output.
	/// </summary>
	protected bool isFirstCreated;

	private int _mapId;

	/// <summary>
	/// Per-field flag for mapId, read by IsDirty, IsAutoDirty and ToJsonLite. Only the mapId setter
	/// marks it.
	/// </summary>
	protected StorageDirtyFlag mapIdFlag = new StorageDirtyFlag();

	/// <summary>
	/// Has no flag of its own. The dictionary key becomes a path segment in ToJsonLite: with key
	/// "m" and entry key "a", the entry writes under "m.levs.a".
	/// </summary>
	private System.Collections.Generic.Dictionary<string, StorageLevel> _levs = new System.Collections.Generic.Dictionary<string, StorageLevel>();

	/// <summary>
	/// Children are addressed by list index in ToJsonLite keys, so inserting or removing an item
	/// changes the keys of every item after it.
	/// </summary>
	private System.Collections.Generic.List<StorageContent> _contents = new System.Collections.Generic.List<StorageContent>();

	private System.Collections.Generic.List<StorageFood> _foods = new System.Collections.Generic.List<StorageFood>();

	private int _stage;

	protected StorageDirtyFlag stageFlag = new StorageDirtyFlag();

	/// <summary>
	/// Changes made in place, such as tasks.Add, bypass the setter and set no flag. Only assigning
	/// a list through the tasks property marks tasksFlag.
	/// </summary>
	private System.Collections.Generic.List<int> _tasks = new System.Collections.Generic.List<int>();

	protected StorageDirtyFlag tasksFlag = new StorageDirtyFlag();

	/// <summary>
	/// Used by Parse. It leaves isFirstCreated false, so ToJsonLite emits only dirty fields.
	/// </summary>
	public StorageMap()
	{
	}

	/// <summary>
	/// Pass true for a record not yet in stored data, so that its first ToJsonLite call writes the
	/// full ToJson snapshot.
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
			// Marks only when both the instance switch IsDirtyActive and the static
			// StorageDirtyFlag.isDirtyActive are on. The value is stored either way, so a change
			// made while either switch is off is never flagged.
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				mapIdFlag.isDirty = true;
				// Goes through the IsDirty setter further down, which sets the base flag in
				// addition to mapIdFlag.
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
			// Only the base flag is marked because levs has no field flag. ToJsonLite therefore
			// never writes the replacement dictionary as one value; it walks the entries that are
			// current when it runs.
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
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				tasksFlag.isDirty = true;
				IsDirty = true;
			}
			_tasks = value;
		}
	}

	/// <summary>
	/// Returns true as soon as the base flag, a field flag or any child reports dirty, so later
	/// children are not visited once one hit is found. Null collections are skipped.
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
				foreach (System.Collections.Generic.KeyValuePair<string, StorageLevel> lev in levs)
				{
					if (lev.Value.IsDirty)
					{
						return true;
					}
				}
			}
			if (contents != null)
			{
				for (int i = 0; i < contents.Count; i++)
				{
					if (contents[i].IsDirty)
					{
						return true;
					}
				}
			}
			if (foods != null)
			{
				for (int i = 0; i < foods.Count; i++)
				{
					if (foods[i].IsDirty)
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
		// Writes only the base flag and touches neither the field flags nor the children. Setting
		// false therefore does not make the getter return false while any of those is still dirty.
		set
		{
			flag.isDirty = value;
		}
	}

	/// <summary>
	/// Same order and short-circuiting as IsDirty, but reads the isAutoDirty bits of the flags and
	/// the children's IsAutoDirty.
	/// </summary>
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
				foreach (System.Collections.Generic.KeyValuePair<string, StorageLevel> lev in levs)
				{
					if (lev.Value.IsAutoDirty)
					{
						return true;
					}
				}
			}
			if (contents != null)
			{
				for (int i = 0; i < contents.Count; i++)
				{
					if (contents[i].IsAutoDirty)
					{
						return true;
					}
				}
			}
			if (foods != null)
			{
				for (int i = 0; i < foods.Count; i++)
				{
					if (foods[i].IsAutoDirty)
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
		// Unlike the IsDirty setter, this writes the value into every field flag and every child.
		// Setting it therefore changes the auto bit across the whole subtree, not only this
		// node's.
		set
		{
			flag.isAutoDirty = value;
			mapIdFlag.isAutoDirty = value;
			if (levs != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<string, StorageLevel> lev in levs)
				{
					lev.Value.IsAutoDirty = value;
				}
			}
			if (contents != null)
			{
				for (int i = 0; i < contents.Count; i++)
				{
					contents[i].IsAutoDirty = value;
				}
			}
			if (foods != null)
			{
				for (int i = 0; i < foods.Count; i++)
				{
					foods[i].IsAutoDirty = value;
				}
			}
			stageFlag.isAutoDirty = value;
			tasksFlag.isAutoDirty = value;
		}
	}

	/// <summary>
	/// Calls the base first, then each field flag and child in declaration order.
	/// CacheAndResetDirty uses the same order.
	/// </summary>
	public override void MergeDirty()
	{
		base.MergeDirty();
		mapIdFlag.Merge();
		if (levs != null)
		{
			foreach (System.Collections.Generic.KeyValuePair<string, StorageLevel> lev in levs)
			{
				lev.Value.MergeDirty();
			}
		}
		if (contents != null)
		{
			for (int i = 0; i < contents.Count; i++)
			{
				contents[i].MergeDirty();
			}
		}
		if (foods != null)
		{
			for (int i = 0; i < foods.Count; i++)
			{
				foods[i].MergeDirty();
			}
		}
		stageFlag.Merge();
		tasksFlag.Merge();
	}

	/// <summary>
	/// Mirrors MergeDirty over the same flags and children, calling CacheAndReset on the flags and
	/// CacheAndResetDirty on the children.
	/// </summary>
	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		mapIdFlag.CacheAndReset();
		if (levs != null)
		{
			foreach (System.Collections.Generic.KeyValuePair<string, StorageLevel> lev in levs)
			{
				lev.Value.CacheAndResetDirty();
			}
		}
		if (contents != null)
		{
			for (int i = 0; i < contents.Count; i++)
			{
				contents[i].CacheAndResetDirty();
			}
		}
		if (foods != null)
		{
			for (int i = 0; i < foods.Count; i++)
			{
				foods[i].CacheAndResetDirty();
			}
		}
		stageFlag.CacheAndReset();
		tasksFlag.CacheAndReset();
	}

	/// <summary>
	/// Writes into the shared node N using flat dotted keys rather than nested objects; for
	/// example, key "map.0" gives "map.0.stage". Scalars and tasks appear only when their flag is
	/// dirty. Children are always visited and decide for themselves. No flag other than
	/// isFirstCreated is changed here.
	/// </summary>
	public void ToJsonLite(string key, SimpleJSON.JSONNode N)
	{
		// This branch runs once. A newly created record is written as a full snapshot under key,
		// and the early return skips the per-field writes.
		if (isFirstCreated)
		{
			isFirstCreated = false;
			N[key] = ToJson();
			return;
		}
		if (mapIdFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "mapId");
			N[fieldKey] = mapId;
		}
		if (levs != null)
		{
			foreach (System.Collections.Generic.KeyValuePair<string, StorageLevel> lev in levs)
			{
				// Uses the dictionary key as the last segment. With key "map" and entry key "3",
				// the path is "map.levs.3".
				string childKey = string.Format("{0}.{1}.{2}", key, "levs", lev.Key);
				lev.Value.ToJsonLite(childKey, N);
			}
		}
		if (contents != null)
		{
			for (int i = 0; i < contents.Count; i++)
			{
				// Uses the list position as the last segment. With key "map", the third content
				// writes under "map.contents.2".
				string childKey = string.Format("{0}.{1}.{2}", key, "contents", i);
				contents[i].ToJsonLite(childKey, N);
			}
		}
		if (foods != null)
		{
			for (int i = 0; i < foods.Count; i++)
			{
				string childKey = string.Format("{0}.{1}.{2}", key, "foods", i);
				foods[i].ToJsonLite(childKey, N);
			}
		}
		if (stageFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "stage");
			N[fieldKey] = stage;
		}
		if (tasksFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "tasks");
			// The whole list is sent as a fresh array, never as a diff. In SimpleJSON an index of
			// -1 appends, so tasks [5, 9] produce the array [5, 9] in the same order.
			N[fieldKey] = new SimpleJSON.JSONArray();
			for (int i = 0; i < tasks.Count; i++)
			{
				N[fieldKey][-1] = tasks[i];
			}
		}
	}

	/// <summary>
	/// Builds a full snapshot. mapId and stage are always written, while each collection is written
	/// only when it is not null. Children write themselves through their own ToJson.
	/// </summary>
	public SimpleJSON.JSONNode ToJson()
	{
		SimpleJSON.JSONObject json = new SimpleJSON.JSONObject();
		json["mapId"] = mapId;
		if (levs != null)
		{
			json["levs"] = new SimpleJSON.JSONObject();
			foreach (System.Collections.Generic.KeyValuePair<string, StorageLevel> lev in levs)
			{
				json["levs"][lev.Key] = lev.Value.ToJson();
			}
		}
		if (contents != null)
		{
			json["contents"] = new SimpleJSON.JSONArray();
			for (int i = 0; i < contents.Count; i++)
			{
				json["contents"][-1] = contents[i].ToJson();
			}
		}
		if (foods != null)
		{
			json["foods"] = new SimpleJSON.JSONArray();
			for (int i = 0; i < foods.Count; i++)
			{
				json["foods"][-1] = foods[i].ToJson();
			}
		}
		json["stage"] = stage;
		if (tasks != null)
		{
			json["tasks"] = new SimpleJSON.JSONArray();
			for (int i = 0; i < tasks.Count; i++)
			{
				json["tasks"][-1] = tasks[i];
			}
		}
		return json;
	}

	/// <summary>
	/// Builds the object through the parameterless constructor and assigns backing fields directly,
	/// bypassing the setters so no flag is marked. A key that is missing leaves the initializer's
	/// value; for example, a missing "tasks" leaves an empty list and a missing "stage" leaves 0.
	/// </summary>
	public static StorageMap Parse(SimpleJSON.JSONNode N)
	{
		StorageMap storageMap = new StorageMap();
		if (N["mapId"] != null)
		{
			storageMap._mapId = N["mapId"].AsInt;
		}
		if (N["levs"] != null)
		{
			// A present levs key replaces the default dictionary. Entries with an empty key or a
			// null value are dropped.
			storageMap._levs = new System.Collections.Generic.Dictionary<string, StorageLevel>();
			foreach (System.Collections.Generic.KeyValuePair<string, SimpleJSON.JSONNode> lev in N["levs"])
			{
				if (string.IsNullOrEmpty(lev.Key) || lev.Value == null)
				{
					continue;
				}
				storageMap.levs.Add(lev.Key, StorageLevel.Parse(lev.Value));
			}
		}
		if (N["contents"] != null)
		{
			storageMap._contents = new System.Collections.Generic.List<StorageContent>();
			// If contents is present but is not an array, AsArray gives null and the field stays a
			// fresh empty list.
			SimpleJSON.JSONArray array = N["contents"].AsArray;
			if (array != null)
			{
				for (int i = 0; i < array.Count; i++)
				{
					// Null elements are skipped, which shifts later indices down. With a null at
					// JSON index 1, the element at JSON index 3 lands at list index 2.
					if (array[i] == null)
					{
						continue;
					}
					storageMap.contents.Add(StorageContent.Parse(array[i]));
				}
			}
		}
		if (N["foods"] != null)
		{
			storageMap._foods = new System.Collections.Generic.List<StorageFood>();
			SimpleJSON.JSONArray array = N["foods"].AsArray;
			if (array != null)
			{
				for (int i = 0; i < array.Count; i++)
				{
					if (array[i] == null)
					{
						continue;
					}
					storageMap.foods.Add(StorageFood.Parse(array[i]));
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
			SimpleJSON.JSONArray array = N["tasks"].AsArray;
			if (array != null)
			{
				for (int i = 0; i < array.Count; i++)
				{
					if (array[i] == null)
					{
						continue;
					}
					// Each element is read with AsInt.
					storageMap.tasks.Add(array[i].AsInt);
				}
			}
		}
		return storageMap;
	}
}
/// <summary>
/// Holds a list of StorageMap records and one scalar, lastLv. It follows the same flag and
/// serialization pattern as StorageMap, adding one level of nesting to the keys.
/// </summary>
public class StorageMapProxy : StorageItem
{
	protected bool isFirstCreated;

	/// <summary>
	/// Each map is addressed by index in ToJsonLite keys, such as "key.maps.0.mapId".
	/// </summary>
	private System.Collections.Generic.List<StorageMap> _maps = new System.Collections.Generic.List<StorageMap>();

	private int _lastLv;

	/// <summary>
	/// Per-field flag for lastLv. Only the lastLv setter marks it.
	/// </summary>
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
			// Only the base flag is marked. There is no maps-specific flag, so ToJsonLite walks
			// the maps that are present when it runs.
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

	/// <summary>
	/// Returns true on the base flag, the first dirty map, or lastLvFlag, in that order.
	/// </summary>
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
				for (int i = 0; i < maps.Count; i++)
				{
					if (maps[i].IsDirty)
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
				for (int i = 0; i < maps.Count; i++)
				{
					if (maps[i].IsAutoDirty)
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
			// Writes the value into the base flag, every map's subtree and lastLvFlag alike.
			flag.isAutoDirty = value;
			if (maps != null)
			{
				for (int i = 0; i < maps.Count; i++)
				{
					maps[i].IsAutoDirty = value;
				}
			}
			lastLvFlag.isAutoDirty = value;
		}
	}

	/// <summary>
	/// Calls the base first, then each map in list order, then lastLvFlag.
	/// </summary>
	public override void MergeDirty()
	{
		base.MergeDirty();
		if (maps != null)
		{
			for (int i = 0; i < maps.Count; i++)
			{
				maps[i].MergeDirty();
			}
		}
		lastLvFlag.Merge();
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		if (maps != null)
		{
			for (int i = 0; i < maps.Count; i++)
			{
				maps[i].CacheAndResetDirty();
			}
		}
		lastLvFlag.CacheAndReset();
	}

	/// <summary>
	/// With key "p", a dirty stage on the second map writes as N["p.maps.1.stage"], and a dirty
	/// lastLv writes as N["p.lastLv"].
	/// </summary>
	public void ToJsonLite(string key, SimpleJSON.JSONNode N)
	{
		// A proxy built with firstCreate true writes ToJson under key once. After that it behaves
		// like a parsed proxy.
		if (isFirstCreated)
		{
			isFirstCreated = false;
			N[key] = ToJson();
			return;
		}
		if (maps != null)
		{
			for (int i = 0; i < maps.Count; i++)
			{
				string childKey = string.Format("{0}.{1}.{2}", key, "maps", i);
				maps[i].ToJsonLite(childKey, N);
			}
		}
		if (lastLvFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "lastLv");
			N[fieldKey] = lastLv;
		}
	}

	/// <summary>
	/// Builds a full snapshot. lastLv is always written; maps is written only when it is not null.
	/// </summary>
	public SimpleJSON.JSONNode ToJson()
	{
		SimpleJSON.JSONObject json = new SimpleJSON.JSONObject();
		if (maps != null)
		{
			json["maps"] = new SimpleJSON.JSONArray();
			for (int i = 0; i < maps.Count; i++)
			{
				json["maps"][-1] = maps[i].ToJson();
			}
		}
		json["lastLv"] = lastLv;
		return json;
	}

	/// <summary>
	/// Builds the proxy from a snapshot. Each map is read through StorageMap.Parse, so every nested
	/// map also starts with no flag marked.
	/// </summary>
	public static StorageMapProxy Parse(SimpleJSON.JSONNode N)
	{
		StorageMapProxy storageMapProxy = new StorageMapProxy();
		if (N["maps"] != null)
		{
			storageMapProxy._maps = new System.Collections.Generic.List<StorageMap>();
			SimpleJSON.JSONArray array = N["maps"].AsArray;
			if (array != null)
			{
				for (int i = 0; i < array.Count; i++)
				{
					if (array[i] == null)
					{
						continue;
					}
					storageMapProxy.maps.Add(StorageMap.Parse(array[i]));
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
/// Holds only a list of int ids, guarded by one field flag.
/// </summary>
public class StorageNews : StorageItem
{
	protected bool isFirstCreated;

	private System.Collections.Generic.List<int> _newsIds = new System.Collections.Generic.List<int>();

	/// <summary>
	/// Marked only by assigning the newsIds property. Appending to the existing list does not mark
	/// it.
	/// </summary>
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
			// Same double switch as the other setters: both IsDirtyActive and
			// StorageDirtyFlag.isDirtyActive must be on for the flag to be set.
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				newsIdsFlag.isDirty = true;
				IsDirty = true;
			}
			_newsIds = value;
		}
	}

	/// <summary>
	/// With no children, this is dirty exactly when the base flag or newsIdsFlag is set.
	/// </summary>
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
		// The whole list is resent as a new array whenever the flag is set. For example, newsIds
		// [3, 7] under key "n" becomes N["n.newsIds"] = [3, 7].
		if (newsIdsFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "newsIds");
			N[fieldKey] = new SimpleJSON.JSONArray();
			for (int i = 0; i < newsIds.Count; i++)
			{
				N[fieldKey][-1] = newsIds[i];
			}
		}
	}

	/// <summary>
	/// Omits newsIds entirely when the list is null. The returned object then has no keys.
	/// </summary>
	public SimpleJSON.JSONNode ToJson()
	{
		SimpleJSON.JSONObject json = new SimpleJSON.JSONObject();
		if (newsIds != null)
		{
			json["newsIds"] = new SimpleJSON.JSONArray();
			for (int i = 0; i < newsIds.Count; i++)
			{
				json["newsIds"][-1] = newsIds[i];
			}
		}
		return json;
	}

	public static StorageNews Parse(SimpleJSON.JSONNode N)
	{
		StorageNews storageNews = new StorageNews();
		// When newsIds is absent the field keeps its empty initializer list, and when it is
		// present but not an array it becomes a fresh empty list.
		if (N["newsIds"] != null)
		{
			storageNews._newsIds = new System.Collections.Generic.List<int>();
			SimpleJSON.JSONArray array = N["newsIds"].AsArray;
			if (array != null)
			{
				for (int i = 0; i < array.Count; i++)
				{
					if (array[i] == null)
					{
						continue;
					}
					storageNews.newsIds.Add(array[i].AsInt);
				}
			}
		}
		return storageNews;
	}
}
/// <summary>
/// Holds a single string field with its own flag.
/// </summary>
public class StorageNewUpgrade : StorageItem
{
	protected bool isFirstCreated;

	/// <summary>
	/// Starts as null. Parse leaves it null when the key is missing.
	/// </summary>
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
			// The new string is stored whether or not the switches allow marking.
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

	/// <summary>
	/// Writes only the string field, and only when readNewUpgradesFlag is set. With key "u", the
	/// value goes to N["u.readNewUpgrades"].
	/// </summary>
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
			string fieldKey = string.Format("{0}.{1}", key, "readNewUpgrades");
			N[fieldKey] = readNewUpgrades;
		}
	}

	public SimpleJSON.JSONNode ToJson()
	{
		SimpleJSON.JSONObject json = new SimpleJSON.JSONObject();
		// Written unconditionally, with no null check, unlike the collection fields in other
		// classes.
		json["readNewUpgrades"] = readNewUpgrades;
		return json;
	}

	public static StorageNewUpgrade Parse(SimpleJSON.JSONNode N)
	{
		StorageNewUpgrade storageNewUpgrade = new StorageNewUpgrade();
		if (N["readNewUpgrades"] != null)
		{
			// Read through the node's Value text rather than a typed accessor.
			storageNewUpgrade._readNewUpgrades = N["readNewUpgrades"].Value;
		}
		return storageNewUpgrade;
	}
}
/// <summary>
/// Has no scalar fields of its own, so its ToJsonLite only delegates: starter writes under
/// "key.starter" and each festival offer under "key.festivalOffers.i".
/// </summary>
public class StorageOffer : StorageItem
{
	protected bool isFirstCreated;

	/// <summary>
	/// A single child object rather than a list. Every method of this class null-checks it before
	/// use.
	/// </summary>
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
			// Marks only the base flag. There is no starter-specific flag, so the replacement
			// reaches ToJsonLite only through the new starter's own output.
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
			// Checks the starter before the festival offers and stops at the first dirty one.
			if (starter != null && starter.IsDirty)
			{
				return true;
			}
			if (festivalOffers != null)
			{
				for (int i = 0; i < festivalOffers.Count; i++)
				{
					if (festivalOffers[i].IsDirty)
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
				for (int i = 0; i < festivalOffers.Count; i++)
				{
					if (festivalOffers[i].IsAutoDirty)
					{
						return true;
					}
				}
			}
			return false;
		}
		set
		{
			// Writes the value into the base flag, the starter if present, and every festival
			// offer.
			flag.isAutoDirty = value;
			if (starter != null)
			{
				starter.IsAutoDirty = value;
			}
			if (festivalOffers != null)
			{
				for (int i = 0; i < festivalOffers.Count; i++)
				{
					festivalOffers[i].IsAutoDirty = value;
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
			for (int i = 0; i < festivalOffers.Count; i++)
			{
				festivalOffers[i].MergeDirty();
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
			for (int i = 0; i < festivalOffers.Count; i++)
			{
				festivalOffers[i].CacheAndResetDirty();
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
		// Unlike the list children, starter has no index, so its path is just key plus ".starter".
		if (starter != null)
		{
			string childKey = string.Format("{0}.{1}", key, "starter");
			starter.ToJsonLite(childKey, N);
		}
		if (festivalOffers != null)
		{
			for (int i = 0; i < festivalOffers.Count; i++)
			{
				string childKey = string.Format("{0}.{1}.{2}", key, "festivalOffers", i);
				festivalOffers[i].ToJsonLite(childKey, N);
			}
		}
	}

	/// <summary>
	/// Builds a full snapshot. A null starter and a null festivalOffers list are both omitted.
	/// </summary>
	public SimpleJSON.JSONNode ToJson()
	{
		SimpleJSON.JSONObject json = new SimpleJSON.JSONObject();
		if (starter != null)
		{
			json["starter"] = starter.ToJson();
		}
		if (festivalOffers != null)
		{
			json["festivalOffers"] = new SimpleJSON.JSONArray();
			for (int i = 0; i < festivalOffers.Count; i++)
			{
				json["festivalOffers"][-1] = festivalOffers[i].ToJson();
			}
		}
		return json;
	}

	public static StorageOffer Parse(SimpleJSON.JSONNode N)
	{
		StorageOffer storageOffer = new StorageOffer();
		if (N["starter"] != null)
		{
			// Replaces the default starter only when the key exists. Otherwise the initializer's
			// new StorageStarterOffer stays in place.
			storageOffer._starter = StorageStarterOffer.Parse(N["starter"]);
		}
		if (N["festivalOffers"] != null)
		{
			storageOffer._festivalOffers = new System.Collections.Generic.List<StorageFestivalOffer>();
			SimpleJSON.JSONArray array = N["festivalOffers"].AsArray;
			if (array != null)
			{
				for (int i = 0; i < array.Count; i++)
				{
					if (array[i] == null)
					{
						continue;
					}
					// Null elements are skipped, so the list can be shorter than the JSON array.
					storageOffer.festivalOffers.Add(StorageFestivalOffer.Parse(array[i]));
				}
			}
		}
		return storageOffer;
	}
}
/// <summary>
/// Holds a list of StoragePromotionItem children, a list of strings named cur and a long named lt.
/// The last two have their own flags.
/// </summary>
public class StoragePromotion : StorageItem
{
	protected bool isFirstCreated;

	private System.Collections.Generic.List<StoragePromotionItem> _promotions = new System.Collections.Generic.List<StoragePromotionItem>();

	/// <summary>
	/// Marked only by assigning the cur property. Edits made to the list in place are not seen by
	/// the setter.
	/// </summary>
	private System.Collections.Generic.List<string> _cur = new System.Collections.Generic.List<string>();

	protected StorageDirtyFlag curFlag = new StorageDirtyFlag();

	/// <summary>
	/// Stored as long. Parse reads it with AsLong, and ToJson and ToJsonLite write it back as a
	/// number.
	/// </summary>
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
			// Only the base flag is marked. The promotions list has no field flag, so ToJsonLite
			// emits each current item's own changes.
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

	/// <summary>
	/// Combines the base flag, each promotion item, curFlag and ltFlag, returning at the first
	/// true.
	/// </summary>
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
				for (int i = 0; i < promotions.Count; i++)
				{
					if (promotions[i].IsDirty)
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
				for (int i = 0; i < promotions.Count; i++)
				{
					if (promotions[i].IsAutoDirty)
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
			// Writes the value into the base flag, every promotion item and both field flags.
			flag.isAutoDirty = value;
			if (promotions != null)
			{
				for (int i = 0; i < promotions.Count; i++)
				{
					promotions[i].IsAutoDirty = value;
				}
			}
			curFlag.isAutoDirty = value;
			ltFlag.isAutoDirty = value;
		}
	}

	/// <summary>
	/// Calls the base first, then each promotion item, then curFlag and ltFlag.
	/// </summary>
	public override void MergeDirty()
	{
		base.MergeDirty();
		if (promotions != null)
		{
			for (int i = 0; i < promotions.Count; i++)
			{
				promotions[i].MergeDirty();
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
			for (int i = 0; i < promotions.Count; i++)
			{
				promotions[i].CacheAndResetDirty();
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
			for (int i = 0; i < promotions.Count; i++)
			{
				// With key "pr", the second item writes its own changes under "pr.promotions.1".
				string childKey = string.Format("{0}.{1}.{2}", key, "promotions", i);
				promotions[i].ToJsonLite(childKey, N);
			}
		}
		if (curFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "cur");
			// Resends the whole cur list as a new array of strings whenever curFlag is set.
			N[fieldKey] = new SimpleJSON.JSONArray();
			for (int i = 0; i < cur.Count; i++)
			{
				N[fieldKey][-1] = cur[i];
			}
		}
		if (ltFlag.isDirty)
		{
			string fieldKey = string.Format("{0}.{1}", key, "lt");
			N[fieldKey] = lt;
		}
	}

	/// <summary>
	/// Builds a full snapshot. lt is always written; promotions and cur are written only when not
	/// null.
	/// </summary>
	public SimpleJSON.JSONNode ToJson()
	{
		SimpleJSON.JSONObject json = new SimpleJSON.JSONObject();
		if (promotions != null)
		{
			json["promotions"] = new SimpleJSON.JSONArray();
			for (int i = 0; i < promotions.Count; i++)
			{
				json["promotions"][-1] = promotions[i].ToJson();
			}
		}
		if (cur != null)
		{
			json["cur"] = new SimpleJSON.JSONArray();
			for (int i = 0; i < cur.Count; i++)
			{
				json["cur"][-1] = cur[i];
			}
		}
		json["lt"] = lt;
		return json;
	}

	public static StoragePromotion Parse(SimpleJSON.JSONNode N)
	{
		StoragePromotion storagePromotion = new StoragePromotion();
		if (N["promotions"] != null)
		{
			storagePromotion._promotions = new System.Collections.Generic.List<StoragePromotionItem>();
			SimpleJSON.JSONArray array = N["promotions"].AsArray;
			if (array != null)
			{
				for (int i = 0; i < array.Count; i++)
				{
					if (array[i] == null)
					{
						continue;
					}
					storagePromotion.promotions.Add(StoragePromotionItem.Parse(array[i]));
				}
			}
		}
		if (N["cur"] != null)
		{
			storagePromotion._cur = new System.Collections.Generic.List<string>();
			SimpleJSON.JSONArray array = N["cur"].AsArray;
			if (array != null)
			{
				for (int i = 0; i < array.Count; i++)
				{
					if (array[i] == null)
					{
						continue;
					}
					// Each string is taken from the element's Value text.
					storagePromotion.cur.Add(array[i].Value);
				}
			}
		}
		if (N["lt"] != null)
		{
			// Read with AsLong to match the long field.
			storagePromotion._lt = N["lt"].AsLong;
		}
		return storagePromotion;
	}
}
