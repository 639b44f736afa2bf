/// <summary>
/// Keys of the language file (Resources/Language/English.json), which holds a text for each.
/// </summary>
public enum EnumTextKey
{
  UI_common_ok,
  UI_common_cancel,
  UI_common_notice,
  UI_common_retry,
  UI_network_error,
  UI_network_offline,
  UI_diamond_not_enough,
  UI_starlevel_endin,
  UI_starlevel_title1,
  UI_starlevel_refreshin,
  UI_starlevel_title2,
}
