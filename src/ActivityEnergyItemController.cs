using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slot of the daily energy page (index 1 to 3). Its text shows the slot's hours, reward and
/// state; a slot whose settings entry did not parse stays empty. Claiming a free slot gives its
/// energy; a paid slot costs its gems first, or opens the store when they are short.
/// </summary>
public class ActivityEnergyItemController : MonoBehaviour
{
  public Text m_Text;
  public Button m_Button;

  private int m_Index;
  private ActivityDailyEnergy m_Activity;
  private DailyEnergyState m_State = DailyEnergyState.DoNotClaim;

  public void Init(int index, ActivityDailyEnergy activity, ActivityEnergyController controller)
  {
    m_Index = index;
    m_Activity = activity;
    m_Button.onClick.RemoveAllListeners();
    m_Button.onClick.AddListener(OnClaim);
    RefreshState();
    RefreshUI();
  }

  /// <summary>
  /// A claim completes within its click, so the page never finds a slot mid-claim.
  /// </summary>
  public bool IsClaiming()
  {
    return false;
  }

  public DailyEnergyState GetState()
  {
    return m_State;
  }

  public void RefreshState()
  {
    m_State = m_Activity.GetState(m_Index);
  }

  public void RefreshUI()
  {
    DailyEnergyCfg cfg = m_Activity.GetCfg(m_Index);
    if (cfg == null)
    {
      m_Text.text = string.Empty;
      return;
    }
    string state = m_State == DailyEnergyState.PayClaim ? cfg.Cost.ToString() : m_State.ToString();
    m_Text.text = string.Format("{0}-{1} x{2} {3}", cfg.Begin, cfg.End, cfg.Reward, state);
  }

  public void OnClaim()
  {
    DailyEnergyCfg cfg = m_Activity.GetCfg(m_Index);
    if (cfg == null)
    {
      return;
    }

    RefreshState();
    if (m_State == DailyEnergyState.PayClaim)
    {
      if (Singleton<DiamondManager>.Instance.GetDiamond() < cfg.Cost)
      {
        Singleton<UIManager>.Instance.OpenPopWindow("store/Prefabs/store", null, StoreTableType.Diamond, null);
        return;
      }
      Singleton<DiamondManager>.Instance.CostDiamond(cfg.Cost, "daily_energy", m_Index.ToString());
      EventManager.Instance.Trigger<CurrencyChangedEvent>().Data(CurrencyChangedEvent.CurrencyType.Diamond).Trigger();
    }
    else if (m_State != DailyEnergyState.FreeClaim)
    {
      return;
    }

    m_Activity.SetClaimed(m_Index);
    Singleton<EnergyManager>.Instance.AddEnergy(cfg.Reward);

    RefreshState();
    RefreshUI();
  }
}
