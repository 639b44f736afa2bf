/*
 * Handlers are keyed by the event's exact runtime type. A handler added for GameEvent never
 * receives a CurrencyChangedEvent.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Game events: EventManager.Instance.Trigger&lt;T&gt;() makes the event, its Data(...) fills it and
/// its Trigger() hands it to every handler added for T.
/// </summary>
public class EventManager : Singleton<EventManager>
{
  private Dictionary<Type, List<Action<GameEvent>>> m_Handlers = new Dictionary<Type, List<Action<GameEvent>>>();

  public void AddListener<T>(Action<T> handler) where T : GameEvent
  {
    List<Action<GameEvent>> handlers;
    if (!m_Handlers.TryGetValue(typeof(T), out handlers))
    {
      handlers = new List<Action<GameEvent>>();
      m_Handlers.Add(typeof(T), handlers);
    }
    // The wrapper lets one list hold handlers for any event type. The cast holds because Deliver
    // picks the list by the event's own type.
    handlers.Add(e => handler((T)e));
  }

  public T Trigger<T>() where T : GameEvent, new()
  {
    // Only builds the event; nothing is delivered until the event's own Trigger runs.
    return new T();
  }

  internal void Deliver(GameEvent e)
  {
    List<Action<GameEvent>> handlers;
    if (m_Handlers.TryGetValue(e.GetType(), out handlers))
    {
      // Looping over a copy lets a handler add handlers without breaking the loop; handlers added
      // this way run from the next event on.
      foreach (Action<GameEvent> handler in handlers.ToArray())
      {
        handler(e);
      }
    }
  }
}

public class GameEvent
{
  public void Trigger()
  {
    EventManager.Instance.Deliver(this);
  }
}

public class CurrencyChangedEvent : GameEvent
{
  public enum CurrencyType
  {
    Diamond,
  }

  public CurrencyType Currency { get; private set; }

  public CurrencyChangedEvent Data(CurrencyType currency)
  {
    Currency = currency;
    return this;
  }
}

public class BonusLevelRefreshedEvent : GameEvent
{
  public BonusLevelRefreshedEvent Data()
  {
    return this;
  }
}
