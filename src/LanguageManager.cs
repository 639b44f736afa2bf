using SimpleJSON;
using UnityEngine;

/// <summary>
/// The game's text, read from the English language file (Resources/Language/English.json, one
/// "key": "text" pair per EnumTextKey).
/// </summary>
public class LanguageManager : Singleton<LanguageManager>
{
  private JSONNode m_Texts;

  public static LanguageManager instance
  {
    get { return Instance; }
  }

  public LanguageManager()
  {
    m_Texts = JSONNode.Parse(Resources.Load<TextAsset>("Language/English").text);
  }

  /// <summary>
  /// A key the file lacks reads as its own name.
  /// </summary>
  public string GetStringByKey(EnumTextKey key)
  {
    JSONNode text = m_Texts[key.ToString()];
    return text != null ? text.Value : key.ToString();
  }
}
