using UnityEngine;

/// <summary>
/// Plays the sound effects through one AudioSource on its own object.
/// </summary>
public class SoundManager : SingletonPersistent<SoundManager>
{
  private AudioSource m_EffectSource;

  private void Awake()
  {
    m_EffectSource = gameObject.AddComponent<AudioSource>();
  }

  public void PlayEffectMusic(EnumAudioKey key)
  {
    m_EffectSource.PlayOneShot(Resources.Load<AudioClip>("Audio/" + key));
  }
}
