using UnityEngine;

/// <summary>
/// The boot canvas (Resources/UIRoot.prefab): one node per window layer, bottom to top. The mask lives
/// in the pop node and is put just behind the pop window whose sub windows are showing.
/// </summary>
public class UIRoot : MonoBehaviour
{
  public static UIRoot Instance { get; private set; }

  public Transform m_Level;
  public Transform m_Top;
  public Transform m_PopNode;
  public Transform m_Guide;
  public Transform m_MsgBox;
  public Transform m_Effect;
  public Transform m_Loading;
  public GameObject m_Mask;

  private void Awake()
  {
    Instance = this;
    m_Mask.transform.SetParent(m_PopNode, false);
    ResetMask();
  }

  public void ResetMask()
  {
    m_Mask.SetActive(false);
  }

  public void SetMaskToCurrentPopNode(UIPopWindow window)
  {
    Transform mask = m_Mask.transform;
    mask.SetParent(window.transform.parent, false);
    mask.SetAsLastSibling();
    mask.SetSiblingIndex(window.transform.GetSiblingIndex());
    m_Mask.SetActive(true);
  }

  public void AddChildToPopNode(Transform child)
  {
    child.SetParent(m_PopNode, false);
  }

  public void AddChildToMsgNode(Transform child)
  {
    child.SetParent(m_MsgBox, false);
  }

  /// <summary>
  /// The sub window joins the top pop window and is shown inside it.
  /// </summary>
  public void AddChildToCurrentPopNode(UISubPopWindow window)
  {
    UIPopWindow top = UIManager.Instance.GetTopPopWindow();
    top.AddSubWindow(window);
    window.transform.SetParent(top.transform, false);
  }
}
