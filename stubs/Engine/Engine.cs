// Stand-in for the Unity engine, not the engine: the frame loop the host drives. Engine.Tick(dt) runs one frame
// (Start, Update, coroutines, tweens, then the destroys Object.Destroy asked for); messages are found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;

namespace UnityEngine
{
  public static class Time
  {
    internal static double s_Time;

    /// <summary>Seconds of game time of the current frame.</summary>
    public static float deltaTime { get; internal set; }

    /// <summary>Seconds of game time since the start (or the last Engine.Reset).</summary>
    public static float time { get { return (float)s_Time; } }

    public static int frameCount { get; internal set; }
  }

  public class YieldInstruction { }

  /// <summary>Yielded from a coroutine: resumes it after that many seconds of game time.</summary>
  public sealed class WaitForSeconds : YieldInstruction
  {
    internal readonly float m_Seconds;
    public WaitForSeconds(float seconds) { m_Seconds = seconds; }
  }

  /// <summary>A running coroutine.</summary>
  public sealed class Coroutine : YieldInstruction
  {
    internal MonoBehaviour m_Owner;
    internal IEnumerator m_Routine;
    internal bool m_Stopped;
    internal bool m_Done;
    internal int m_ResumeFrame;
    internal double m_ResumeTime;

    internal bool Finished { get { return m_Done || m_Stopped; } }
  }

  public static class Engine
  {
    internal static readonly List<GameObject> s_Objects = new List<GameObject>();
    internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
    private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
    private static readonly List<Object> s_DestroyQueue = new List<Object>();
    private static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
    /// <summary>While above zero (building a copy), components get no messages.</summary>
    internal static int s_Building;

    /// <summary>One frame of deltaTime seconds: Start for behaviours not yet started, Update on every active and
    /// enabled behaviour, coroutines, iTween tweens, then the objects Destroy marked.</summary>
    public static void Tick(float deltaTime)
    {
      Time.frameCount++;
      Time.deltaTime = deltaTime;
      Time.s_Time += deltaTime;

      var behaviours = s_Behaviours.ToArray();
      foreach (var b in behaviours)
      {
        if (b.m_Started || !IsRunning(b)) continue;
        b.m_Started = true;
        SendMessage(b, "Start");
      }
      foreach (var b in behaviours)
        if (b.m_Started && IsRunning(b)) SendMessage(b, "Update");

      foreach (var co in s_Coroutines.ToArray())
      {
        if (co.Finished) continue;
        if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy) { co.m_Stopped = true; continue; }
        if (Time.frameCount < co.m_ResumeFrame || Time.s_Time + 1e-5 < co.m_ResumeTime) continue;
        Advance(co);
      }
      s_Coroutines.RemoveAll(c => c.Finished);

      global::iTween.Step(deltaTime);

      while (s_DestroyQueue.Count > 0)
      {
        var o = s_DestroyQueue[0];
        s_DestroyQueue.RemoveAt(0);
        DestroyNow(o);
      }
    }

    /// <summary>Destroys every object at once (no messages), drops pending work and sets Time back to 0.</summary>
    public static void Reset()
    {
      foreach (var go in s_Objects)
      {
        go.m_Destroyed = true;
        foreach (var c in go.m_Components) c.m_Destroyed = true;
      }
      s_Objects.Clear();
      s_Behaviours.Clear();
      s_Coroutines.Clear();
      s_DestroyQueue.Clear();
      Resources.ClearCache();
      global::iTween.Clear();
      Time.s_Time = 0;
      Time.deltaTime = 0;
      Time.frameCount = 0;
    }

    /// <summary>The active hierarchy as text: one indented name per object, each Text's text after it.</summary>
    public static string ScreenDump()
    {
      var sb = new StringBuilder();
      foreach (var go in s_Objects)
        if (go.transform.parent == null && go.activeInHierarchy) Dump(sb, go, 0);
      return sb.ToString();
    }

    private static void Dump(StringBuilder sb, GameObject go, int depth)
    {
      sb.Append(' ', depth * 2).Append(go.name);
      foreach (var c in go.m_Components)
        if (c is UI.Text t && t.enabled) sb.Append(" \"").Append(t.text).Append('"');
      sb.Append('\n');
      foreach (var child in go.transform.m_Children)
        if (child.gameObject.activeSelf) Dump(sb, child.gameObject, depth + 1);
    }

    private static bool IsRunning(MonoBehaviour b) { return !b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy; }

    // ---- components and messages ----

