using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's settings, read from Resources/Data/settings.json when first used.
/// </summary>
public class Globals : Singleton<Globals>
{
  public GlobalsValue V { get; private set; }

  public Globals()
  {
    V = JsonUtility.FromJson<GlobalsValue>(Resources.Load<TextAsset>("Data/settings").text);
  }
}

[Serializable]
public class GlobalsValue
{
  /// <summary>
  /// Three daily energy slots, "begin-end:reward:cost" each, separated by commas.
  /// </summary>
  public string dailyEnergy;
  /// <summary>
  /// Percent chance that a random player name is a numbered "Player" label.
  /// </summary>
  public int playerIdProb;
  public IntRange playeridRange;
  public int usNameWeight;
  public int jpNameWeight;
  public int krNameWeight;
  public int cnNameWeight;
  public int ruNameWeight;
  public int frNameWeight;
  public int avatarLikeLimit;
  /// <summary>
  /// The servers' addresses, indexed by ServerURLType (LOGIN_SERVER_URL takes the storage uploads).
  /// </summary>
  public List<string> serverUrls;
}
