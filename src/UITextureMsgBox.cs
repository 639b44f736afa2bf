using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Box showing a got item (Common/Prefabs/Get_common): its icon, count and, if asked, a content text.
/// The button closes it and then runs m_CallBack.
/// </summary>
public class UITextureMsgBox : UIStandaloneWindow
{
  public class UITextureMsgBoxArg
  {
    public string content;
    public string btnText;
    public Sprite sprite;
    public int num;
    public int propsId;
    public bool showContent;
    public bool useIconNativeSize;
  }

  public Image m_Icon;
  public Text m_Num;
  public Text m_Content;
  public Button m_Button;
  public Text m_ButtonText;

  private void Awake()
  {
    m_Button.onClick.AddListener(Close);
  }

  protected override void OnOpened(object arg)
  {
    base.OnOpened(arg);
    UITextureMsgBoxArg msg = (UITextureMsgBoxArg)arg;
    m_Icon.sprite = msg.sprite;
    m_Num.text = "x" + msg.num;
    m_Content.text = msg.content;
    m_Content.gameObject.SetActive(msg.showContent);
    m_ButtonText.text = msg.btnText;
  }
}
