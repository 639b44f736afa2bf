using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
  /// <summary>
  /// Gives each test a fresh world: an empty scene, new singletons, a save folder of its own and the
  /// clock offset at zero.
  /// </summary>
  public static class World
  {
    public static void Fresh()
    {
      Engine.Reset();
      var game = typeof(UIManager).Assembly;
      foreach (var t in game.GetTypes())
      {
        if (!t.IsClass || t.IsAbstract || t.IsGenericTypeDefinition) continue;
        ClearStatic(typeof(Singleton<>), t);
        ClearStatic(typeof(SingletonPersistent<>), t);
      }
      string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(dir);
      Application.persistentDataPath = dir;
      Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
      TimeUtil.SetServerTime((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
    }

    static void ClearStatic(Type generic, Type arg)
    {
      Type closed;
      try { closed = generic.MakeGenericType(arg); }
      catch (ArgumentException) { return; }
      foreach (var f in closed.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
        if (f.FieldType == arg) f.SetValue(null, null);
    }

    /// <summary>Runs the frame loop for the given number of frames of dt seconds each.</summary>
    public static void Run(int frames, float dt = 0.1f)
    {
      for (int i = 0; i < frames; i++) Engine.Tick(dt);
    }
  }
}
