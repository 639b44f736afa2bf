/*
 * Three persisted records built on one pattern: each field has a private backing value and its own
 * StorageDirtyFlag. A setter marks that field and the item dirty only when the instance's
 * IsDirtyActive and the static StorageDirtyFlag.isDirtyActive are both true. ToJson writes every
 * field. ToJsonLite writes the whole object once for an item built with firstCreate true, and
 * afterwards only the fields whose flag is dirty, under "key.field" paths. Parse fills the backing
 * fields directly from a full JSON object, so a freshly parsed item carries no dirty marks.
 */
using SimpleJSON;
using System.Collections.Generic;

public class StorageTask : StorageItem
{
	/// <summary>
	/// Only the bool constructor sets this, and the first ToJsonLite call clears it again.
	/// </summary>
	protected bool isFirstCreated;  // 第一次创建Storage时，会直接向远端Update全部节点

	/// <summary>
	/// Parse writes these backing fields directly so that loading does not mark fields dirty.
	/// </summary>
	long _taskLastRefresh;
	List<int> _taskId = new List<int>();     
	List<int> _taskProgress = new List<int>();     
	List<int> _tastReceived = new List<int>();     
	int _currentTaskRead;     
	int _bonusFlag;     
	int _lasLvTime;     

	/// <summary>
	/// One flag per field; ToJsonLite reads it to decide whether the field is written.
	/// </summary>
	protected StorageDirtyFlag taskLastRefreshFlag = new StorageDirtyFlag();
	public long taskLastRefresh
	{
		get { return _taskLastRefresh; }
		set
		{
			// The flag is set even when the new value equals the old one. When tracking is off,
			// the value still changes but ToJsonLite will not send it.
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				taskLastRefreshFlag.isDirty = true;
				IsDirty = true;
			}

			_taskLastRefresh = value;
		}
	}
	protected StorageDirtyFlag taskIdFlag = new StorageDirtyFlag();
	public List<int> taskId
	{
		get { return _taskId; }
		set
		{
			// Only assigning a list marks it. Adding to the returned list in place changes nothing
			// here, so callers assign the list back after editing it.
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				taskIdFlag.isDirty = true;
				IsDirty = true;
			}

			_taskId = value;
		}
	}
	protected StorageDirtyFlag taskProgressFlag = new StorageDirtyFlag();
	public List<int> taskProgress
	{
		get { return _taskProgress; }
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				taskProgressFlag.isDirty = true;
				IsDirty = true;
			}

			_taskProgress = value;
		}
	}
	protected StorageDirtyFlag tastReceivedFlag = new StorageDirtyFlag();
	public List<int> tastReceived
	{
		get { return _tastReceived; }
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				tastReceivedFlag.isDirty = true;
				IsDirty = true;
			}

			_tastReceived = value;
		}
	}
	protected StorageDirtyFlag currentTaskReadFlag = new StorageDirtyFlag();
	public int currentTaskRead
	{
		get { return _currentTaskRead; }
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				currentTaskReadFlag.isDirty = true;
				IsDirty = true;
			}

			_currentTaskRead = value;
		}
	}
	protected StorageDirtyFlag bonusFlagFlag = new StorageDirtyFlag();
	public int bonusFlag
	{
		get { return _bonusFlag; }
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				bonusFlagFlag.isDirty = true;
				IsDirty = true;
			}

			_bonusFlag = value;
		}
	}
	protected StorageDirtyFlag lasLvTimeFlag = new StorageDirtyFlag();
	public int lasLvTime
	{
		get { return _lasLvTime; }
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				lasLvTimeFlag.isDirty = true;
				IsDirty = true;
			}

			_lasLvTime = value;
		}
	}

	public override bool IsDirty
	{
		get
		{ 
			// The item counts as dirty if its own flag or any field flag is set.
			if(flag.isDirty) { return true; }
			if(taskLastRefreshFlag.isDirty) { return true; } 
			if(taskIdFlag.isDirty) { return true; } 
			if(taskProgressFlag.isDirty) { return true; } 
			if(tastReceivedFlag.isDirty) { return true; } 
			if(currentTaskReadFlag.isDirty) { return true; } 
			if(bonusFlagFlag.isDirty) { return true; } 
			if(lasLvTimeFlag.isDirty) { return true; } 

		return false; 
		}

		set
		{
			// The setter writes only the item's own flag. Assigning false therefore does not clear
			// the field flags, which are reset through CacheAndResetDirty.
			flag.isDirty = value;
		}
	}

	public override bool IsAutoDirty
	{
		get
		{ 
			if(flag.isAutoDirty) { return true; }
			if(taskLastRefreshFlag.isAutoDirty) { return true; } 
			if(taskIdFlag.isAutoDirty) { return true; } 
			if(taskProgressFlag.isAutoDirty) { return true; } 
			if(tastReceivedFlag.isAutoDirty) { return true; } 
			if(currentTaskReadFlag.isAutoDirty) { return true; } 
			if(bonusFlagFlag.isAutoDirty) { return true; } 
			if(lasLvTimeFlag.isAutoDirty) { return true; } 

		return false; 
		}

		// Unlike IsDirty, this setter pushes the value to the item flag and to every field flag.
		set
		{
			flag.isAutoDirty = value;
			taskLastRefreshFlag.isAutoDirty = value;
			taskIdFlag.isAutoDirty = value;
			taskProgressFlag.isAutoDirty = value;
			tastReceivedFlag.isAutoDirty = value;
			currentTaskReadFlag.isAutoDirty = value;
			bonusFlagFlag.isAutoDirty = value;
			lasLvTimeFlag.isAutoDirty = value;
		}
	}

	public override void MergeDirty()
	{
		// The base call runs first, then each field flag merges in declaration order.
		base.MergeDirty();
		taskLastRefreshFlag.Merge();
		taskIdFlag.Merge();
		taskProgressFlag.Merge();
		tastReceivedFlag.Merge();
		currentTaskReadFlag.Merge();
		bonusFlagFlag.Merge();
		lasLvTimeFlag.Merge();
	}

	public override void CacheAndResetDirty()
	{
		// Resets the base flags and every field flag, so a later ToJsonLite writes nothing until a
		// setter runs again.
		base.CacheAndResetDirty();
		taskLastRefreshFlag.CacheAndReset();
		taskIdFlag.CacheAndReset();
		taskProgressFlag.CacheAndReset();
		tastReceivedFlag.CacheAndReset();
		currentTaskReadFlag.CacheAndReset();
		bonusFlagFlag.CacheAndReset();
		lasLvTimeFlag.CacheAndReset();
	}

	public StorageTask()
	{
	}

	public StorageTask(bool firstCreate)
	{
		isFirstCreated = firstCreate;
	}  

	public void ToJsonLite(string key, JSONNode N)
	{
		if(isFirstCreated)
		{
			isFirstCreated = false;
			N[key] = ToJson();
			return;
		}

		if(taskLastRefreshFlag.isDirty)
		{
			// Paths join the parent key and the field name; a key of "task" gives
			// "task.taskLastRefresh".
			string _typestr = string.Format("{0}.{1}", key, "taskLastRefresh");
			N[_typestr] = taskLastRefresh;
		}
		if(taskIdFlag.isDirty)
		{
			string _typestr = string.Format("{0}.{1}", key, "taskId");
			// A dirty list is written whole as a new array, not as the changed entries.
			N[_typestr] = new JSONArray();
			for (int n = 0; n < taskId.Count; ++n) 
			{
				// In SimpleJSON, index -1 appends to the array.
				N[_typestr][-1] = taskId[n];
			}
		}
		if(taskProgressFlag.isDirty)
		{
			string _typestr = string.Format("{0}.{1}", key, "taskProgress");
			N[_typestr] = new JSONArray();
			for (int n = 0; n < taskProgress.Count; ++n) 
			{
				N[_typestr][-1] = taskProgress[n];
			}
		}
		if(tastReceivedFlag.isDirty)
		{
			string _typestr = string.Format("{0}.{1}", key, "tastReceived");
			N[_typestr] = new JSONArray();
			for (int n = 0; n < tastReceived.Count; ++n) 
			{
				N[_typestr][-1] = tastReceived[n];
			}
		}
		if(currentTaskReadFlag.isDirty)
		{
			string _typestr = string.Format("{0}.{1}", key, "currentTaskRead");
			N[_typestr] = currentTaskRead;
		}
		if(bonusFlagFlag.isDirty)
		{
			string _typestr = string.Format("{0}.{1}", key, "bonusFlag");
			N[_typestr] = bonusFlag;
		}
		if(lasLvTimeFlag.isDirty)
		{
			string _typestr = string.Format("{0}.{1}", key, "lasLvTime");
			N[_typestr] = lasLvTime;
		}
	}

	public JSONNode ToJson()
	{
		JSONObject N = new JSONObject();
		// Scalars are always written; a list that is null is left out instead of being written as
		// an empty array.
		N["taskLastRefresh"] = taskLastRefresh;
		if (null != taskId)
		{
			N["taskId"] = new JSONArray();
			for (int n = 0; n < taskId.Count; ++n) 
			{
				N["taskId"][-1] = taskId[n];
			}
		}
		if (null != taskProgress)
		{
			N["taskProgress"] = new JSONArray();
			for (int n = 0; n < taskProgress.Count; ++n) 
			{
				N["taskProgress"][-1] = taskProgress[n];
			}
		}
		if (null != tastReceived)
		{
			N["tastReceived"] = new JSONArray();
			for (int n = 0; n < tastReceived.Count; ++n) 
			{
				N["tastReceived"][-1] = tastReceived[n];
			}
		}
		N["currentTaskRead"] = currentTaskRead;
		N["bonusFlag"] = bonusFlag;
		N["lasLvTime"] = lasLvTime;
		return N;
	}

	public static StorageTask Parse(JSONNode N)
	{
		// The parameterless constructor leaves isFirstCreated false, so a parsed item sends only
		// dirty fields. Keys absent from N keep their defaults: empty lists and zero.
		StorageTask _S = new StorageTask();
		if(N["taskLastRefresh"]!=null)
		{
			_S._taskLastRefresh = N["taskLastRefresh"].AsLong;
		}
		if(N["taskId"]!=null)
		{
			_S._taskId = new List<int>();
			// If the value is not an array, AsArray yields null and the list stays empty but is
			// still replaced.
			JSONArray array = N["taskId"].AsArray;
			if (array != null)
			{
				for (int n = 0; n < array.Count; ++n) 
				{
					// Null elements are skipped, so the list can be shorter than the JSON array.
					if (array[n] == null)
					{
						continue;
					}
					// Adding through the getter does not touch taskIdFlag.
					_S.taskId.Add(array[n].AsInt);
				}
			}
		}
		if(N["taskProgress"]!=null)
		{
			_S._taskProgress = new List<int>();
			JSONArray array = N["taskProgress"].AsArray;
			if (array != null)
			{
				for (int n = 0; n < array.Count; ++n) 
				{
					if (array[n] == null)
					{
						continue;
					}
					_S.taskProgress.Add(array[n].AsInt);
				}
			}
		}
		if(N["tastReceived"]!=null)
		{
			_S._tastReceived = new List<int>();
			JSONArray array = N["tastReceived"].AsArray;
			if (array != null)
			{
				for (int n = 0; n < array.Count; ++n) 
				{
					if (array[n] == null)
					{
						continue;
					}
					_S.tastReceived.Add(array[n].AsInt);
				}
			}
		}
		if(N["currentTaskRead"]!=null)
		{
			_S._currentTaskRead = N["currentTaskRead"].AsInt;
		}
		if(N["bonusFlag"]!=null)
		{
			_S._bonusFlag = N["bonusFlag"].AsInt;
		}
		if(N["lasLvTime"]!=null)
		{
			_S._lasLvTime = N["lasLvTime"].AsInt;
		}

		return _S;
	}
}

