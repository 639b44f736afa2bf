/// <summary>
/// Localisation: Slots3.L(key) and key.L() both give the key's text.
/// </summary>
public static class Slots3
{
  public static string L(this EnumTextKey key)
  {
    return LanguageManager.instance.GetStringByKey(key);
  }
}
