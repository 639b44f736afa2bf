using UnityEngine;

/// <summary>
/// A page of the event center. The event center sets MainController when it shows the page.
/// </summary>
public class ActivityMainSubController : MonoBehaviour
{
  public ActivityMainController MainController { get; set; }

  public virtual void OnShow()
  {
    gameObject.SetActive(true);
  }

  public virtual void OnHide()
  {
    gameObject.SetActive(false);
  }
}