    internal static Component NewComponent(GameObject go, Type type)
    {
      if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || typeof(Transform).IsAssignableFrom(type))
        throw new ArgumentException("Cannot add a component of type " + type.Name);
      var c = (Component)Activator.CreateInstance(type, true);
      c.m_GameObject = go;
      go.m_Components.Add(c);
      if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
      return c;
    }

    /// <summary>Calls the parameterless method of that name (any access, declared anywhere up to
    /// MonoBehaviour) if the behaviour has one.</summary>
    internal static void SendMessage(MonoBehaviour b, string message)
    {
      var m = FindMessage(b.GetType(), message);
      if (m == null) return;
      try { m.Invoke(b, null); }
      catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
    }

    internal static MethodInfo FindMessage(Type type, string message)
    {
      if (s_Messages.TryGetValue((type, message), out var found)) return found;
      for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
      {
        found = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
          null, Type.EmptyTypes, null);
        if (found != null) break;
      }
      s_Messages[(type, message)] = found;
      return found;
    }

    /// <summary>Brings the behaviour's messages in line with its state: Awake once its object is active,
    /// OnEnable/OnDisable as "active and enabled" changes; an inactive object's coroutines stop.</summary>
    internal static void SyncBehaviour(MonoBehaviour b)
    {
      if (s_Building > 0 || b.m_Destroyed) return;
      var go = b.gameObject;
      if (!go.activeInHierarchy)
      {
        StopCoroutines(b);
        if (b.m_EnableSent) { b.m_EnableSent = false; SendMessage(b, "OnDisable"); }
        return;
      }
      if (!b.m_Awoken)
      {
        b.m_Awoken = true;
        SendMessage(b, "Awake");
        if (b.m_Destroyed || !go.activeInHierarchy) return;
      }
      if (b.enabled && !b.m_EnableSent) { b.m_EnableSent = true; SendMessage(b, "OnEnable"); }
      else if (!b.enabled && b.m_EnableSent) { b.m_EnableSent = false; SendMessage(b, "OnDisable"); }
    }

    /// <summary>SyncBehaviour for every behaviour under go (go first, then its children in order).</summary>
    internal static void SyncTree(GameObject go)
    {
      if (s_Building > 0) return;
      foreach (var o in Subtree(go))
        foreach (var c in o.m_Components.ToArray())
          if (c is MonoBehaviour mb) SyncBehaviour(mb);
    }

    internal static List<GameObject> Subtree(GameObject go)
    {
      var list = new List<GameObject>();
      AddSubtree(go, list);
      return list;
    }

    private static void AddSubtree(GameObject go, List<GameObject> list)
    {
      list.Add(go);
      foreach (var child in go.transform.m_Children) AddSubtree(child.gameObject, list);
    }

    // ---- destroy ----

    internal static void MarkForDestroy(Object obj)
    {
      if (obj == null || s_DestroyQueue.Contains(obj)) return;
      s_DestroyQueue.Add(obj);
    }

    /// <summary>OnDisable/OnDestroy for the behaviours that had OnEnable/Awake, then the object (with its
    /// children and components) is gone and compares equal to null.</summary>
    internal static void DestroyNow(Object obj)
    {
      if (obj == null) return;
      if (obj is GameObject go)
      {
        var tree = Subtree(go);
        foreach (var o in tree)
          foreach (var c in o.m_Components.ToArray())
            if (c is MonoBehaviour mb) EndBehaviour(mb);
        if (go.m_Destroyed) return;
        foreach (var o in tree)
        {
          o.m_Destroyed = true;
          foreach (var c in o.m_Components) { c.m_Destroyed = true; if (c is MonoBehaviour mb) s_Behaviours.Remove(mb); }
          s_Objects.Remove(o);
        }
        var tf = go.transform;
        if (tf.m_Parent != null) { tf.m_Parent.m_Children.Remove(tf); tf.m_Parent = null; }
      }
      else if (obj is Component comp)
      {
        if (comp is Transform) { Debug.LogError("Destroying a Transform is not allowed; destroy its GameObject"); return; }
        if (comp is MonoBehaviour mb) { EndBehaviour(mb); s_Behaviours.Remove(mb); }
        comp.m_Destroyed = true;
        comp.gameObject.m_Components.Remove(comp);
      }
      else obj.m_Destroyed = true;
    }

    private static void EndBehaviour(MonoBehaviour mb)
    {
      if (mb.m_Destroyed) return;
      StopCoroutines(mb);
      if (mb.m_EnableSent) { mb.m_EnableSent = false; SendMessage(mb, "OnDisable"); }
      if (mb.m_Awoken) { mb.m_Awoken = false; SendMessage(mb, "OnDestroy"); }
    }

    // ---- coroutines ----

    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
      if (routine == null) return null;
      if (owner.m_Destroyed || !owner.gameObject.activeInHierarchy)
      {
        Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
        return null;
      }
      var co = new Coroutine { m_Owner = owner, m_Routine = routine };
      s_Coroutines.Add(co);
      Advance(co);
      return co;
    }

    internal static void StopCoroutines(MonoBehaviour owner)
    {
      foreach (var co in s_Coroutines)
        if (ReferenceEquals(co.m_Owner, owner)) co.m_Stopped = true;
    }

    /// <summary>Runs the coroutine to its next yield and records when it goes on: after that much game time for
    /// WaitForSeconds, else the next frame.</summary>
    private static void Advance(Coroutine co)
    {
      bool more;
      try { more = co.m_Routine.MoveNext(); }
      catch { co.m_Done = true; throw; }
      if (co.m_Stopped) return;
      if (!more) { co.m_Done = true; return; }
      co.m_ResumeFrame = Time.frameCount + 1;
      co.m_ResumeTime = co.m_Routine.Current is WaitForSeconds w ? Time.s_Time + w.m_Seconds : 0;
    }
  }
}
