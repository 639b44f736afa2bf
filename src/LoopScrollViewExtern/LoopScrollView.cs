/*
 * A virtualized scroll view built on ScrollRect: every data entry gets a cached rect inside the
 * content, but only entries that overlap the viewport hold a live LoopScrollItem. Those items come
 * from per-prefab pools through the caller's index callback and go back to their pool when they
 * leave view. Init caches sizes and sets up the axis, the pools and the view rect; UpdateData then
 * lays out the rects and runs a full visibility pass that also seeds four boundary indexes. While
 * the user scrolls, the SetContentAnchoredPosition override uses each move's delta to walk only
 * those boundaries, hiding items on the leaving side and showing items on the entering side. One
 * focus entry is kept alive whether or not it is in view, and on the y axis it is pinned to the
 * view edge when its slot is out of view; iTween animations can move it to another index. Init
 * must run first: managedItems and the pools are created there, and SetFocusIndex does nothing
 * until Init finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace LoopScrollViewExtern
{
    [RequireComponent(typeof(RectTransform)), DisallowMultipleComponent]
    public class LoopScrollView : ScrollRect
    {
        /// <summary>
        /// Pools are keyed per prefab name, so this one pass reaches every pool that InitPool
        /// created.
        /// </summary>
        protected override void OnDestroy()
        {
            //释放所有池子
            foreach (var item in mItemPoolDict)
            {
                item.Value.DestroyAllItem();
            }
        }
        //item 排列方式
        public enum ItemLayoutType
        {
            //只有一列/行
            Vertical = (1 << 0),
            /// <summary>
            /// The low bit (flagScrollDirection) selects the scroll axis: set means vertical
            /// scrolling, clear means horizontal. Vertical is 1 and Horizontal is 2, so the low bit
            /// alone tells them apart.
            /// </summary>
            Horizontal = (1 << 1),
            //多列/行
            VerticalThenHorizontal = (1 << 2),
            /// <summary>
            /// Value 5 keeps the Vertical bit, so rows fill left to right and the view scrolls
            /// vertically. VerticalThenHorizontal is 4, which fills columns top to bottom and
            /// scrolls sideways.
            /// </summary>
            HorizontalThenVertical = (1 << 2) | Vertical,
        }

        //数据总量
        private int m_dataCount;

        //缓存item和规定好的初始化尺寸
        private ScrollItemWithRect[] managedItems;

        //对应异性限制数据（用于简化判断）
        private const int flagScrollDirection = 1;

        /// <summary>
        /// Set in the Inspector. Its low bit decides which axis InitScrollView enables and which
        /// component of the delta the boundary walks read.
        /// </summary>
        [SerializeField] private ItemLayoutType m_layoutType = ItemLayoutType.Vertical;
        private ItemLayoutType layoutType { get {
            return m_layoutType;
        } }

        /// <summary>
        /// Four boundary indexes, addressed by CriticalItemType: the first and last visible
        /// entries, then the neighbours just outside them that are next to show. UpdateManagedItems
        /// seeds them, and the hide and show walks step them one at a time, clamped to
        /// 0..m_dataCount-1.
        /// </summary>
        private int[] criticalItemIndex = new int[4];

        //ViewPort对应区域（只起参考作用）
        private Rect refRect;

        //上一帧坐标偏移
        private Vector2 m_prevPosition;

        //单帧坐标改变
        private Vector2 m_curDelta;

        /// <summary>
        /// Prefabs set in the Inspector. InitPool builds one pool per prefab, keyed by prefab name,
        /// and skips entries that are null, have a duplicate name or lack a RectTransform.
        /// </summary>
        [SerializeField] private List<ItemPrefabConfData> mItemPrefabDataList = new List<ItemPrefabConfData>();
        /// <summary>
        /// Maps a prefab name to its pool. RecycleItem finds an item's pool through the item's
        /// ItemPrefabName, so that name must match a key here or the item is not returned.
        /// </summary>
        private Dictionary<string, ItemPool> mItemPoolDict = new Dictionary<string, ItemPool>();

        /// <summary>
        /// Called with this view and a data index whenever an entry needs a live item. It must
        /// return a non-null item, normally taken from GetItem; this class then positions that item
        /// and parents it to content.
        /// </summary>
        private Func<LoopScrollView, int, LoopScrollItem> mOnGetItemByIndex;
        /// <summary>
        /// Gives the size for a data index. CacheRect builds the layout from it, and the scroll and
        /// focus math reads the focus entry's height from it.
        /// </summary>
        private Func<int, Vector2> mOnGetItemSize;

        /// <summary>
        /// Number of live items, maintained by ChangeShowCount. It also serves as the sibling slot
        /// for the focus item.
        /// </summary>
        private int m_ItemShowCount;
        /// <summary>
        /// Holds m_ItemShowCount as it was before the latest change. A mismatch tells
        /// UpdateFocusItem to reapply the focus item's sibling index.
        /// </summary>
        private int m_ItemLastShowCount;

        /// <summary>
        /// The hide types are 0 and 1, and each show type is its hide type plus 2. The hide and
        /// show walks rely on that offset to update the matching slot on the same side.
        /// </summary>
        private static class CriticalItemType
        {
            public const int UpToHide = 0;
            public const int DownToHide = 1;
            public const int UpToShow = 2;
            public const int DownToShow = 3;
        }

        /// <summary>
        /// The callbacks and cached sizes are set before InitScrollView and UpdateData, which lay
        /// out and create items through them. m_IsInit is set last, so SetFocusIndex is ignored
        /// until the first layout exists.
        /// </summary>
        public void Init(int count, Func<LoopScrollView, int, LoopScrollItem> onGetItemByIndex, Func<int, Vector2> onGetItemSize)
        {
            mOnGetItemByIndex = onGetItemByIndex;
            mOnGetItemSize = onGetItemSize;
            m_ScrollHeight = GetComponent<RectTransform>().rect.height;
            m_ScrollWidth = GetComponent<RectTransform>().rect.width;
            m_ContentHeight = content.GetComponent<RectTransform>().rect.height;

            InitScrollView();
            UpdateData(count);
            m_IsInit = true;
        }

        public bool IsInit()
        {
            return m_IsInit;
        }

        //更新数据
        public void UpdateData(int count)
        {
            // Recycling must happen before Array.Resize, because the resize drops the trailing
            // entries together with their item references. Growing keeps the existing entries and
            // adds empty ones; CacheRect then rebuilds every rect, and the full pass creates,
            // moves or recycles items.
            m_dataCount = count;
            // Items of the entries that a smaller count drops go back to their pools.
            for (int i = m_dataCount; i < managedItems.Length; i++)
            {
                if (managedItems[i].item != null)
                {
                    RecycleItem(managedItems[i].item);
                    ChangeShowCount(-1);
                }
            }
            Array.Resize(ref managedItems, m_dataCount);
            //重新计算item的占用
            CacheRect();
            //更新展示的item时间复杂度起始很大
            UpdateManagedItems();
        }

        //设置聚焦Item
        public void SetFocusIndex(int index)
        {
            // Ignored before Init completes. index is used directly on managedItems, so it must
            // lie within 0..count-1.
            if (!m_IsInit)
            {
                return;
            }
            // The old focus entry's item goes back to its own slot, or to its pool when out of view.
            if (m_FocusIndex >= 0 && m_FocusIndex < managedItems.Length && m_FocusIndex != index && managedItems[m_FocusIndex].item != null)
            {
                // ignoreFocus is true because the old index is still m_FocusIndex at this point
                // and would otherwise always count as visible.
                if (ShouldItemSeenAtIndex(m_FocusIndex, true))
                {
                    SetPosForItemAtIndex(managedItems[m_FocusIndex].item, m_FocusIndex);
                }
                else
                {
                    RecycleItem(managedItems[m_FocusIndex].item);
                    managedItems[m_FocusIndex].item = null;
                    ChangeShowCount(-1);
                }
            }
            m_FocusIndex = index;
            LoopScrollItem item;
            if (managedItems[index].item != null)
            {
                item = managedItems[index].item;
            }
            else
            {
                // A focus entry outside the view still gets a live item. It is placed at its own
                // rect here and then pinned by UpdateFocusItem.
                item = mOnGetItemByIndex.Invoke(this, index);
                var itemRect = managedItems[index].rect;
                item.rectTransform.localPosition = itemRect.position;
                item.rectTransform.sizeDelta = itemRect.size;
                item.transform.SetParent(content, false);
                managedItems[index].item = item;
                ChangeShowCount(1);
            }
            // Moving the item toward the end of content's children makes it draw over the
            // neighbouring items.
            item.transform.SetSiblingIndex(m_ItemShowCount);
            UpdateFocusItem();
        }

        public LoopScrollItem GetFocusItem()
        {
            // Returns null when no focus has been set (-1).
            return m_FocusIndex >= 0 ? managedItems[m_FocusIndex].item : null;
        }

        public LoopScrollItem GetItemByIndex(int index)
        {
            // Returns null when the entry has no live item, meaning it is out of view and not the
            // focus.
            return managedItems[index].item;
        }

        public void ScrollToItem(int index, ScrollToEnum scrollTo, float deltaTime = 0, Action callback = null)
        {
            var anchoredPosition = content.anchoredPosition;
            Vector2 lastAnchoredPosition = anchoredPosition;
            // Every offset below uses the focus entry's size as a uniform step. Only the Vertical
            // and Horizontal layouts get a target; the other layouts keep the current position.
            Vector2 curSize = mOnGetItemSize(m_FocusIndex);
            m_ScrollToCallback = callback;

            switch (scrollTo)
            {
                case ScrollToEnum.Top:
                    if (layoutType == ItemLayoutType.Vertical)
                    {
                        // Example: step 100, index 5, view 300 and content 1000 give y = 500,
                        // which is inside the clamp range 0..700, so entry 5 sits at the top edge.
                        anchoredPosition.y = index * curSize.y;
                        anchoredPosition.y = Mathf.Clamp(anchoredPosition.y, 0f, content.sizeDelta.y - m_ScrollHeight);
                    }
                    else if (layoutType == ItemLayoutType.Horizontal)
                    {
                        // Content moves left (negative x) to bring later entries into view, hence
                        // the negated offset and the range -(contentWidth - viewWidth)..0.
                        anchoredPosition.x = -index * curSize.x;
                        anchoredPosition.x = Mathf.Clamp(anchoredPosition.x, -content.sizeDelta.x + m_ScrollWidth, 0);
                    }
                    break;
                case ScrollToEnum.Middle:
                case ScrollToEnum.Down:
                    if (layoutType == ItemLayoutType.Vertical)
                    {
                        // Centres the entry: step 100, index 5 and view 300 give y = 500 + 50 -
                        // 150 = 400. Down shares this centring.
                        anchoredPosition.y = index * curSize.y + curSize.y / 2f - m_ScrollHeight / 2f;
                        anchoredPosition.y = Mathf.Clamp(anchoredPosition.y, 0f, content.sizeDelta.y - m_ScrollHeight);
                    }
                    else if (layoutType == ItemLayoutType.Horizontal)
                    {
                        anchoredPosition.x = -(index * curSize.x + curSize.x / 2f - m_ScrollWidth / 2f);
                        anchoredPosition.x = Mathf.Clamp(anchoredPosition.x, -content.sizeDelta.x + m_ScrollWidth, 0f);
                    }
                    break;
            }
            if (deltaTime > 0)
            {
                // iTween drives the scroll-axis value, calling ScrollToItemUpdate on each step and
                // ScrollToItemEnd with the final value.
                iTween.ValueTo(gameObject, iTween.Hash(
                    "from", layoutType == ItemLayoutType.Vertical ? lastAnchoredPosition.y : lastAnchoredPosition.x,
                    "to", layoutType == ItemLayoutType.Vertical ? anchoredPosition.y : anchoredPosition.x,
                    "time", deltaTime,
                    "onupdatetarget", gameObject,
                    "onupdate", "ScrollToItemUpdate",
                    "onupdateparams", "left",
                    "oncomplete", "ScrollToItemEnd",
                    "oncompleteparams", layoutType == ItemLayoutType.Vertical ? anchoredPosition.y : anchoredPosition.x
                ));
            }
            else
            {
                // Writing content.anchoredPosition directly skips the SetContentAnchoredPosition
                // override, so the incremental walk does not run and a full pass is needed.
                content.anchoredPosition = anchoredPosition;
                UpdateManagedItems();
                UpdateFocusItem();
            }
        }

        void ScrollToItemUpdate(float value)
        {
            var anchoredPosition = content.anchoredPosition;
            if (layoutType == ItemLayoutType.Vertical) anchoredPosition.y = value;
            else anchoredPosition.x = value;
            content.anchoredPosition = anchoredPosition;
            // The base call finds nothing left to change, but the override still measures the step
            // against m_prevPosition and runs the boundary walk and the focus pinning.
            SetContentAnchoredPosition(anchoredPosition);
        }

        /// <summary>
        /// Completion callback from ScrollToItem. It is cleared after it runs, so it fires once.
        /// </summary>
        private Action m_ScrollToCallback;
        void ScrollToItemEnd(float value)
        {
            var anchoredPosition = content.anchoredPosition;
            if (layoutType == ItemLayoutType.Vertical) anchoredPosition.y = value;
            else anchoredPosition.x = value;
            // Tween steps only ran the incremental walk. This full pass brings every entry in line
            // with the final position.
            UpdateManagedItems();
            UpdateFocusItem();
            if (m_ScrollToCallback != null)
            {
                m_ScrollToCallback();
                m_ScrollToCallback = null;
            }
        }

        /// <summary>
        /// Works on the y axis only and assumes every entry has the focus entry's height; the
        /// view's top edge sits at -y in content space. Example: with height 100, view 300 and
        /// focus 5, a y above 500 pins the item to the top edge, a y below 300 pins it to the
        /// bottom edge, and anything in between leaves it in its own slot at -600.
        /// </summary>
        private void UpdateFocusItem()
        {
            if (m_FocusIndex >= 0 && m_FocusIndex < managedItems.Length)
            {
                var y = content.localPosition.y;
                var item = managedItems[m_FocusIndex].item;
                if (item != null)
                {
                    // ChangeShowCount makes the two counts differ after any show or hide, so the
                    // sibling index is reapplied once per change rather than on every call.
                    if (m_ItemLastShowCount != m_ItemShowCount)
                    {
                        m_ItemLastShowCount = m_ItemShowCount;
                        item.transform.SetSiblingIndex(m_ItemShowCount);
                    }
                    var itemHeight = mOnGetItemSize(m_FocusIndex).y;
                    if (y > m_FocusIndex * itemHeight)
                    {
                        var pos = item.transform.localPosition;
                        pos.y = -y - itemHeight;
                        item.transform.localPosition = pos;
                    }
                    else if (y < ((m_FocusIndex + 1) * itemHeight - m_ScrollHeight))
                    {
                        var pos = item.transform.localPosition;
                        pos.y = -m_ScrollHeight - y;
                        item.transform.localPosition = pos;
                    }
                    else
                    {
                        // During a MoveFocusToNewIndex tween, MoveFocusItemPos owns the item's y,
                        // so the item is not snapped back here.
                        if (!m_IsMoveFocus)
                        {
                            var pos = item.transform.localPosition;
                            pos.y = -(m_FocusIndex + 1) * itemHeight;
                            item.transform.localPosition = pos;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Size of this view's own rect, cached by Init. ScrollToItem clamps with it, and the focus
        /// math treats the height as the view's extent.
        /// </summary>
        private float m_ScrollHeight;
        private float m_ScrollWidth;
        private float m_ContentHeight;
        /// <summary>
        /// ScrollRect routes drag, inertia and elastic moves through here. The delta from the
        /// previous position tells UpdateCriticalItems which side is entering view, so
        /// m_prevPosition has to be updated on every move.
        /// </summary>
        protected override void SetContentAnchoredPosition(Vector2 position)
        {
            base.SetContentAnchoredPosition(position);
            m_curDelta = content.anchoredPosition - m_prevPosition;
            m_prevPosition = content.anchoredPosition;
            UpdateCriticalItems();
            UpdateFocusItem();
        }

        private LoopScrollItem GetCriticalItem(int type)
        {
            var index = criticalItemIndex[type];
            // The index is out of range when it is still -1 after a visibility pass that found
            // nothing; in that case this returns null, just as it does for an entry with no item.
            if (index >= 0 && index < m_dataCount)
            {
                return managedItems[index].item;
            }
            return null;
        }

        private bool IsCriticalItemTypeValid(int type)
        {
            // direction doubles as the Vector2 component index (1 = y, 0 = x). When scrolling
            // vertically, a positive y delta means the content moved up, so the top side hides and
            // the bottom side shows; horizontal scrolling mirrors this with a negative x delta. A
            // zero delta enables no walk.
            int direction = (int)layoutType & flagScrollDirection;
            if (direction == flagScrollDirection)
            {
                if (m_curDelta[direction] > 0)
                {
                    return type == CriticalItemType.UpToHide || type == CriticalItemType.DownToShow;
                }
                else if (m_curDelta[direction] < 0)
                {
                    return type == CriticalItemType.DownToHide || type == CriticalItemType.UpToShow;

                }
            }
            else
            {
                if (m_curDelta[direction] < 0)
                {
                    return type == CriticalItemType.UpToHide || type == CriticalItemType.DownToShow;
                }
                else if (m_curDelta[direction] > 0)
                {
                    return type == CriticalItemType.DownToHide || type == CriticalItemType.UpToShow;
                }
            }
            return false;
        }

        private void UpdateCriticalItems()
        {
            // The loop runs in type order, so within one move a side's hide walk always runs
            // before the opposite side's show walk.
            for (int type = CriticalItemType.UpToHide; type <= CriticalItemType.DownToShow; type++)
            {
                if (!IsCriticalItemTypeValid(type))
                {
                    continue;
                }

                if (type == CriticalItemType.UpToHide || type == CriticalItemType.DownToHide)
                {
                    CheckAndHideItem(type);
                }
                else
                {
                    CheckAndShowItem(type);
                }
            }
        }

        private void CheckAndHideItem(int criticalItemType)
        {
            // Walks inward from one visible edge, recycling items that no longer overlap the view.
            // Each recycled index becomes the show boundary on that side, since it is now the
            // nearest hidden entry there. The walk stops at the first entry that stays visible or
            // has no item, handles at most 10 entries per call, and logs an error when it uses all
            // 10.
            LoopScrollItem item = null;
            var criticalIndex = -1;
            Action<int> setNextItem = (int index) =>
            {
                criticalItemIndex[criticalItemType + 2] = index;//临近cirtical index 用于增加item
                if (criticalItemType == CriticalItemType.UpToHide)
                {
                    criticalItemIndex[criticalItemType]++;
                }
                else
                {
                    criticalItemIndex[criticalItemType]--;
                }
                criticalItemIndex[criticalItemType] = Mathf.Clamp(criticalItemIndex[criticalItemType], 0, m_dataCount - 1);
            };
            int loopCount = 10;
            for (; loopCount > 0; loopCount--)
            {
                item = GetCriticalItem(criticalItemType);
                criticalIndex = criticalItemIndex[criticalItemType];
                // The walk steps past the focus without recycling it only while the focus is not
                // the last entry. If the focus is last, the next branch applies, and because
                // ShouldItemSeenAtIndex reports the focus as visible, the walk stops.
                if (item != null && criticalIndex == m_FocusIndex && m_FocusIndex < m_dataCount - 1)
                {
                    setNextItem(criticalIndex);
                }
                else if (item != null && !ShouldItemSeenAtIndex(criticalIndex, false))
                {
                    RecycleItem(item);
                    managedItems[criticalIndex].item = null;
                    setNextItem(criticalIndex);
                    ChangeShowCount(-1);
                }
                else
                {
                    break;
                }
            }
            if (loopCount == 0)
            {
                Debug.LogError("over loop CheckAndHideItem");
            }
        }

        private void CheckAndShowItem(int criticalItemType)
        {
            // Mirror of CheckAndHideItem on the entering side: it creates items for entries that
            // now overlap the view, moves the show boundary outward, and pulls the hide boundary
            // on that side onto each new item.
            LoopScrollItem item = null;
            var criticalIndex = -1;
            Action<int> setNextItem = (int index) =>
            {
                criticalItemIndex[criticalItemType - 2] = criticalIndex;//临近cirtical index 用于增加item
                if (criticalItemType == CriticalItemType.UpToShow)
                {
                    criticalItemIndex[criticalItemType]--;
                }
                else
                {
                    criticalItemIndex[criticalItemType]++;
                }
                criticalItemIndex[criticalItemType] = Mathf.Clamp(criticalItemIndex[criticalItemType], 0, m_dataCount - 1);
            };
            int loopCount = 10;
            for (; loopCount > 0; loopCount--)
            {
                item = GetCriticalItem(criticalItemType);
                criticalIndex = criticalItemIndex[criticalItemType];
                // An existing focus item is stepped over only when the focus is neither the first
                // nor the last entry; at either end the walk stops on it.
                if (item != null && criticalIndex == m_FocusIndex && m_FocusIndex > 0 && m_FocusIndex < m_dataCount - 1)
                {
                    setNextItem(criticalIndex);
                }
                else if (item == null && ShouldItemSeenAtIndex(criticalIndex, false))
                {
                    var newItem = mOnGetItemByIndex.Invoke(this, criticalIndex);
                    OnGetItemForDataIndex(newItem, criticalIndex);
                    managedItems[criticalIndex].item = newItem;
                    setNextItem(criticalIndex);
                    ChangeShowCount(1);
                }
                else
                {
                    break;
                }
            }
            if (loopCount == 0)
            {
                Debug.LogError("over loop CheckAndShowItem");
            }
        }

        private void ChangeShowCount(int count)
        {
            // The previous count is recorded first so UpdateFocusItem can detect the change. The
            // count is clamped so it never goes below zero.
            m_ItemLastShowCount = m_ItemShowCount;
            m_ItemShowCount += count;
            if (m_ItemShowCount < 0)
            {
                m_ItemShowCount = 0;
            }
        }

        //判断Item是否应该被显示
        private bool ShouldItemSeenAtIndex(int index, bool ignoreFocus = false)
        {
            // The focus entry always counts as seen unless ignoreFocus is set. Any other entry's
            // cached rect is tested against the viewport rect moved into content space.
            if (index < 0 || index >= m_dataCount)
            {
                return false;
            }
            if (!ignoreFocus && m_FocusIndex == index)
            {
                return true;
            }
            // refRect describes the view at anchored position zero, so subtracting the current
            // position gives the view as it is now. Example: refRect y -600..0 with anchored y 300
            // gives y -900..-300; an entry spanning -400..-300 overlaps, while one spanning
            // -300..-200 only touches the edge, and Rect.Overlaps returns false.
            var posContentRect = new Rect(refRect.position - content.anchoredPosition, refRect.size);
            return posContentRect.Overlaps(managedItems[index].rect);
        }

        private bool ShouldItemFullySeenAtIndex(int index)
        {
            // Like ShouldItemSeenAtIndex without the focus rule, except the entry must lie fully
            // inside the view along the scroll axis.
            if (index < 0 || index >= m_dataCount)
            {
                return false;
            }
            var posContentRect = new Rect(refRect.position - content.anchoredPosition, refRect.size);
            return IsRectContains(posContentRect, managedItems[index].rect);
        }

        private bool IsRectContains(Rect outRect, Rect inRect, bool bothDimensions = false)
        {
            // Edges that coincide count as contained. By default only the scroll axis is compared,
            // so an entry wider than the view still counts as contained when scrolling vertically.
            if (bothDimensions)
            {
                var contains = outRect.xMax >= inRect.xMax && outRect.xMin <= inRect.xMin;
                var containsVertical = outRect.yMax >= inRect.yMax && outRect.yMin <= inRect.yMin;
                return contains && containsVertical;
            }
            var direction = (int)layoutType & flagScrollDirection;
            if (direction == flagScrollDirection)
            {
                return outRect.yMax >= inRect.yMax && outRect.yMin <= inRect.yMin;
            }
            return outRect.xMax >= inRect.xMax && outRect.xMin <= inRect.xMin;
        }

        private void InitPool()
        {
            // The pool parent is created inactive under this view, which keeps pooled objects out
            // of content and inactive in the hierarchy.
            var poolGo = new GameObject("Pool");
            poolGo.SetActive(false);
            poolGo.transform.SetParent(transform, false);

            //初始化预设
            foreach (var itemConfData in mItemPrefabDataList)
            {
                if (itemConfData.mItemPrefab == null)
                {
                    Debug.LogError("A item prefab is null ");
                    continue;
                }

                string prefabName = itemConfData.mItemPrefab.name;
                if (mItemPoolDict.ContainsKey(prefabName))
                {
                    Debug.LogError("A item prefab with name " + prefabName + " has existed!");
                    continue;
                }

                RectTransform rectTransform = itemConfData.mItemPrefab.GetComponent<RectTransform>();
                if (rectTransform == null)
                {
                    Debug.LogError("RectTransform component is not found in the prefab " + prefabName);
                    continue;
                }

                LoopScrollItem scrollItem = itemConfData.mItemPrefab.GetComponent<LoopScrollItem>();
                if (scrollItem == null)
                {
                    // The component is added before the pool is built, so the pool receives an
                    // object that has it.
                    itemConfData.mItemPrefab.AddComponent<LoopScrollItem>();
                }

                ItemPool itemPool = new ItemPool();
                itemPool.Init(itemConfData.mItemPrefab, itemConfData.mInitCreateCount, poolGo.transform);

                mItemPoolDict.Add(prefabName, itemPool);
            }
        }

        private void RecycleItem(LoopScrollItem item)
        {
            // Items with no prefab name, or with a name that no pool knows, are left where they
            // are.
            if (item == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(item.ItemPrefabName))
            {
                return;
            }
            ItemPool itemPool = null;
            if (!mItemPoolDict.TryGetValue(item.ItemPrefabName, out itemPool))
            {
                return;
            }
            itemPool.RecycleItem(item);
        }

        public LoopScrollItem GetItem(string itemPrefabName)
        {
            ItemPool itemPool = null;
            // Public so the index callback can take an item from the pool for a prefab name.
            // Returns null when no pool has that name.
            if (!mItemPoolDict.TryGetValue(itemPrefabName, out itemPool))
            {
                return null;
            }
            return itemPool.GetItem();
        }

        void UpdateManagedItems()
        {
            // Full pass over every entry, costing time in proportion to the data count. It creates
            // items for visible entries that lack one, moves existing visible items to their
            // rects, recycles items that left the view, and reseeds the four boundaries.
            Array.Clear(criticalItemIndex, 0, criticalItemIndex.Length);

            //根据显示条件生成item || 销毁item
            bool isItemVisible, isItemExist;

            //聚焦判断存储
            int firstFindIndex = -1;
            int lastFindIndex = -1;
            for (int i = 0; i < m_dataCount; i++)
            {
                isItemExist = managedItems[i].item != null;
                // The focus counts as visible here, so a focus outside the view stretches the
                // first..last span to include it.
                isItemVisible = ShouldItemSeenAtIndex(i);
                if (isItemVisible)
                {
                    if (firstFindIndex == -1)
                    {
                        firstFindIndex = i;
                    }
                    lastFindIndex = i;
                }
                if (isItemExist && isItemVisible)
                {
                    SetPosForItemAtIndex(managedItems[i].item, i);
                }
                else if (isItemExist != isItemVisible)
                {
                    if (isItemExist && !isItemVisible)
                    {
                        RecycleItem(managedItems[i].item);
                        managedItems[i].item = null;
                        ChangeShowCount(-1);
                    }
                    else if (!isItemExist && isItemVisible)
                    {
                        var newItem = mOnGetItemByIndex.Invoke(this, i);
                        OnGetItemForDataIndex(newItem, i);
                        managedItems[i].item = newItem;
                        ChangeShowCount(1);
                    }
                }
            }
            // Example: with entries 3..7 visible out of 20, the boundaries become 3, 7, 2 and 8.
            // When nothing is visible, both hide slots are -1 and both show slots become 0.
            criticalItemIndex[CriticalItemType.UpToHide] = firstFindIndex;
            criticalItemIndex[CriticalItemType.DownToHide] = lastFindIndex;
            criticalItemIndex[CriticalItemType.UpToShow] = Mathf.Max(firstFindIndex - 1, 0);
            criticalItemIndex[CriticalItemType.DownToShow] = Mathf.Min(lastFindIndex + 1, m_dataCount - 1);
        }
        private void OnGetItemForDataIndex(LoopScrollItem item, int index)
        {
            // Positions the item before parenting it. SetParent with worldPositionStays false
            // keeps the local values just set.
            SetPosForItemAtIndex(item, index);
            item.transform.SetParent(content, false);
        }

        private void SetPosForItemAtIndex(LoopScrollItem item, int index)
        {
            // Uses the rect's position, its minimum corner in content space, as localPosition and
            // the rect's size as sizeDelta.
            var itemRect = managedItems[index].rect;
            item.rectTransform.localPosition = itemRect.position;
            item.rectTransform.sizeDelta = itemRect.size;
        }

        private Vector2 GetItemSize(int index)
        {
            // Returns zero when no size callback is set, or when the index is negative or past
            // m_dataCount.
            if (index >= 0 && index <= m_dataCount && mOnGetItemSize != null)
            {
                return mOnGetItemSize(index);
            }
            return Vector2.zero;
        }

        void InitScrollView()
        {
            // Exactly one axis is enabled: vertical when the layout's low bit is set, horizontal
            // otherwise.
            var direction = (int)layoutType & flagScrollDirection;
            var oppositeDirection = (direction + 1) % 2;

            vertical = direction == flagScrollDirection;
            horizontal = oppositeDirection == flagScrollDirection;

            // The pivot is set before UpdateRefRect because the viewport corners are converted
            // into content's local space, which the pivot shifts. Layout positions also grow
            // downward from this top-left corner.
            content.pivot = Vector2.up;
            InitPool();
            //重置缓存数据
            managedItems = new ScrollItemWithRect[0];

            UpdateRefRect();

            //单帧偏移初始化
            m_curDelta = content.anchoredPosition - m_prevPosition;
            // Seeding m_prevPosition here keeps the first scroll delta from being measured against
            // zero.
            m_prevPosition = content.anchoredPosition;
        }

        /// <summary>
        /// -1 means there is no focus entry.
        /// </summary>
        private int m_FocusIndex = -1;
        /// <summary>
        /// Target index while a focus move runs; MoveFocusToIndexEnd reads it.
        /// </summary>
        private int m_NewFocusIndex = -1;
        /// <summary>
        /// Stores the viewport's rect in content's local space as it would be at anchored position
        /// zero, by adding back the current anchored position. Corners 0 and 2 are the bottom-left
        /// and top-right, which give the position and the size.
        /// </summary>
        void UpdateRefRect()
        {
            var corners = new Vector3[4];
            var localPosCorners = new Vector3[2];

            viewRect.GetWorldCorners(corners);
            //LeftBottom -> LeftTop -> RightTop -> RightBottom
            localPosCorners[0] = content.transform.InverseTransformPoint(corners[0]);
            localPosCorners[1] = content.transform.InverseTransformPoint(corners[2]);
            //展示区域在content上的位置
            refRect = new Rect(((Vector2)localPosCorners[0]) + content.anchoredPosition,
                (Vector2)(localPosCorners[1] - localPosCorners[0]));
        }

        /// <summary>
        /// Lays entries out in index order from content's top-left corner: each rect runs from the
        /// current pos down by the entry's height, then MovePos advances pos. Example for Vertical
        /// with heights 100: entry 0 gets y -100..0, entry 1 gets y -200..-100, and five entries
        /// leave pos at (0,-500), so content becomes 0 by 500.
        /// </summary>
        void CacheRect()
        {
            //item左上角位置
            Vector2 pos = Vector2.zero;
            Vector2 size = Vector2.zero;

            //计算位置尺寸
            for (int i = 0; i < m_dataCount; i++)
            {
                size = GetItemSize(i);
                managedItems[i].rect = new Rect(pos.x, pos.y - size.y, size.x, size.y);
                MovePos(ref pos, size);
            }

            //设置content尺寸
            //content尺寸是移动的总量（位置总量+item尺寸总量）
            Vector2 contentSize = new Vector2(Mathf.Abs(pos.x), Mathf.Abs(pos.y));
            switch (layoutType)
            {
                case ItemLayoutType.VerticalThenHorizontal:
                    // A column that has just wrapped leaves pos.y at 0 and is already counted in
                    // pos.x. Only a part-filled column adds its width, the last entry's.
                    if (pos.y != 0)
                    {
                        contentSize.x += size.x;
                    }
                    contentSize.y = refRect.height;
                    break;
                case ItemLayoutType.HorizontalThenVertical:
                    contentSize.x = refRect.width;
                    // Same rule applied to rows. With width 300 and items 100 by 100, seven
                    // entries leave pos at (100,-200); the part-filled third row adds one height,
                    // giving 300.
                    if (pos.x != 0)
                    {
                        contentSize.y += size.y;
                    }
                    break;
                default:
                    break;
            }
            content.sizeDelta = contentSize;
        }

        //pivot是左上角，位置取负Y轴的值，越大显示在靠下
        void MovePos(ref Vector2 pos, Vector2 size)
        {
            // A line wraps once pos reaches the view's extent, so an entry that crosses the edge
            // still completes its line. For example, a view 300 high with entries 120 high wraps
            // after the third entry, which ends at -360. Each wrap steps by the current entry's
            // size.
            switch (layoutType)
            {
                case ItemLayoutType.Vertical:
                    pos.y -= size.y;
                    break;
                case ItemLayoutType.Horizontal:
                    pos.x += size.x;
                    break;
                case ItemLayoutType.VerticalThenHorizontal:
                    pos.y -= size.y;
                    if (pos.y <= -refRect.height)
                    {
                        pos.y = 0;
                        pos.x += size.x;
                    }
                    break;
                case ItemLayoutType.HorizontalThenVertical:
                    pos.x += size.x;
                    if (pos.x >= refRect.width)
                    {
                        pos.x = 0;
                        pos.y -= size.y;
                    }
                    break;
                default:
                    break;
            }
        }

        public void MoveFocusToNewIndex(int newIndex, float deltaTime = 0f)
        {
            // Moves the focus entry's item to newIndex by scrolling the content and sliding the
            // item, assuming every entry has the focus entry's height. No movement happens when
            // the focus is unset or the index is unchanged.
            m_NewFocusIndex = newIndex;
            var anchoredPosition = content.anchoredPosition;
            var itemHeight = mOnGetItemSize(m_FocusIndex).y;
            if (m_NewFocusIndex != m_FocusIndex && m_FocusIndex >= 0 && m_FocusIndex < managedItems.Length &&
                m_NewFocusIndex < managedItems.Length)
            {
                float movePosY = 0;
                float nextItemPos = (m_NewFocusIndex - m_FocusIndex) * itemHeight;
                // Short moves scroll by the full distance, so the focus item keeps its place on
                // screen. Example of a longer move with height 100 and view 300, focus 10 to 5:
                // the distance is -500, so movePosY = -500 - 50 + 150 = -400.
                if (Mathf.Abs(nextItemPos) < m_ScrollHeight / 2f)
                {
                    movePosY = nextItemPos;
                }
                else if (m_NewFocusIndex < m_FocusIndex)
                {
                    movePosY = (m_NewFocusIndex - m_FocusIndex) * itemHeight - itemHeight / 2f + m_ScrollHeight / 2f;
                }
                else
                {
                    movePosY = (m_NewFocusIndex - m_FocusIndex) * itemHeight + itemHeight / 2f - m_ScrollHeight / 2f;
                }
                if (deltaTime <= 0)
                {
                    // Setting anchoredPosition directly skips the incremental walk, so
                    // MoveFocusToIndexEnd finishes with a full pass.
                    anchoredPosition.y += movePosY;
                    content.anchoredPosition = anchoredPosition;
                    MoveFocusToIndexEnd();
                }
                else
                {
                    iTween.ValueTo(gameObject, iTween.Hash(
                        "from", anchoredPosition.y,
                        "to", anchoredPosition.y + movePosY,
                        "time", deltaTime,
                        "onupdatetarget", gameObject,
                        "onupdate", "MoveFocusToIndexChange",
                        "oncomplete", "MoveFocusToIndexEnd"
                        ));
                    // The second tween moves the item through content by (old - new) × height,
                    // which brings it to its new slot. m_IsMoveFocus stops UpdateFocusItem from
                    // resetting the item's y meanwhile.
                    var item = managedItems[m_FocusIndex].item;
                    var pos = item.transform.localPosition;
                    m_IsMoveFocus = true;
                    iTween.ValueTo(gameObject, iTween.Hash(
                        "from", pos.y,
                        "to", pos.y + (m_FocusIndex - m_NewFocusIndex) * itemHeight,
                        "time", deltaTime,
                        "onupdatetarget", gameObject,
                        "onupdate", "MoveFocusItemPos"
                    ));
                }
            }
        }

        void MoveFocusToIndexChange(float value)
        {
            var anchoredPosition = content.anchoredPosition;
            anchoredPosition.y = value;
            Debug.Log("value + " + value);
            content.anchoredPosition = anchoredPosition;
            // Same pattern as ScrollToItemUpdate on the y axis: calling the override keeps the
            // delta and the boundary walk in step with the tween.
            SetContentAnchoredPosition(anchoredPosition);
        }

        void MoveFocusItemPos(float value)
        {
            Debug.Log("value11 + " + value);
            // Applies the tween's per-step y to the focus item during the move.
            var item = managedItems[m_FocusIndex].item;
            var pos = item.transform.localPosition;
            pos.y = value;
            item.transform.localPosition = pos;
        }

        void MoveFocusToIndexEnd()
        {
            // Entries between the two indexes shift one height toward the old slot. Moving up (new
            // < old), entries new..old-1 go down; moving down, entries old+1..new go up. Example:
            // moving the focus from 5 to 2 shifts the items of entries 2, 3 and 4 down one slot
            // each.
            var itemHeight = mOnGetItemSize(m_FocusIndex).y;
            for (int i = 0; i < managedItems.Length; i++)
            {
                if (i >= m_NewFocusIndex && i < m_FocusIndex)
                {
                    var itemRect = managedItems[i].rect;
                    var nextItemPos = itemRect.position;
                    nextItemPos.y -= itemHeight;
                    if (managedItems[i].item != null)
                    {
                        managedItems[i].item.rectTransform.localPosition = nextItemPos;
                    }
                }
                else if (i > m_FocusIndex && i <= m_NewFocusIndex)
                {
                    var itemRect = managedItems[i].rect;
                    var nextItemPos = itemRect.position;
                    nextItemPos.y += itemHeight;
                    if (managedItems[i].item != null)
                    {
                        managedItems[i].item.rectTransform.localPosition = nextItemPos;
                    }
                }
            }
            // The focus item moves to the new index and the items between shift one index toward
            // the old slot. Each index keeps its own rect.
            var focusItem = managedItems[m_FocusIndex].item;
            // Only one of these loops runs, depending on direction; the item references move but
            // the rects stay put. Example: moving the focus from 5 to 2 gives entries 3, 4 and 5
            // the items from 2, 3 and 4, and entry 2 gets the focus item.
            for (int i = m_FocusIndex; i > m_NewFocusIndex; i--)
            {
                managedItems[i].item = managedItems[i - 1].item;
            }
            for (int i = m_FocusIndex; i < m_NewFocusIndex; i++)
            {
                managedItems[i].item = managedItems[i + 1].item;
            }
            managedItems[m_NewFocusIndex].item = focusItem;
            m_FocusIndex = m_NewFocusIndex;
            // The full pass reseeds the boundaries for the new arrangement and places every
            // visible item, the focus included, at its rect. m_IsMoveFocus stays set through
            // UpdateFocusItem, so that call does not write the focus item's own-slot y.
            UpdateManagedItems();
            UpdateFocusItem();
            m_IsMoveFocus = false;
        }

        /// <summary>
        /// True while the focus item's y is being animated.
        /// </summary>
        bool m_IsMoveFocus = false;
        //数据结构
        struct ScrollItemWithRect
        {
            /// <summary>
            /// Live item for this entry, or null when the entry is out of view and is not the
            /// focus.
            /// </summary>
            public LoopScrollItem item;
            /// <summary>
            /// Layout rect in content space, filled by CacheRect; y is negative below the top edge.
            /// </summary>
            public Rect rect;
        }

        bool m_IsInit = false;
    }
}
