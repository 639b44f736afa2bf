// Stand-in for the Unity engine, not the engine: the UI components the game's scripts use (Text, Image, Button,
// Slider, ScrollRect) and UnityEvent. Nothing is drawn; Engine.ScreenDump shows the texts.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
  public delegate void UnityAction();
  public delegate void UnityAction<T0>(T0 arg0);

  /// <summary>A call kept in the prefab (the editor's persistent listener): the method of that name on the
  /// target. RemoveAllListeners leaves it.</summary>
  [System.Serializable]
  public class PersistentCall
  {
    public MonoBehaviour m_Target;
    public string m_MethodName;
  }

  [System.Serializable]
  public abstract class UnityEventBase
  {
    [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
    internal readonly List<UnityAction> m_Calls = new List<UnityAction>();

    public void RemoveAllListeners() { m_Calls.Clear(); }
  }

  /// <summary>The prefab's calls, then the listeners in the order they were added.</summary>
  [System.Serializable]
  public class UnityEvent : UnityEventBase
  {
    public void AddListener(UnityAction call) { m_Calls.Add(call); }

    public void Invoke()
    {
      foreach (var p in m_PersistentCalls.ToArray()) Engine.SendMessage(p.m_Target, p.m_MethodName);
      foreach (var call in m_Calls.ToArray()) call();
    }
  }
}

namespace UnityEngine.EventSystems
{
  public class UIBehaviour : MonoBehaviour
  {
    protected virtual void OnDestroy() { }
  }
}

namespace UnityEngine.UI
{
  public class Graphic : UIBehaviour { }

  public class Text : Graphic
  {
    [SerializeField] private string m_Text = "";

    public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
  }

  public class Image : Graphic
  {
    [SerializeField] private Sprite m_Sprite;

    public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
  }

  public class Selectable : UIBehaviour
  {
    [SerializeField] private bool m_Interactable = true;

    public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
  }

  public class Button : Selectable
  {
    [System.Serializable]
    public class ButtonClickedEvent : UnityEvent { }

    [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

    public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
  }

  public class Slider : Selectable
  {
    [SerializeField] private float m_Value;

    public float value { get { return m_Value; } set { m_Value = value; } }
  }

  /// <summary>Scrolls its content by moving the content's anchoredPosition. The view is the ScrollRect's own
  /// rect.</summary>
  public class ScrollRect : UIBehaviour
  {
    [SerializeField] private RectTransform m_Content;
    [SerializeField] private bool m_Horizontal = true;
    [SerializeField] private bool m_Vertical = true;

    public RectTransform content { get { return m_Content; } set { m_Content = value; } }
    public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
    public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }

    protected RectTransform viewRect { get { return (RectTransform)transform; } }

    /// <summary>Sets the content's anchoredPosition, keeping it on the axes that do not scroll.</summary>
    protected virtual void SetContentAnchoredPosition(Vector2 position)
    {
      var current = m_Content.anchoredPosition;
      if (!m_Horizontal) position.x = current.x;
      if (!m_Vertical) position.y = current.y;
      if (position != current) m_Content.anchoredPosition = position;
    }

    /// <summary>For the host: a drag by delta moves the content through SetContentAnchoredPosition.</summary>
    public void OnDrag(Vector2 delta)
    {
      SetContentAnchoredPosition(m_Content.anchoredPosition + delta);
    }
  }
}
