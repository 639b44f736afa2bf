// Stand-in for the Unity engine, not the engine: objects, GameObjects and components. A destroyed object compares
// equal to null and converts to false; messages (Awake, OnEnable, ...) are sent by the Engine class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
  public class Object
  {
    private string m_Name = "";
    internal bool m_Destroyed;

    public virtual string name { get { return m_Name; } set { m_Name = value; } }

    private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

    public static implicit operator bool(Object o) { return !IsNull(o); }

    public static bool operator ==(Object a, Object b)
    {
      bool an = IsNull(a), bn = IsNull(b);
      if (an || bn) return an && bn;
      return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) { return !(a == b); }

    public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && m_Destroyed); }
    public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
    public override string ToString() { return name + " (" + GetType().Name + ")"; }

    /// <summary>Marks the object for destruction at the end of the current (or next) Engine.Tick.</summary>
    public static void Destroy(Object obj) { Engine.MarkForDestroy(obj); }



    /// <summary>A live copy of the object with its components and children, not parented.</summary>
    public static GameObject Instantiate(GameObject original) { return Cloner.Instantiate(original, null); }

    /// <summary>A live copy placed under parent, keeping its local position.</summary>
    public static GameObject Instantiate(GameObject original, Transform parent) { return Cloner.Instantiate(original, parent); }

    /// <summary>The first component of type T on an active object in the scene, or null.</summary>
    public static T FindObjectOfType<T>() where T : Object
    {
      foreach (var go in Engine.s_Objects.ToArray())
      {
        if (!go.activeInHierarchy) continue;
        foreach (var c in go.m_Components)
          if (c is T t) return t;
      }
      return null;
    }
  }

  public class Component : Object
  {
    internal GameObject m_GameObject;

    public GameObject gameObject { get { return m_GameObject; } }
    public Transform transform { get { return m_GameObject.transform; } }
    public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

    public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
    public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
  }

  public class Behaviour : Component
  {
    [SerializeField] private bool m_Enabled = true;

    /// <summary>Turning a MonoBehaviour on or off sends OnEnable/OnDisable when its object is active.</summary>
    public bool enabled
    {
      get { return m_Enabled; }
      set
      {
        if (m_Enabled == value) return;
        m_Enabled = value;
        if (this is MonoBehaviour mb) Engine.SyncBehaviour(mb);
      }
    }
  }

  public class MonoBehaviour : Behaviour
  {
    internal bool m_Awoken;
    internal bool m_EnableSent;
    internal bool m_Started;

    /// <summary>Runs the routine at once up to its first yield, then on later frames (see Engine.Tick).</summary>
    public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }



    public void StopAllCoroutines() { Engine.StopCoroutines(this); }
  }

  public sealed class GameObject : Object
  {
    internal readonly List<Component> m_Components = new List<Component>();
    private readonly RectTransform m_Transform;
    private bool m_ActiveSelf = true;
    /// <summary>A prefab template from Resources.Load: never active, not part of the scene.</summary>
    internal bool m_IsTemplate;

    public GameObject() : this("New Game Object") { }

    public GameObject(string name)
    {
      this.name = name;
      m_Transform = new RectTransform();
      m_Transform.m_GameObject = this;
      m_Components.Add(m_Transform);
      Engine.s_Objects.Add(this);
    }

    public Transform transform { get { return m_Transform; } }
    public GameObject gameObject { get { return this; } }
    public bool activeSelf { get { return m_ActiveSelf; } }

    public bool activeInHierarchy
    {
      get
      {
        if (m_Destroyed || m_IsTemplate || !m_ActiveSelf) return false;
        var p = m_Transform.parent;
        return p == null || p.gameObject.activeInHierarchy;
      }
    }

    /// <summary>Sends OnEnable/OnDisable (and a first Awake) to the subtree whose active state changes.</summary>
    public void SetActive(bool value)
    {
      if (m_ActiveSelf == value) return;
      m_ActiveSelf = value;
      Engine.SyncTree(this);
    }

    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

    public Component AddComponent(Type type)
    {
      var c = Engine.NewComponent(this, type);
      if (c is MonoBehaviour mb) Engine.SyncBehaviour(mb);
      return c;
    }

    /// <summary>The first component that is a T (class, base class or interface), or null.</summary>
    public T GetComponent<T>()
    {
      foreach (var c in m_Components)
        if (c is T t) return t;
      return default(T);
    }

    public Component GetComponent(Type type)
    {
      foreach (var c in m_Components)
        if (type.IsInstanceOfType(c)) return c;
      return null;
    }

    /// <summary>Depth first, this object first; inactive objects are skipped unless includeInactive.</summary>
    public T GetComponentInChildren<T>(bool includeInactive = false)
    {
      if (!includeInactive && !activeInHierarchy) return default(T);
      var own = GetComponent<T>();
      if (own != null) return own;
      foreach (var child in m_Transform.m_Children)
      {
        var found = child.gameObject.GetComponentInChildren<T>(includeInactive);
        if (found != null) return found;
      }
      return default(T);
    }
  }

  [AttributeUsage(AttributeTargets.Field)]
  public sealed class SerializeField : Attribute { }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public sealed class RequireComponent : Attribute
  {
    public Type m_Type0;
    public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
  }

  [AttributeUsage(AttributeTargets.Class)]
  public sealed class DisallowMultipleComponent : Attribute { }
}
