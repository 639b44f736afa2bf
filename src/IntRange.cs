using System;

/// <summary>
/// A range of whole numbers read from the settings and tables, e.g. {"min":1,"max":3}.
/// </summary>
[Serializable]
public class IntRange
{
  public int min;
  public int max;

  /// <summary>
  /// A random value from min to max; max itself only when inclusive.
  /// </summary>
  public int Value(bool inclusive)
  {
    return UnityEngine.Random.Range(min, inclusive ? max + 1 : max);
  }
}
