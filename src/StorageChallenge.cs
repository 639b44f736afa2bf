/*
 * Holds one challenge record as seventeen values, each behind a property whose setter marks a
 * matching StorageDirtyFlag and the item itself when dirty tracking is on. IsDirty and IsAutoDirty
 * combine the item-level flag with every field flag. MergeDirty and CacheAndResetDirty pass the
 * call to the base class first and then to each field flag in declaration order. ToJson writes all
 * values, and ToJsonLite writes only the changed ones under dotted keys, or the whole object once
 * for a newly created record. Parse rebuilds a record from JSON without marking anything dirty.
 */
using SimpleJSON;
using UnityEngine;

public class StorageChallenge : StorageItem
{
    // Params
    protected bool isFirstCreated = false;
    
    /// <summary>
    /// Backing fields; Parse writes them directly so loading stored data raises no dirty flags,
    /// while outside code goes through the tracked property setters.
    /// </summary>
    private int _cId;
    private string _instId;
    /// <summary>
    /// Starts at -1 rather than 0, and Parse keeps that value when the taskId key is absent, as it
    /// does for every declared default here.
    /// </summary>
    private int _taskId = -1;
    private int _beginTime;
    private int _sProgress;
    private int _resultedTime;
    private int _seeResultTime;
    private int _oppoId;
    private int _oProgress;
    private int _oUpTime;
    private string _oName;
    
    /// <summary>
    /// oClothesId, canOppoWin and prevResult also have non-zero defaults (-1, 1 and -1) that
    /// survive a Parse of JSON lacking those keys; the other int fields default to 0 and the two
    /// strings to null.
    /// </summary>
    private int _oClothesId = -1;
    private int _canOppoWin = 1;
    private int _prevResult = -1;
    private int _prevOppoId;
    private int _taskCnt;
    private int _hasWin;
    
    // Dirty params
    protected StorageDirtyFlag cIdFlag = new StorageDirtyFlag();
    
    /// <summary>
    /// Each field has its own flag so ToJsonLite can emit just that field, while the base class
    /// flag, reached as flag, stands for the item as a whole.
    /// </summary>
    protected StorageDirtyFlag instIdFlag = new StorageDirtyFlag();
    
    protected StorageDirtyFlag taskIdFlag = new StorageDirtyFlag();
    
    protected StorageDirtyFlag beginTimeFlag = new StorageDirtyFlag();
    
    protected StorageDirtyFlag sProgressFlag = new StorageDirtyFlag();
    
    protected StorageDirtyFlag resultedTimeFlag = new StorageDirtyFlag();
    
    protected StorageDirtyFlag seeResultTimeFlag = new StorageDirtyFlag();
    
    protected StorageDirtyFlag oppoIdFlag = new StorageDirtyFlag();
    
    protected StorageDirtyFlag oProgressFlag = new StorageDirtyFlag();
    
    protected StorageDirtyFlag oUpTimeFlag = new StorageDirtyFlag();
    
    protected StorageDirtyFlag oNameFlag = new StorageDirtyFlag();
    
    protected StorageDirtyFlag oClothesIdFlag = new StorageDirtyFlag();
    
    protected StorageDirtyFlag canOppoWinFlag = new StorageDirtyFlag();
    
    protected StorageDirtyFlag prevResultFlag = new StorageDirtyFlag();
    
    protected StorageDirtyFlag prevOppoIdFlag = new StorageDirtyFlag();
    
    protected StorageDirtyFlag taskCntFlag = new StorageDirtyFlag();
    
    protected StorageDirtyFlag hasWinFlag = new StorageDirtyFlag();
    
    /// <summary>
    /// Used by Parse; it leaves isFirstCreated false, so a parsed record reports only later changes
    /// through ToJsonLite.
    /// </summary>
    public StorageChallenge()
    {
    }
    
