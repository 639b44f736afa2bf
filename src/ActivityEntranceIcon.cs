using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An activity's icon in the lobby. ActivityManager binds it to its activity; it refreshes its
/// time text once a second and opens the activity when clicked.
/// </summary>
public class ActivityEntranceIcon : MonoBehaviour
{
  public Text TimeText;

  public IconActivity m_Activity;

  private float m_Elapsed;

  private void Start()
  {
    RefreshTimeText();
  }

  private void Update()
  {
    m_Elapsed += Time.deltaTime;
    if (m_Elapsed >= 1f)
    {
      m_Elapsed -= 1f;
      RefreshTimeText();
    }
  }

  protected virtual void RefreshTimeText()
  {
  }

  /// <summary>
  /// An icon without a fly effect hands on at once.
  /// </summary>
  public virtual void FlyReward(int reward, Action callback)
  {
    if (callback != null)
    {
      callback();
    }
  }

  public virtual void OnClick()
  {
    m_Activity.PopByClick();
  }
}