/// <summary>
/// Same pattern as the record above, with a long timestamp, a list of longs and an int time.
/// </summary>
public class StorageUpload : StorageItem
{
	protected bool isFirstCreated;  // 第一次创建Storage时，会直接向远端Update全部节点

	long _uploadTime;     
	List<long> _updatingPath = new List<long>();     
	int _localTime;     

	protected StorageDirtyFlag uploadTimeFlag = new StorageDirtyFlag();
	public long uploadTime
	{
		get { return _uploadTime; }
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				uploadTimeFlag.isDirty = true;
				// Marks the item's own flag as well, so IsDirty reports true even before the field
				// flag is inspected.
				IsDirty = true;
			}

			_uploadTime = value;
		}
	}
	protected StorageDirtyFlag updatingPathFlag = new StorageDirtyFlag();
	public List<long> updatingPath
	{
		get { return _updatingPath; }
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				updatingPathFlag.isDirty = true;
				IsDirty = true;
			}

			// As with the other lists, only a new assignment is tracked.
			_updatingPath = value;
		}
	}
	protected StorageDirtyFlag localTimeFlag = new StorageDirtyFlag();
	public int localTime
	{
		get { return _localTime; }
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				localTimeFlag.isDirty = true;
				IsDirty = true;
			}

			_localTime = value;
		}
	}

	public override bool IsDirty
	{
		get
		{ 
			if(flag.isDirty) { return true; }
			if(uploadTimeFlag.isDirty) { return true; } 
			if(updatingPathFlag.isDirty) { return true; } 
			if(localTimeFlag.isDirty) { return true; } 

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
			if(flag.isAutoDirty) { return true; }
			// Any field's auto flag makes the whole item report auto-dirty.
			if(uploadTimeFlag.isAutoDirty) { return true; } 
			if(updatingPathFlag.isAutoDirty) { return true; } 
			if(localTimeFlag.isAutoDirty) { return true; } 

		return false; 
		}

		set
		{
			// Assigning a value sets it on the item flag and on every field flag at once.
			flag.isAutoDirty = value;
			uploadTimeFlag.isAutoDirty = value;
			updatingPathFlag.isAutoDirty = value;
			localTimeFlag.isAutoDirty = value;
		}
	}

	public override void MergeDirty()
	{
		base.MergeDirty();
		uploadTimeFlag.Merge();
		updatingPathFlag.Merge();
		localTimeFlag.Merge();
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		uploadTimeFlag.CacheAndReset();
		updatingPathFlag.CacheAndReset();
		localTimeFlag.CacheAndReset();
	}

	public StorageUpload()
	{
	}

	public StorageUpload(bool firstCreate)
	{
		isFirstCreated = firstCreate;
	}  

	public void ToJsonLite(string key, JSONNode N)
	{
		if(isFirstCreated)
		{
			isFirstCreated = false;
			// A first-created item sends its whole object, including the full updatingPath array.
			N[key] = ToJson();
			return;
		}

		if(uploadTimeFlag.isDirty)
		{
			string _typestr = string.Format("{0}.{1}", key, "uploadTime");
			N[_typestr] = uploadTime;
		}
		if(updatingPathFlag.isDirty)
		{
			string _typestr = string.Format("{0}.{1}", key, "updatingPath");
			// The list is written as a fresh array of longs under "key.updatingPath".
			N[_typestr] = new JSONArray();
			for (int n = 0; n < updatingPath.Count; ++n) 
			{
				N[_typestr][-1] = updatingPath[n];
			}
		}
		if(localTimeFlag.isDirty)
		{
			string _typestr = string.Format("{0}.{1}", key, "localTime");
			N[_typestr] = localTime;
		}
	}

	public JSONNode ToJson()
	{
		JSONObject N = new JSONObject();
		// uploadTime and localTime are always present in the output; updatingPath is left out only
		// when null.
		N["uploadTime"] = uploadTime;
		if (null != updatingPath)
		{
			N["updatingPath"] = new JSONArray();
			for (int n = 0; n < updatingPath.Count; ++n) 
			{
				N["updatingPath"][-1] = updatingPath[n];
			}
		}
		N["localTime"] = localTime;
		return N;
	}

	public static StorageUpload Parse(JSONNode N)
	{
		StorageUpload _S = new StorageUpload();
		if(N["uploadTime"]!=null)
		{
			// Read as a long to match the field type; localTime below is read as an int.
			_S._uploadTime = N["uploadTime"].AsLong;
		}
		if(N["updatingPath"]!=null)
		{
			// Each non-null element is stored with AsLong; null elements are dropped.
			_S._updatingPath = new List<long>();
			JSONArray array = N["updatingPath"].AsArray;
			if (array != null)
			{
				for (int n = 0; n < array.Count; ++n) 
				{
					if (array[n] == null)
					{
						continue;
					}
					_S.updatingPath.Add(array[n].AsLong);
				}
			}
		}
		if(N["localTime"]!=null)
		{
			_S._localTime = N["localTime"].AsInt;
		}

		return _S;
	}
}

