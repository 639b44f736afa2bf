using System.Collections.Generic;
using UnityEngine;

namespace LoopScrollViewExtern
{
    /// <summary>
    /// Items of one prefab that are not in use, kept inactive under the pool's parent.
    /// </summary>
    public class ItemPool
    {
        private GameObject mPrefab;
        private Transform mParent;
        private Stack<LoopScrollItem> mItems = new Stack<LoopScrollItem>();

        public void Init(GameObject prefab, int initCreateCount, Transform parent)
        {
            mPrefab = prefab;
            mParent = parent;
            for (int i = 0; i < initCreateCount; i++)
            {
                RecycleItem(CreateItem());
            }
        }

        // Takes a pooled item, or instantiates a new one when the pool is empty.
        public LoopScrollItem GetItem()
        {
            var item = mItems.Count > 0 ? mItems.Pop() : CreateItem();
            item.gameObject.SetActive(true);
            return item;
        }

        public void RecycleItem(LoopScrollItem item)
        {
            item.gameObject.SetActive(false);
            item.transform.SetParent(mParent, false);
            mItems.Push(item);
        }

        public void DestroyAllItem()
        {
            foreach (var item in mItems)
            {
                if (item != null)
                {
                    Object.Destroy(item.gameObject);
                }
            }
            mItems.Clear();
        }

        private LoopScrollItem CreateItem()
        {
            var item = Object.Instantiate(mPrefab, mParent).GetComponent<LoopScrollItem>();
            item.ItemPrefabName = mPrefab.name;
            return item;
        }
    }
}
