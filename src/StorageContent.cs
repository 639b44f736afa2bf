/*
 * Holds one content record with an id and an lv, using the same dirty-tracking scheme as
 * StorageChallenge. Setters mark a per-field flag and the item when both dirty switches are on,
 * and the flag operations run on the base class first and then on the two field flags. ToJsonLite
 * sends the full object once for a newly created record and after that only changed fields under
 * dotted keys. Parse restores both values without marking them dirty.
 */
using SimpleJSON;
using UnityEngine;

public class StorageContent : StorageItem
{
    // Params
    protected bool isFirstCreated = false;
    
    private int _id;
    /// <summary>
    /// lv starts at 1, and Parse keeps 1 when the lv key is absent; id defaults to 0.
    /// </summary>
    private int _lv = 1;
    
    // Dirty params
    protected StorageDirtyFlag idFlag = new StorageDirtyFlag();
    
    protected StorageDirtyFlag lvFlag = new StorageDirtyFlag();
    
    public StorageContent()
    {
    }
    
    public StorageContent(bool firstCreate)
    {
        isFirstCreated = firstCreate;
    }

    public int id
    {
        get
        {
            return this._id;
        }

        set
        {

            // If either IsDirtyActive or the static StorageDirtyFlag.isDirtyActive is off, the id
            // still changes below without being marked, so ToJsonLite will not report it.
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                idFlag.isDirty = true;
                IsDirty = true;
            }

            this._id = value;        
        }
    }
    
    public int lv
    {
        get
        {
            return this._lv;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                lvFlag.isDirty = true;
                IsDirty = true;
            }

            this._lv = value;        
        }
    }

    // IsDirty
    public override bool IsDirty
    {
        get
        {
            if (flag.isDirty) return true;

            if (idFlag.isDirty) return true;
            if (lvFlag.isDirty) return true;
            
            return false;
        }
        set
        {
            flag.isDirty = value;
            
            return;  
        }
    }
    
    public override bool IsAutoDirty
    {
        get
        {
            if (flag.isAutoDirty) return true;

            if (idFlag.isAutoDirty) return true;
            if (lvFlag.isAutoDirty) return true;
            
            return false;
        }
        set
        {
            flag.isAutoDirty = value;
            
            idFlag.isAutoDirty = value;
            lvFlag.isAutoDirty = value;
            
            return;  
        }
    }
    
    public override void MergeDirty()
    {
        base.MergeDirty();
        
        idFlag.Merge();
        lvFlag.Merge();
        
        return;
    }
    
    public override void CacheAndResetDirty()
    {
        base.CacheAndResetDirty();
        
        idFlag.CacheAndReset();
        lvFlag.CacheAndReset();
        
        return;
    }
    
    // To JsonLite
    /// <summary>Make LiteJson for delta values</summary>
    public void ToJsonLite(string key, JSONNode N)
    {
        // The first call on a record built with true puts the whole object at N[key] and clears
        // the flag; later calls write only dirty fields.
        if (isFirstCreated)
        {
            isFirstCreated = false;
            N[key] = this.ToJson();
            return;
        }

        if (idFlag.isDirty)
        {
            // For key "item" and a dirty id of 42, this sets N["item.id"] = 42 directly on N.
            var localKey = string.Format("{0}.{1}", key, "id");
            N[localKey] = id;
        }
        
        if (lvFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "lv");
            N[localKey] = lv;
        }
        
        return;
    }
    
    public JSONNode ToJson()
    {
        var JSON = new JSONObject();

        JSON["id"] = id;
        JSON["lv"] = lv;
        
        return JSON;
    }
    
    public static StorageContent Parse(JSONNode N)
    {
        // Backing fields are set directly, so the parsed record is not marked dirty and
        // isFirstCreated stays false.
        var ret = new StorageContent();
        
        if (N["id"] != null)
        {
            ret._id = N["id"].AsInt;
        }
        
        if (N["lv"] != null)
        {
            ret._lv = N["lv"].AsInt;
        }
        
        return ret;
    }
}
