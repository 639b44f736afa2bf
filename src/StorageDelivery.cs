/*
 * Stores a record with a few numeric fields and an ordered list of StorageDeliveryItem children,
 * and serializes it to SimpleJSON with the same full-or-changed-fields scheme its items use.
 * Scalar fields have their own dirty flags. The item list has none; instead, dirty queries,
 * auto-dirty state, merging and resetting are forwarded to every child. ToJsonLite hands each
 * child a key ending in its list index, so children write their own changes into the same node,
 * and Parse builds the children through StorageDeliveryItem.Parse.
 */
using System.Collections.Generic;
using SimpleJSON;

public class StorageDelivery : StorageItem
{
    protected bool isFirstCreated;
    /// <summary>
    /// The -1 defaults for ct, currItemIdx and currGT are also what Parse keeps when the key is
    /// absent. rf defaults to 0.
    /// </summary>
    private long _ct = -1;
    private int _currItemIdx = -1;
    private long _currGT = -1;
    private List<StorageDeliveryItem> _items = new List<StorageDeliveryItem>();
    private int _rf;

    protected StorageDirtyFlag ctFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag currItemIdxFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag currGTFlag = new StorageDirtyFlag();
    protected StorageDirtyFlag rfFlag = new StorageDirtyFlag();

    public StorageDelivery() { }

    public StorageDelivery(bool firstCreate)
    {
        isFirstCreated = firstCreate;
    }

    public long ct
    {
        get { return _ct; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                ctFlag.isDirty = true;
                IsDirty = true;
            }
            _ct = value;
        }
    }

    public int currItemIdx
    {
        get { return _currItemIdx; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                currItemIdxFlag.isDirty = true;
                IsDirty = true;
            }
            _currItemIdx = value;
        }
    }

    public long currGT
    {
        get { return _currGT; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                currGTFlag.isDirty = true;
                IsDirty = true;
            }
            _currGT = value;
        }
    }

    /// <summary>
    /// Assigning a list raises only the base flag, since there is no list flag. Adding or removing
    /// elements through the getter raises nothing.
    /// </summary>
    public List<StorageDeliveryItem> items
    {
        get { return _items; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                IsDirty = true;
            }
            _items = value;
        }
    }

    public int rf
    {
        get { return _rf; }
        set
        {
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                rfFlag.isDirty = true;
                IsDirty = true;
            }
            _rf = value;
        }
    }

    /// <summary>
    /// A dirty child makes the whole record dirty. The loop assumes there are no null elements, and
    /// Parse never adds any.
    /// </summary>
    public override bool IsDirty
    {
        get
        {
            if (flag.isDirty) return true;
            if (ctFlag.isDirty) return true;
            if (currItemIdxFlag.isDirty) return true;
            if (currGTFlag.isDirty) return true;
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].IsDirty) return true;
                }
            }
            if (rfFlag.isDirty) return true;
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
            if (flag.isAutoDirty) return true;
            if (ctFlag.isAutoDirty) return true;
            if (currItemIdxFlag.isAutoDirty) return true;
            if (currGTFlag.isAutoDirty) return true;
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].IsAutoDirty) return true;
                }
            }
            if (rfFlag.isAutoDirty) return true;
            return false;
        }
        // Also sets the value on each child currently in the list. Items added later keep whatever
        // state they already had.
        set
        {
            flag.isAutoDirty = value;
            ctFlag.isAutoDirty = value;
            currItemIdxFlag.isAutoDirty = value;
            currGTFlag.isAutoDirty = value;
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].IsAutoDirty = value;
                }
            }
            rfFlag.isAutoDirty = value;
        }
    }

    public override void MergeDirty()
    {
        base.MergeDirty();
        ctFlag.Merge();
        currItemIdxFlag.Merge();
        currGTFlag.Merge();
        if (items != null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].MergeDirty();
            }
        }
        rfFlag.Merge();
    }

    /// <summary>
    /// Children are reset in the same pass, so one call on the record covers every item in the
    /// list.
    /// </summary>
    public override void CacheAndResetDirty()
    {
        base.CacheAndResetDirty();
        ctFlag.CacheAndReset();
        currItemIdxFlag.CacheAndReset();
        currGTFlag.CacheAndReset();
        if (items != null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].CacheAndResetDirty();
            }
        }
        rfFlag.CacheAndReset();
    }

    /// <summary>
    /// Scalars go under dotted keys as in the other stores, but each child is always visited and
    /// receives its index in the key. With key "del", item 2's p0Id would go to
    /// N["del.items.2.p0Id"]. A child that was built with firstCreate writes itself whole at
    /// N["del.items.2"]. The base flag raised by the items setter is not read here.
    /// </summary>
    public void ToJsonLite(string key, JSONNode N)
    {
        if (isFirstCreated)
        {
            isFirstCreated = false;
            N[key] = ToJson();
            return;
        }
        if (ctFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "ct");
            N[keyNext] = ct;
        }
        if (currItemIdxFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "currItemIdx");
            N[keyNext] = currItemIdx;
        }
        if (currGTFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "currGT");
            N[keyNext] = currGT;
        }
        // Children are visited whether or not they are dirty, and each one decides what, if
        // anything, to write.
        if (items != null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                string keyNext = string.Format("{0}.{1}.{2}", key, "items", i);
                items[i].ToJsonLite(keyNext, N);
            }
        }
        if (rfFlag.isDirty)
        {
            string keyNext = string.Format("{0}.{1}", key, "rf");
            N[keyNext] = rf;
        }
    }

    /// <summary>
    /// Nests each child's ToJson in list order, so array positions match the indices that
    /// ToJsonLite puts in its keys.
    /// </summary>
    public JSONNode ToJson()
    {
        JSONObject N = new JSONObject();
        N["ct"] = ct;
        N["currItemIdx"] = currItemIdx;
        N["currGT"] = currGT;
        if (items != null)
        {
            N["items"] = new JSONArray();
            for (int i = 0; i < items.Count; i++)
            {
                N["items"][-1] = items[i].ToJson();
            }
        }
        N["rf"] = rf;
        return N;
    }

    /// <summary>
    /// Fields are assigned directly, so nothing is marked dirty. Neither the record nor its parsed
    /// children are first-created.
    /// </summary>
    public static StorageDelivery Parse(JSONNode N)
    {
        StorageDelivery mStorageDelivery = new StorageDelivery();
        if (N["ct"] != null)
        {
            mStorageDelivery._ct = N["ct"].AsLong;
        }
        if (N["currItemIdx"] != null)
        {
            mStorageDelivery._currItemIdx = N["currItemIdx"].AsInt;
        }
        if (N["currGT"] != null)
        {
            mStorageDelivery._currGT = N["currGT"].AsLong;
        }
        if (N["items"] != null)
        {
            mStorageDelivery._items = new List<StorageDeliveryItem>();
            JSONArray array = N["items"].AsArray;
            if (array != null)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    // Null entries are skipped, so any child after one moves down an index. Its
                    // keys in later ToJsonLite calls follow the new position.
                    if (array[i] == null)
                        continue;
                    mStorageDelivery.items.Add(StorageDeliveryItem.Parse(array[i]));
                }
            }
        }
        if (N["rf"] != null)
        {
            mStorageDelivery._rf = N["rf"].AsInt;
        }
        return mStorageDelivery;
    }
}
