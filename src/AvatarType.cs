/// <summary>
/// Avatar piece kinds; their numbers match TableAvatar.avatarType in GetDefaultAvatar.
/// </summary>
public enum AvatarType
{
  Clothes = 1,
  HairStyle = 2,
  Adornment = 3,
}
