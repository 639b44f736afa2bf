/// <summary>
/// Sound effects; each names its clip under Resources/Audio.
/// </summary>
public enum EnumAudioKey
{
  snd_BtnNormal,
  snd_BtnClose,
  snd_PanelIn,
  snd_PanelOut,
}
