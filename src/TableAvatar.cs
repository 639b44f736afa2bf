using System;

/// <summary>
/// A wardrobe piece (Resources/Data/avatar.json). avatarType is an AvatarType; isDefault is 1 for
/// the piece worn when none is chosen; likeRange is the like it earns a day; adornments sharing a
/// slot replace each other.
/// </summary>
[Serializable]
public class TableAvatar
{
  public int id;
  public int avatarType;
  public int isDefault;
  public IntRange likeRange;
  public int slot;
}
