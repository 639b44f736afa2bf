using UnityEngine;

/// <summary>
/// Base of every window. Open hands the argument to OnOpened, Show and Hide switch the window on and
/// off, Close ends it and Release destroys it. UIPopWindow replaces Open/Show/Hide/Close with its
/// stacked versions.
/// </summary>
public class UIBase : MonoBehaviour
{
  public enum UIType
  {
    Normal,
    PopWindow
  }

  [SerializeField] protected Animator m_Animator;

  protected virtual UIType GetUIType()
  {
    return UIType.Normal;
  }

  public virtual void Open(object arg = null)
  {
    if (!gameObject.activeSelf)
      gameObject.SetActive(true);
    OnOpened(arg);
  }

  public virtual void Show()
  {
    if (!gameObject.activeSelf)
      gameObject.SetActive(true);
    OnShow();
  }

  public virtual void Hide()
  {
    OnHide();
    gameObject.SetActive(false);
  }

  public virtual void Close()
  {
    OnClosed();
    Release();
  }

  protected virtual void OnOpened(object arg)
  {
  }

  protected virtual void OnShow()
  {
  }

  protected virtual void OnHide()
  {
  }

  protected virtual void OnClosed()
  {
  }

  public void Release()
  {
    Destroy(gameObject);
  }
}
