using System;

/// <summary>
/// A row of the player-name table (Resources/Data/playername.json); each column may be empty.
/// </summary>
[Serializable]
public class TablePlayerName
{
  public string usName;
  public string usSurname;
  public string jpName;
  public string jpSurname;
  public string krName;
  public string krSurname;
  public string cnName;
  public string cnSurname;
  public string ruName;
  public string frName;
}
