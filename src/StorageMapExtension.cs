/*
 * Extension methods over map storage: finding or creating maps and levels, per-map content and
 * food upgrade levels, and completed tasks. Lookups scan lists linearly and stop at the first
 * matching id. A content or food id that was never stored reports level 1. Edits made in place are
 * followed by assigning the collection back to itself so the change is recorded. The clear methods
 * replace a list and then request an immediate upload.
 */
using System.Collections.Generic;
using CK.Slots;

public static class StorageMapExtension
{
	public static StorageMap GetStorageMap(this StorageMapProxy _this, int mapId, bool autoCreate = true)
	{
		StorageMap map = null;
		// Returns the first map with a matching id, or null if there is none and autoCreate is
		// false.
		for (int i = 0; i < _this.maps.Count; ++i)
		{
			if (_this.maps[i].mapId == mapId)
			{
				map = _this.maps[i];
				break;
			}
		}

		if (map == null && autoCreate)
		{

			map = new StorageMap(true) //标记StorageMap_First，省流量设定
			{
				mapId = mapId,
			};
			// A map with an id of 0 or below is still returned, but it is not added to `maps` and
			// no upload is requested.
			if (mapId > 0)
			{
				_this.maps.Add(map);
				_this.maps = _this.maps; //强制刷一次maps，由于外边打开的StorageMap是Local的，这里强制刷一下

				// 新创建的map也立即上传
				SingletonPersistent<StorageManager>.Instance.SetUploadImmediately();
			}
		}

		return map;
	}

	public static StorageLevel GetLevel(this StorageMap _this, int levelId)
	{
		StorageLevel level = null;
		// Levels are keyed by the level id as a string; a null dictionary or a missing id yields
		// null.
		string levelIdStr = levelId.ToString();
		if (_this.levs != null && _this.levs.ContainsKey(levelIdStr))
			level = _this.levs[levelIdStr];

		return level;
	}

	public static StorageLevel GetOrCreateLevel(this StorageMap _this, int levelId)
	{
		if (_this.levs == null)
			_this.levs = new Dictionary<string, StorageLevel>();

		StorageLevel level = null;
		string levelIdStr = levelId.ToString();
		if (_this.levs.ContainsKey(levelIdStr))
		{
			level = _this.levs[levelIdStr];
		}
		else
		{
			// A new level is added to the dictionary at once, so the next call returns the same
			// object.
			level = new StorageLevel();
			_this.levs.Add(levelIdStr, level);
		}

		return level;
	}

	public static void AddLevel(this StorageMap _this, int levelId, StorageLevel level)
	{
		if (_this.levs == null)
			_this.levs = new Dictionary<string, StorageLevel>();

		// Replaces any existing level stored under the same id.
		_this.levs[levelId.ToString()] = level;
	}

	public static void ClearAllMaps(this StorageMapProxy _this)
	{
		// All maps are dropped, including their levels, contents, foods and tasks.
		_this.maps = new List<StorageMap>();

		// 立即上传StorageMap
		Singleton<HttpManager>.Instance.UploadStorage(null, true);
	}

	// -----------------------  厨师 -----------------------
	public static int GetContentLevel(this StorageMap _this, int contentId)
	{
		StorageContent content = null;
		for (int i = 0; i < _this.contents.Count; ++i)
		{
			if (_this.contents[i].id == contentId)
			{
				content = _this.contents[i];
				break;
			}
		}

		// An id that was never stored reports level 1, not 0.
		return content == null ? 1 : content.lv;
	}

	public static void SetContentLevel(this StorageMap _this, int contentId, int level)
	{
		StorageContent content = null;
		for (int i = 0; i < _this.contents.Count; ++i)
		{
			if (_this.contents[i].id == contentId)
			{
				content = _this.contents[i];
				break;
			}
		}

		if (content == null)
		{
			content = new StorageContent(true)
			{
				id = contentId,
			};
			_this.contents.Add(content);
		}

		// The level is stored as given, with no range check. Reassigning the list afterwards
		// records the change even when the entry already existed.
		content.lv = level;
		_this.contents = _this.contents;//强制刷一次contents
	}

	// -----------------------  食材 -----------------------
	public static int GetFoodLevel(this StorageMap _this, int foodId)
	{
		StorageFood food = null;
		for (int i = 0; i < _this.foods.Count; ++i)
		{
			if (_this.foods[i].id == foodId)
			{
				food = _this.foods[i];
				break;
			}
		}

		// Same default as contents: a food id that was never stored counts as level 1.
		return food == null ? 1 : food.lv;
	}

	public static void SetFoodLevel(this StorageMap _this, int foodId, int level)
	{
		StorageFood food = null;
		for (int i = 0; i < _this.foods.Count; ++i)
		{
			if (_this.foods[i].id == foodId)
			{
				food = _this.foods[i];
				break;
			}
		}

		if (food == null)
		{
			food = new StorageFood(true)
			{
				id = foodId,
			};
			_this.foods.Add(food);
		}

		food.lv = level;
		_this.foods = _this.foods;//强制刷一次foods
	}

	// -----------------------  清理 -----------------------
	public static void ClearContentLevel(this StorageMap _this)
	{
		_this.contents = new List<StorageContent>();
		// Upgrade progress kept elsewhere is reset together with the stored levels.
		Singleton<BackgroundDataManager>.Instance.ClearNewUpgradeData();

		// 立即上传StorageMap
		Singleton<HttpManager>.Instance.UploadStorage(null, true);
	}

	public static void ClearFoodLevel(this StorageMap _this)
	{
		_this.foods = new List<StorageFood>();
		// Food levels are cleared the same way contents are, and the same background upgrade data
		// is reset.
		Singleton<BackgroundDataManager>.Instance.ClearNewUpgradeData();

		// 立即上传StorageMap
		Singleton<HttpManager>.Instance.UploadStorage(null, true);
	}

	// -----------------------  统计 -----------------------
	// 得到食材的升级总数
	public static int GetCurrentTotalFoodUpgradeLevel(this StorageMap _this)
	{
		int totalLevel = 0;
		for (int i = 0; i < _this.foods.Count; ++i)
		{
			// Sums only stored entries; ids never set are not counted, even though GetFoodLevel
			// reports 1 for them. Foods at levels 3 and 2 give 5.
			totalLevel += _this.foods[i].lv;
		}

		return totalLevel;
	}

	// 得到厨师的升级总数
	public static int GetCurrentTotalCookUpgradeLevel(this StorageMap _this)
	{
		int totalLevel = 0;
		for (int i = 0; i < _this.contents.Count; ++i)
		{
			// Same summing as foods, over content entries only.
			totalLevel += _this.contents[i].lv;
		}

		return totalLevel;
	}

	// Tasks
	public static bool IsTaskDone(this StorageMap _this, int taskId)
	{
		// A null list means no task has been recorded, so nothing counts as done.
		if (_this.tasks == null)
			return false;

		return _this.tasks.Contains(taskId);
	}

	public static void MarkTaskDone(this StorageMap _this, int taskId)
	{
		if (_this.tasks == null)
			_this.tasks = new List<int>();
		else
		{
			// A duplicate id returns early, so each task id is stored at most once.
			if (_this.tasks.Contains(taskId))
				return;

			// Here the setter runs before the Add, and the Add then grows that same list in place.
			_this.tasks = _this.tasks;//强制刷
		}

		_this.tasks.Add(taskId);
	}
}
