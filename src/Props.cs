using System;

/// <summary>
/// An amount of one prop (item) id, as a reward gives it.
/// </summary>
[Serializable]
public class Props
{
  public int id;
  public int amount;
}
