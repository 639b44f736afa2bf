// Stand-in for the Unity engine, not the engine: a 2-D transform hierarchy without rotation or scale. Local
// positions add up to world positions; a RectTransform's rect follows from its size and pivot.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
  public class Transform : Component, IEnumerable
  {
    internal Transform m_Parent;
    internal readonly List<Transform> m_Children = new List<Transform>();
    private Vector3 m_LocalPosition;

    public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }

    public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

    /// <summary>World position: the sum of the local positions up the hierarchy.</summary>
    public Vector3 position
    {
      get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
      set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
    }

    public int childCount { get { return m_Children.Count; } }

    public void SetParent(Transform parent) { SetParent(parent, true); }

    /// <summary>Moves this object under parent (null: to the top), last among its new siblings. With
    /// worldPositionStays the world position is kept, otherwise the local one.</summary>
    public void SetParent(Transform parent, bool worldPositionStays)
    {
      for (var p = parent; p != null; p = p.m_Parent)
        if (ReferenceEquals(p, this))
        {
          Debug.LogError("Cannot make " + name + " a child of itself or of its own child");
          return;
        }
      Vector3 world = position;
      bool wasActive = gameObject.activeInHierarchy;
      if (m_Parent != null) m_Parent.m_Children.Remove(this);
      m_Parent = parent;
      if (parent != null) parent.m_Children.Add(this);
      if (worldPositionStays) position = world;
      if (wasActive != gameObject.activeInHierarchy) Engine.SyncTree(gameObject);
    }

    public int GetSiblingIndex() { return m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this); }

    public void SetSiblingIndex(int index)
    {
      if (m_Parent == null) return;
      var list = m_Parent.m_Children;
      list.Remove(this);
      list.Insert(Mathf.Clamp(index, 0, list.Count), this);
    }

    public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

    /// <summary>A world point in this transform's local space.</summary>
    public Vector3 InverseTransformPoint(Vector3 worldPosition) { return worldPosition - position; }

    /// <summary>The children as they are now (a copy, so they may be moved or destroyed meanwhile).</summary>
    public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
  }

  public class RectTransform : Transform
  {
    private Vector2 m_SizeDelta;
    private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

    public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

    /// <summary>The point of the rect that sits on the position, as fractions of its size.</summary>
    public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }

    /// <summary>The x/y of the local position (no anchors in this stand-in).</summary>
    public Vector2 anchoredPosition
    {
      get { var p = localPosition; return new Vector2(p.x, p.y); }
      set { var p = localPosition; localPosition = new Vector3(value.x, value.y, p.z); }
    }

    /// <summary>The rect in local space, placed around the pivot.</summary>
    public Rect rect
    {
      get { return new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y); }
    }

    /// <summary>Fills bottom-left, top-left, top-right, bottom-right in world space.</summary>
    public void GetWorldCorners(Vector3[] fourCornersArray)
    {
      var r = rect;
      var p = position;
      fourCornersArray[0] = new Vector3(p.x + r.xMin, p.y + r.yMin, p.z);
      fourCornersArray[1] = new Vector3(p.x + r.xMin, p.y + r.yMax, p.z);
      fourCornersArray[2] = new Vector3(p.x + r.xMax, p.y + r.yMax, p.z);
      fourCornersArray[3] = new Vector3(p.x + r.xMax, p.y + r.yMin, p.z);
    }
  }
}
