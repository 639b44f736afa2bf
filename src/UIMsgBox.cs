using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message box on the message node: a title, a content and one or two buttons whose labels come as
/// "OK" or "OK|Cancel". A button closes the box (when autoClose) and raises OnCloseEvent with its index
/// (0 the first, 1 the second).
/// </summary>
public class UIMsgBox : UIStandaloneWindow
{
  public class UIMsgBoxArg
  {
    public string title;
    public string content;
    public string btnText;
    public bool autoClose = true;
  }

  public delegate void CloseEvent(int buttonIndex);

  public event CloseEvent OnCloseEvent;

  /// <summary>
  /// Set when opened with destroyOnLoad false: UIManager.ClearAllWindows then keeps the box.
  /// </summary>
  public bool DontAutoDestroy { get; set; }

  public Text m_Title;
  public Text m_Content;
  public Button[] m_Buttons;
  public Text[] m_ButtonTexts;

  private bool m_AutoClose = true;

  private void Awake()
  {
    for (int i = 0; i < m_Buttons.Length; ++i)
    {
      int index = i;
      m_Buttons[i].onClick.AddListener(() => OnClickButton(index));
    }
  }

  protected override void OnOpened(object arg)
  {
    base.OnOpened(arg);
    UIMsgBoxArg msg = (UIMsgBoxArg)arg;
    m_AutoClose = msg.autoClose;
    m_Title.text = msg.title;
    m_Content.text = msg.content;
    string[] labels = msg.btnText.Split('|');
    for (int i = 0; i < m_Buttons.Length; ++i)
    {
      bool used = i < labels.Length;
      m_Buttons[i].gameObject.SetActive(used);
      m_ButtonTexts[i].gameObject.SetActive(used);
      m_ButtonTexts[i].text = used ? labels[i] : "";
    }
  }

  private void OnClickButton(int index)
  {
    if (m_AutoClose)
    {
      Close();
    }
    if (OnCloseEvent != null)
    {
      OnCloseEvent(index);
    }
  }
}
