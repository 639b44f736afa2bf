using System;
using System.Collections.Generic;
using UnityEngine;

namespace CK.Framework.TimerUtil
{
  /// <summary>
  /// Calls back after delay seconds of game time (again every delay seconds if loop), counted by
  /// TimerRunner's Update on the frame loop.
  /// </summary>
  public class Timer
  {
    private float m_Delay;
    private float m_Left;
    private Action m_Callback;
    private bool m_Loop;

    public static Timer Start(float delay, Action callback, bool loop)
    {
      Timer timer = new Timer()
      {
        m_Delay = delay,
        m_Left = delay,
        m_Callback = callback,
        m_Loop = loop,
      };
      SingletonPersistent<TimerRunner>.Instance.Add(timer);
      return timer;
    }

    /// <summary>
    /// True when the timer is done and can be dropped.
    /// </summary>
    internal bool Tick(float deltaTime)
    {
      m_Left -= deltaTime;
      if (m_Left > 0)
      {
        return false;
      }
      m_Callback();
      m_Left += m_Delay;
      return !m_Loop;
    }
  }

  public class TimerRunner : SingletonPersistent<TimerRunner>
  {
    private List<Timer> m_Timers = new List<Timer>();

    internal void Add(Timer timer)
    {
      m_Timers.Add(timer);
    }

    private void Update()
    {
      // A callback may start new timers; they count from the next frame.
      Timer[] timers = m_Timers.ToArray();
      for (int i = 0; i < timers.Length; ++i)
      {
        if (timers[i].Tick(Time.deltaTime))
        {
          m_Timers.Remove(timers[i]);
        }
      }
    }
  }
}
