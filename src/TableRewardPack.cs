using System;
using System.Collections.Generic;

/// <summary>
/// A reward box (Resources/Data/rewardpack.json) and the props it gives.
/// </summary>
[Serializable]
public class TableRewardPack
{
  public int id;
  public List<Props> props;
}
