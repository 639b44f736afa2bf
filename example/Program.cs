using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part: makes the boot objects, runs the frame loop for the seconds given (default 5)
/// and prints the screen; then shows the scroll list once.
/// </summary>
public static class Program
{
  public static void Main(string[] args)
  {
    float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 5f;
    string saveDir = Path.Combine(Path.GetTempPath(), "game-example");
    Directory.CreateDirectory(saveDir);
    Application.persistentDataPath = saveDir;

    UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UIRoot"));
    new GameObject("GameManager").AddComponent<GameManager>();

    const float dt = 0.1f;
    int frames = (int)Math.Round(seconds / dt);
    for (int i = 0; i < frames; i++)
    {
      Engine.Tick(dt);
    }
    Console.WriteLine(Engine.ScreenDump());

    ScrollDemo.Show();
  }
}
