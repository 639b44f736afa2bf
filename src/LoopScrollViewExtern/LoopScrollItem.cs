using UnityEngine;

namespace LoopScrollViewExtern
{
    /// <summary>
    /// An entry's item in a LoopScrollView. ItemPrefabName is the name of the pool it came from,
    /// so the view can give it back there.
    /// </summary>
    [RequireComponent(typeof(RectTransform)), DisallowMultipleComponent]
    public class LoopScrollItem : MonoBehaviour
    {
        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        public string ItemPrefabName { get; set; }
    }
}
