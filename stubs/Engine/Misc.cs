// Stand-in for the Unity engine, not the engine: Debug (to standard output), JsonUtility, Application, Animator
// (a plain parameter store: no clips), AudioSource and the enums the game's scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
  public static class Debug
  {
    public static void Log(object message) { Console.WriteLine(message); }
    public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }
    public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    public static void LogErrorFormat(string format, params object[] args) { Console.WriteLine("Error: " + string.Format(format, args)); }
  }

  public static class JsonUtility
  {
    private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

    /// <summary>Fills a new T's public fields from the JSON object.</summary>
    public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_Options); }
  }

  public enum NetworkReachability
  {
    NotReachable,
    ReachableViaCarrierDataNetwork,
    ReachableViaLocalAreaNetwork
  }

  public enum SystemLanguage
  {
    Chinese,
    English,
    French,
    Japanese,
    Korean,
    Russian
  }

  public static class Application
  {
    private static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-persistent-data");

    /// <summary>The save folder (made on first use); the host may point it elsewhere.</summary>
    public static string persistentDataPath
    {
      get { Directory.CreateDirectory(s_PersistentDataPath); return s_PersistentDataPath; }
      set { s_PersistentDataPath = value; }
    }

    public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
  }

  /// <summary>Keeps the parameters and triggers set on it; there are no animation clips to play.</summary>
  public class Animator : Behaviour
  {
    private readonly Dictionary<string, int> m_Integers = new Dictionary<string, int>();
    private readonly HashSet<string> m_Triggers = new HashSet<string>();

    public void SetInteger(string name, int value) { m_Integers[name] = value; }
    public int GetInteger(string name) { return m_Integers.TryGetValue(name, out var v) ? v : 0; }
    public void SetTrigger(string name) { m_Triggers.Add(name); }
    public void ResetTrigger(string name) { m_Triggers.Remove(name); }
    public void Update(float deltaTime) { }
  }

  public class AudioSource : Behaviour
  {
    /// <summary>No sound device: the clip is accepted and not heard.</summary>
    public void PlayOneShot(AudioClip clip) { }
  }
}