    /// <summary>
    /// Passing true makes the first ToJsonLite call emit the whole record under its key rather than
    /// per-field entries.
    /// </summary>
    public StorageChallenge(bool firstCreate)
    {
        isFirstCreated = firstCreate;
    }

    public int cId
    {
        get
        {
            return this._cId;
        }

        set
        {

            // Both the instance switch IsDirtyActive and the static StorageDirtyFlag.isDirtyActive
            // must be on; if either is off, the value still changes below but nothing is marked,
            // so the change does not appear in ToJsonLite output.
            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                cIdFlag.isDirty = true;
                // Goes through the IsDirty override, whose setter writes only the item-level flag,
                // so together with the line above both the field and the item are marked.
                IsDirty = true;
            }

            // Assigned without comparing to the old value, so writing the same value again still
            // marks the field dirty.
            this._cId = value;        
        }
    }
    
    public string instId
    {
        get
        {
            return this._instId;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                instIdFlag.isDirty = true;
                IsDirty = true;
            }

            this._instId = value;        
        }
    }
    
    public int taskId
    {
        get
        {
            return this._taskId;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                taskIdFlag.isDirty = true;
                IsDirty = true;
            }

            this._taskId = value;        
        }
    }
    
    public int beginTime
    {
        get
        {
            return this._beginTime;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                beginTimeFlag.isDirty = true;
                IsDirty = true;
            }

            this._beginTime = value;        
        }
    }
    
    public int sProgress
    {
        get
        {
            return this._sProgress;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                sProgressFlag.isDirty = true;
                IsDirty = true;
            }

            this._sProgress = value;        
        }
    }
    
    public int resultedTime
    {
        get
        {
            return this._resultedTime;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                resultedTimeFlag.isDirty = true;
                IsDirty = true;
            }

            this._resultedTime = value;        
        }
    }
    
    public int seeResultTime
    {
        get
        {
            return this._seeResultTime;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                seeResultTimeFlag.isDirty = true;
                IsDirty = true;
            }

            this._seeResultTime = value;        
        }
    }
    
    public int oppoId
    {
        get
        {
            return this._oppoId;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                oppoIdFlag.isDirty = true;
                IsDirty = true;
            }

            this._oppoId = value;        
        }
    }
    
    public int oProgress
    {
        get
        {
            return this._oProgress;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                oProgressFlag.isDirty = true;
                IsDirty = true;
            }

            this._oProgress = value;        
        }
    }
    
    public int oUpTime
    {
        get
        {
            return this._oUpTime;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                oUpTimeFlag.isDirty = true;
                IsDirty = true;
            }

            this._oUpTime = value;        
        }
    }
    
    public string oName
    {
        get
        {
            return this._oName;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                oNameFlag.isDirty = true;
                IsDirty = true;
            }

            this._oName = value;        
        }
    }
    
    public int oClothesId
    {
        get
        {
            return this._oClothesId;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                oClothesIdFlag.isDirty = true;
                IsDirty = true;
            }

            this._oClothesId = value;        
        }
    }
    
    public int canOppoWin
    {
        get
        {
            return this._canOppoWin;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                canOppoWinFlag.isDirty = true;
                IsDirty = true;
            }

            this._canOppoWin = value;        
        }
    }
    
    public int prevResult
    {
        get
        {
            return this._prevResult;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                prevResultFlag.isDirty = true;
                IsDirty = true;
            }

            this._prevResult = value;        
        }
    }
    
    public int prevOppoId
    {
        get
        {
            return this._prevOppoId;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                prevOppoIdFlag.isDirty = true;
                IsDirty = true;
            }

            this._prevOppoId = value;        
        }
    }
    
    public int taskCnt
    {
        get
        {
            return this._taskCnt;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                taskCntFlag.isDirty = true;
                IsDirty = true;
            }

            this._taskCnt = value;        
        }
    }
    
    public int hasWin
    {
        get
        {
            return this._hasWin;
        }

        set
        {

            if (IsDirtyActive && StorageDirtyFlag.isDirtyActive)
            {
                hasWinFlag.isDirty = true;
                IsDirty = true;
            }

            this._hasWin = value;        
        }
    }

    // IsDirty
    public override bool IsDirty
    {
        get
        {
            // True if the item flag or any field flag is dirty; the checks stop at the first hit,
            // so their order does not change the result.
            if (flag.isDirty) return true;

            if (cIdFlag.isDirty) return true;
            if (instIdFlag.isDirty) return true;
            if (taskIdFlag.isDirty) return true;
            if (beginTimeFlag.isDirty) return true;
            if (sProgressFlag.isDirty) return true;
            if (resultedTimeFlag.isDirty) return true;
            if (seeResultTimeFlag.isDirty) return true;
            if (oppoIdFlag.isDirty) return true;
            if (oProgressFlag.isDirty) return true;
            if (oUpTimeFlag.isDirty) return true;
            if (oNameFlag.isDirty) return true;
            if (oClothesIdFlag.isDirty) return true;
            if (canOppoWinFlag.isDirty) return true;
            if (prevResultFlag.isDirty) return true;
            if (prevOppoIdFlag.isDirty) return true;
            if (taskCntFlag.isDirty) return true;
            if (hasWinFlag.isDirty) return true;
            
            return false;
        }
        set
        {
            // Only the item-level flag is written and field flags are left as they are, so setting
            // false does not make the getter return false while any field stays dirty.
            flag.isDirty = value;
            
            return;  
        }
    }
    
    public override bool IsAutoDirty
    {
        get
        {
            // Mirrors the IsDirty getter: true if the item flag or any field flag has isAutoDirty
            // set.
            if (flag.isAutoDirty) return true;

            if (cIdFlag.isAutoDirty) return true;
            if (instIdFlag.isAutoDirty) return true;
            if (taskIdFlag.isAutoDirty) return true;
            if (beginTimeFlag.isAutoDirty) return true;
            if (sProgressFlag.isAutoDirty) return true;
            if (resultedTimeFlag.isAutoDirty) return true;
            if (seeResultTimeFlag.isAutoDirty) return true;
            if (oppoIdFlag.isAutoDirty) return true;
            if (oProgressFlag.isAutoDirty) return true;
            if (oUpTimeFlag.isAutoDirty) return true;
            if (oNameFlag.isAutoDirty) return true;
            if (oClothesIdFlag.isAutoDirty) return true;
            if (canOppoWinFlag.isAutoDirty) return true;
            if (prevResultFlag.isAutoDirty) return true;
            if (prevOppoIdFlag.isAutoDirty) return true;
            if (taskCntFlag.isAutoDirty) return true;
            if (hasWinFlag.isAutoDirty) return true;
            
            return false;
        }
        set
        {
            // Unlike the IsDirty setter, this one pushes the value to the item flag and every
            // field flag, so right after setting it the getter returns exactly that value.
            flag.isAutoDirty = value;
            
            cIdFlag.isAutoDirty = value;
            instIdFlag.isAutoDirty = value;
            taskIdFlag.isAutoDirty = value;
            beginTimeFlag.isAutoDirty = value;
            sProgressFlag.isAutoDirty = value;
            resultedTimeFlag.isAutoDirty = value;
            seeResultTimeFlag.isAutoDirty = value;
            oppoIdFlag.isAutoDirty = value;
            oProgressFlag.isAutoDirty = value;
            oUpTimeFlag.isAutoDirty = value;
            oNameFlag.isAutoDirty = value;
            oClothesIdFlag.isAutoDirty = value;
            canOppoWinFlag.isAutoDirty = value;
            prevResultFlag.isAutoDirty = value;
            prevOppoIdFlag.isAutoDirty = value;
            taskCntFlag.isAutoDirty = value;
            hasWinFlag.isAutoDirty = value;
            
            return;  
        }
    }
    
    public override void MergeDirty()
    {
        // Base flags are handled before the field flags; a field whose flag is not listed below is
        // left out of the merge.
        base.MergeDirty();
        
        cIdFlag.Merge();
        instIdFlag.Merge();
        taskIdFlag.Merge();
        beginTimeFlag.Merge();
        sProgressFlag.Merge();
        resultedTimeFlag.Merge();
        seeResultTimeFlag.Merge();
        oppoIdFlag.Merge();
        oProgressFlag.Merge();
        oUpTimeFlag.Merge();
        oNameFlag.Merge();
        oClothesIdFlag.Merge();
        canOppoWinFlag.Merge();
        prevResultFlag.Merge();
        prevOppoIdFlag.Merge();
        taskCntFlag.Merge();
        hasWinFlag.Merge();
        
        return;
    }
    
    public override void CacheAndResetDirty()
    {
        // Same order as MergeDirty, base first and then each field flag; a field flag left off
        // this list is not cached or reset with the others.
        base.CacheAndResetDirty();
        
        cIdFlag.CacheAndReset();
        instIdFlag.CacheAndReset();
        taskIdFlag.CacheAndReset();
        beginTimeFlag.CacheAndReset();
        sProgressFlag.CacheAndReset();
        resultedTimeFlag.CacheAndReset();
        seeResultTimeFlag.CacheAndReset();
        oppoIdFlag.CacheAndReset();
        oProgressFlag.CacheAndReset();
        oUpTimeFlag.CacheAndReset();
        oNameFlag.CacheAndReset();
        oClothesIdFlag.CacheAndReset();
        canOppoWinFlag.CacheAndReset();
        prevResultFlag.CacheAndReset();
        prevOppoIdFlag.CacheAndReset();
        taskCntFlag.CacheAndReset();
        hasWinFlag.CacheAndReset();
        
        return;
    }
    
    // To JsonLite
    /// <summary>Make LiteJson for delta values</summary>
    public void ToJsonLite(string key, JSONNode N)
    {
        // On the first call after construction with true, the full ToJson object is stored under
        // key itself and the flag is cleared, so later calls take the per-field path below.
        if (isFirstCreated)
        {
            isFirstCreated = false;
            N[key] = this.ToJson();
            // Returns before the per-field checks, so no dotted keys are added next to the full
            // object in this call.
            return;
        }

        // Each dirty field becomes its own entry named key, a dot, then the field name, set
        // directly on N rather than nested under N[key]; clean fields are skipped, so with nothing
        // dirty N is left unchanged.
        if (cIdFlag.isDirty)
        {
            // For key "ch" and a dirty cId of 7, this writes N["ch.cId"] = 7.
            var localKey = string.Format("{0}.{1}", key, "cId");
            N[localKey] = cId;
        }
        
        if (instIdFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "instId");
            // instId and oName go in as JSON strings; all other fields are written as ints.
            N[localKey] = instId;
        }
        
        if (taskIdFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "taskId");
            N[localKey] = taskId;
        }
        
        if (beginTimeFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "beginTime");
            N[localKey] = beginTime;
        }
        
        if (sProgressFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "sProgress");
            N[localKey] = sProgress;
        }
        
        if (resultedTimeFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "resultedTime");
            N[localKey] = resultedTime;
        }
        
        if (seeResultTimeFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "seeResultTime");
            N[localKey] = seeResultTime;
        }
        
        if (oppoIdFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "oppoId");
            N[localKey] = oppoId;
        }
        
        if (oProgressFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "oProgress");
            N[localKey] = oProgress;
        }
        
        if (oUpTimeFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "oUpTime");
            N[localKey] = oUpTime;
        }
        
        if (oNameFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "oName");
            N[localKey] = oName;
        }
        
        if (oClothesIdFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "oClothesId");
            N[localKey] = oClothesId;
        }
        
        if (canOppoWinFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "canOppoWin");
            N[localKey] = canOppoWin;
        }
        
        if (prevResultFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "prevResult");
            N[localKey] = prevResult;
        }
        
        if (prevOppoIdFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "prevOppoId");
            N[localKey] = prevOppoId;
        }
        
        if (taskCntFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "taskCnt");
            N[localKey] = taskCnt;
        }
        
        if (hasWinFlag.isDirty)
        {
            var localKey = string.Format("{0}.{1}", key, "hasWin");
            N[localKey] = hasWin;
        }
        
        return;
    }
    
    /// <summary>
    /// Writes all seventeen fields under their plain names whatever their dirty state; ToJsonLite
    /// uses it whole on first creation, and its keys are the ones Parse reads back.
    /// </summary>
    public JSONNode ToJson()
    {
        var JSON = new JSONObject();

        JSON["cId"] = cId;
        JSON["instId"] = instId;
        JSON["taskId"] = taskId;
        JSON["beginTime"] = beginTime;
        JSON["sProgress"] = sProgress;
        JSON["resultedTime"] = resultedTime;
        JSON["seeResultTime"] = seeResultTime;
        JSON["oppoId"] = oppoId;
        JSON["oProgress"] = oProgress;
        JSON["oUpTime"] = oUpTime;
        JSON["oName"] = oName;
        JSON["oClothesId"] = oClothesId;
        JSON["canOppoWin"] = canOppoWin;
        JSON["prevResult"] = prevResult;
        JSON["prevOppoId"] = prevOppoId;
        JSON["taskCnt"] = taskCnt;
        JSON["hasWin"] = hasWin;
        
        return JSON;
    }
    
    public static StorageChallenge Parse(JSONNode N)
    {
        // Built with the parameterless constructor, so isFirstCreated is false and this method
        // sets no field flags.
        var ret = new StorageChallenge();
        
        // Only keys present in N are read; a missing key leaves the field at its declared default.
        if (N["cId"] != null)
        {
            ret._cId = N["cId"].AsInt;
        }
        
        if (N["instId"] != null)
        {
            // Strings are read through Value, the node's text, where the int fields use AsInt.
            ret._instId = N["instId"].Value;
        }
        
        if (N["taskId"] != null)
        {
            ret._taskId = N["taskId"].AsInt;
        }
        
        if (N["beginTime"] != null)
        {
            ret._beginTime = N["beginTime"].AsInt;
        }
        
        if (N["sProgress"] != null)
        {
            ret._sProgress = N["sProgress"].AsInt;
        }
        
        if (N["resultedTime"] != null)
        {
            ret._resultedTime = N["resultedTime"].AsInt;
        }
        
        if (N["seeResultTime"] != null)
        {
            ret._seeResultTime = N["seeResultTime"].AsInt;
        }
        
        if (N["oppoId"] != null)
        {
            ret._oppoId = N["oppoId"].AsInt;
        }
        
        if (N["oProgress"] != null)
        {
            ret._oProgress = N["oProgress"].AsInt;
        }
        
        if (N["oUpTime"] != null)
        {
            ret._oUpTime = N["oUpTime"].AsInt;
        }
        
        if (N["oName"] != null)
        {
            ret._oName = N["oName"].Value;
        }
        
        if (N["oClothesId"] != null)
        {
            ret._oClothesId = N["oClothesId"].AsInt;
        }
        
        if (N["canOppoWin"] != null)
        {
            ret._canOppoWin = N["canOppoWin"].AsInt;
        }
        
        if (N["prevResult"] != null)
        {
            ret._prevResult = N["prevResult"].AsInt;
        }
        
        if (N["prevOppoId"] != null)
        {
            ret._prevOppoId = N["prevOppoId"].AsInt;
        }
        
        if (N["taskCnt"] != null)
        {
            ret._taskCnt = N["taskCnt"].AsInt;
        }
        
        if (N["hasWin"] != null)
        {
            ret._hasWin = N["hasWin"].AsInt;
        }
        
        // With an empty N, every field keeps its default, so the result matches a fresh
        // StorageChallenge().
        return ret;
    }
}
