// Stand-in for iTween, not iTween: ValueTo tweens a float linearly over game time, driven by Engine.Tick, calling
// the "onupdate"/"oncomplete" methods by name on the components of the target GameObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class iTween
{
  private class Tween
  {
    public GameObject target;
    public float from, to, time, elapsed;
    public string onUpdate, onComplete;
    public object completeParams;
    public bool hasCompleteParams;
    public int startFrame;
  }

  private static readonly List<Tween> s_Tweens = new List<Tween>();

  /// <summary>Key/value pairs given one after the other.</summary>
  public static Hashtable Hash(params object[] args)
  {
    var table = new Hashtable();
    for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
    return table;
  }

  /// <summary>From "from" to "to" over "time" seconds: each frame "onupdate"(value) on "onupdatetarget" (default
  /// target), at the end "oncomplete" (with "oncompleteparams" if given). Stops if the target is destroyed.</summary>
  public static void ValueTo(GameObject target, Hashtable args)
  {
    s_Tweens.Add(new Tween
    {
      target = (args["onupdatetarget"] as GameObject) ?? target,
      from = Convert.ToSingle(args["from"]),
      to = Convert.ToSingle(args["to"]),
      time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f,
      onUpdate = args["onupdate"] as string,
      onComplete = args["oncomplete"] as string,
      completeParams = args["oncompleteparams"],
      hasCompleteParams = args.ContainsKey("oncompleteparams"),
      startFrame = Time.frameCount
    });
  }

  internal static void Step(float deltaTime)
  {
    foreach (var tw in s_Tweens.ToArray())
    {
      if (tw.target == null) { s_Tweens.Remove(tw); continue; }
      if (tw.startFrame == Time.frameCount) continue;
      tw.elapsed += deltaTime;
      float t = tw.time <= 0 ? 1f : Math.Min(1f, tw.elapsed / tw.time);
      if (tw.onUpdate != null) Send(tw.target, tw.onUpdate, true, tw.from + (tw.to - tw.from) * t);
      if (t < 1f) continue;
      s_Tweens.Remove(tw);
      if (tw.onComplete != null && tw.target != null) Send(tw.target, tw.onComplete, tw.hasCompleteParams, tw.completeParams);
    }
  }

  internal static void Clear() { s_Tweens.Clear(); }

  private static void Send(GameObject target, string method, bool withArg, object arg)
  {
    foreach (var c in target.m_Components.ToArray())
    {
      if (!(c is MonoBehaviour)) continue;
      for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
      {
        var m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
          x => x.Name == method && x.GetParameters().Length == (withArg ? 1 : 0));
        if (m == null) continue;
        try { m.Invoke(c, withArg ? new[] { arg } : null); }
        catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        break;
      }
    }
  }
}
