using System;
using UnityEngine;

namespace LoopScrollViewExtern
{
    // One item prefab and how many of its items the pool creates up front.
    [Serializable]
    public class ItemPrefabConfData
    {
        public GameObject mItemPrefab;
        public int mInitCreateCount;
    }
}
