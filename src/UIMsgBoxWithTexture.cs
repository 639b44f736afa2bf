using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message box with an image (Common/Prefabs/common_notice_image): title, content, icon with a count
/// and one button, which closes it and then runs m_CallBack.
/// </summary>
public class UIMsgBoxWithTexture : UIStandaloneWindow
{
  public class UIMsgBoxWithTextureArg
  {
    public string title;
    public string content;
    public string btnText;
    public Sprite sprite;
    public int num;
  }

  public Text m_Title;
  public Text m_Content;
  public Image m_Icon;
  public Text m_Num;
  public Button m_Button;
  public Text m_ButtonText;

  private void Awake()
  {
    m_Button.onClick.AddListener(Close);
  }

  protected override void OnOpened(object arg)
  {
    base.OnOpened(arg);
    UIMsgBoxWithTextureArg msg = (UIMsgBoxWithTextureArg)arg;
    m_Title.text = msg.title;
    m_Content.text = msg.content;
    m_Icon.sprite = msg.sprite;
    m_Num.text = "x" + msg.num;
    m_ButtonText.text = msg.btnText;
  }
}
