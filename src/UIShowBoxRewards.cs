using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The opened reward box (Common/Prefabs/common_open_box), shown on the message node: its type and
/// the props as "id xamount, ...". The props are credited before it opens (UIManager.ShowBoxRewardMsgBox).
/// </summary>
public class UIShowBoxRewards : UIStandaloneWindow
{
  public enum UIShowBoxType
  {
    Normal
  }

  public class UIShowBoxRewardsArgs
  {
    public UIShowBoxType type;
    public List<Props> props;
  }

  public Text m_Type;
  public Text m_Props;

  protected override void OnOpened(object arg)
  {
    base.OnOpened(arg);
    UIShowBoxRewardsArgs rewards = (UIShowBoxRewardsArgs)arg;
    m_Type.text = rewards.type.ToString();
    List<string> lines = new List<string>();
    for (int i = 0; i < rewards.props.Count; ++i)
    {
      lines.Add(string.Format("{0} x{1}", rewards.props[i].id, rewards.props[i].amount));
    }
    m_Props.text = string.Join(", ", lines);
  }
}