/// <summary>
/// Smallest record of the three: one long and one int, both tracked with the same dirty-flag
/// pattern.
/// </summary>
public class StorageVipCustomer : StorageItem
{
	protected bool isFirstCreated;  // 第一次创建Storage时，会直接向远端Update全部节点

	long _dt;     
	int _num;     

	protected StorageDirtyFlag dtFlag = new StorageDirtyFlag();
	public long dt
	{
		get { return _dt; }
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				dtFlag.isDirty = true;
				// Sets the item flag too, keeping IsDirty true until the flags are reset.
				IsDirty = true;
			}

			_dt = value;
		}
	}
	protected StorageDirtyFlag numFlag = new StorageDirtyFlag();
	public int num
	{
		get { return _num; }
		set
		{
			if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
			{
				numFlag.isDirty = true;
				IsDirty = true;
			}

			_num = value;
		}
	}

	public override bool IsDirty
	{
		get
		{ 
			if(flag.isDirty) { return true; }
			if(dtFlag.isDirty) { return true; } 
			// The item is dirty if its own flag or either field flag is set.
			if(numFlag.isDirty) { return true; } 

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
			if(flag.isAutoDirty) { return true; }
			if(dtFlag.isAutoDirty) { return true; } 
			if(numFlag.isAutoDirty) { return true; } 

		return false; 
		}

		set
		{
			// Writes the value to the item flag and both field flags.
			flag.isAutoDirty = value;
			dtFlag.isAutoDirty = value;
			numFlag.isAutoDirty = value;
		}
	}

	public override void MergeDirty()
	{
		base.MergeDirty();
		dtFlag.Merge();
		numFlag.Merge();
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		dtFlag.CacheAndReset();
		numFlag.CacheAndReset();
	}

	public StorageVipCustomer()
	{
	}

	public StorageVipCustomer(bool firstCreate)
	{
		isFirstCreated = firstCreate;
	}  

	public void ToJsonLite(string key, JSONNode N)
	{
		if(isFirstCreated)
		{
			isFirstCreated = false;
			// After this first full write, later calls emit only "key.dt" and "key.num" when they
			// are dirty.
			N[key] = ToJson();
			return;
		}

		if(dtFlag.isDirty)
		{
			string _typestr = string.Format("{0}.{1}", key, "dt");
			N[_typestr] = dt;
		}
		if(numFlag.isDirty)
		{
			string _typestr = string.Format("{0}.{1}", key, "num");
			N[_typestr] = num;
		}
	}

	public JSONNode ToJson()
	{
		// Both fields are scalars, so an object initializer is enough and nothing is left out.
		return new JSONObject
		{
			["dt"] = dt,
			["num"] = num,
		};
	}

	public static StorageVipCustomer Parse(JSONNode N)
	{
		// A missing "dt" or "num" leaves the value at zero.
		StorageVipCustomer _S = new StorageVipCustomer();
		if(N["dt"]!=null)
		{
			_S._dt = N["dt"].AsLong;
		}
		if(N["num"]!=null)
		{
			_S._num = N["num"].AsInt;
		}

		return _S;
	}
}
