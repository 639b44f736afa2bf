/*
 * Shows the bonus-level window and switches it between two states. ControllerOpenState applies
 * while a round runs or has unclaimed boxes, and shows play and the end countdown.
 * ControllerCoolingState applies between rounds, and shows the diamond refresh button and the time
 * to the next free refresh. Refresh recomputes everything from ActivityBonusLevel and storage,
 * then picks the state. Update drives the state's countdown, which calls TryRefreshActivity and
 * Refresh at zero. After a won bonus level, Refresh shows one star fewer, so the TryOpenBonusBox
 * coroutine started by OnOpened can animate the gain, mark the reached threshold and open each
 * newly earned box in order.
 */
using System.Collections;
using System.Collections.Generic;
using CK;
using CK.Slots;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 活动-登峰造极界面
/// </summary>
public class ActivityBonusLevelController : UIPopWindow
{
    #region 字段

    public Text m_DescText;
    public Text m_TimeText;
    public Text m_TimeDescText;
    public GameObject m_CountdownNode;
    public GameObject m_RefreshNode;
    /// <summary>
    /// Indexed like bonusRule. The label shows a threshold not yet reached, and the flag replaces
    /// it once it is reached.
    /// </summary>
    public Text[] m_BonusRules;
    public Animator[] m_BonusRuleFlags;
    public Button m_PlayButton;
    public Button m_RefreshButton;
    public Text m_CostText;
    public Text m_StarText;
    public Slider m_StarSlider;
    /// <summary>
    /// One per box. This class sets their state integer to 2 for claimed boxes, 1 while a box
    /// opens, and 0 otherwise.
    /// </summary>
    public Animator[] m_BoxAnimators;

    public float m_BoxDuration = 2f;        //宝箱开奖时间
    public float m_StarDuration = 0.4f;     //星星动效时间
    public float m_OpenDuration = 1f;       //开启界面等待时间
    public float m_StarGapDuration = 0.1f;  //星星粒子循环时间
    public float m_SliderDuration = 0.3f;   //滑动条进度条动效时间
    
    private ActivityBonusLevel activity;

    /// <summary>
    /// Read in Refresh and charged by OnRefresh.
    /// </summary>
    private int cost;

    private ControllerState m_State;

    /// <summary>
    /// The star count on screen. It can trail curStars by one until TryOpenBonusBox catches up.
    /// </summary>
    private int lastStars;

    private int curStars;

    /// <summary>
    /// Full scale of the slider. Slider value is stars divided by this.
    /// </summary>
    private float totalStars = 1;

    #endregion

    protected override void OnOpened(object arg)
    {
        // Without an argument nothing is set up.
        if (arg == null)
        {
            return;
        }

        activity = arg as ActivityBonusLevel;
        m_TimeText.text = string.Empty;
        float sliderWidth = m_StarSlider.GetComponent<RectTransform>().rect.width;
        List<int> bonusRule = activity.GetBonusRule();
        // The last threshold is the full scale, so with {3, 8, 15} the slider fills at 15 stars.
        // Max keeps the divisor at least 1.
        totalStars = Mathf.Max(1, bonusRule[bonusRule.Count - 1]);

        //宝箱UI设置
        for (int i = 0; i < m_BonusRules.Length; i++)
        {
            if (i < bonusRule.Count)
            {
                m_BonusRules[i].text = bonusRule[i].ToString();
                // Places the label and flag at x = (rule / total - 0.5) * width. For example, on a
                // 300-wide slider, 3 of 15 gives -90 and 8 of 15 gives 10. The last label slot
                // keeps its prefab position.
                if (i < m_BonusRules.Length - 1)//滑动系数最后一位为100%不做滑动处理
                {
                    float offset = (bonusRule[i] / totalStars - 0.5f) * sliderWidth;
                    Vector3 vec = m_BonusRules[i].transform.localPosition;
                    vec.x = Mathf.RoundToInt(offset);
                    m_BonusRules[i].transform.localPosition = vec;

                    vec = m_BonusRuleFlags[i].transform.localPosition;
                    vec.x = Mathf.RoundToInt(offset);
                    m_BonusRuleFlags[i].transform.localPosition = vec;
                }
            }
        }

        m_StarSlider.value = 0;
        Refresh();

        // 取得宝箱
        if (m_State != null && m_State.IsOpenState())
        {
            StartCoroutine(TryOpenBonusBox());
        }
    }

    #region 按钮回调

    public void OnOK()
    {
        SingletonPersistent<SoundManager>.Instance.PlayEffectMusic(EnumAudioKey.snd_BtnNormal);
        // m_CallBack is cleared before Close and handed to OpenNextLevel instead, which passes it
        // to the level start window.
        var callback = m_CallBack;
        m_CallBack = null;
        Close();
        activity.OpenNextLevel(callback);

        Singleton<LogMan>.Instance.EventRecord("level", "bonuslevel", "eventEnter",
            callback == null ? "click" : "auto");
    }

    public void OnRefresh()
    {
        SingletonPersistent<SoundManager>.Instance.PlayEffectMusic(EnumAudioKey.snd_BtnNormal);

        // 通过所有关卡后开启
        if (!Singleton<MainDataManager>.Instance.IsAllLevelStagePassed())
        {
            Close();
            return;
        }

        // 刷新或者活动还没结束一律开启
        if (activity.IsAlreadyOpen() || !activity.IsAllBonusClaimed())
        {
            ChangeState(new ControllerOpenState());
            return;
        }

        // Too few diamonds opens the diamond store and leaves everything unchanged.
        if (Singleton<DiamondManager>.Instance.GetDiamond() < cost)
        {
            Singleton<UIManager>.Instance.OpenPopWindow("store/Prefabs/store", null, StoreTableType.Diamond, null);
            return;
        }

        // Charges first. RefreshByDiamond then raises the next price, and Refresh switches to the
        // open state.
        Singleton<DiamondManager>.Instance.CostDiamond(cost, "bonus_level_refresh",  "-1");
        EventManager.Instance.Trigger<CurrencyChangedEvent>().Data(CurrencyChangedEvent.CurrencyType.Diamond).Trigger();

        activity.RefreshByDiamond();
        Refresh();
    }
    #endregion

    private void Update()
    {
        if (m_State != null)
        {
            m_State.OnUpdate(this);
        }
    }

    private void Refresh()
    {
        // Closes the window once the activity is no longer open.
        if (!activity.IsOpen())
        {
            Close();
            return;
        }

        StorageBonusLevel storage = SingletonPersistent<StorageManager>.Instance.GetStorage().activity.bonusLevel;
        curStars = storage.GetStars();
        lastStars = curStars;
        // After a won bonus level the displayed count starts one below the stored one.
        // PreLevelResult is cleared so this happens only once.
        if (Singleton<BackgroundDataManager>.Instance.IsBonusLevel)
        {
            LevelResult lr = Singleton<BackgroundDataManager>.Instance.PreLevelResult;
            if (lr != null && lr.IsSuccess)
            {
                lastStars--;
                Singleton<BackgroundDataManager>.Instance.PreLevelResult = null;
            }
        }

        cost = activity.GetCost();
        m_CostText.text = cost.ToString();

        if (activity.IsAlreadyOpen() || !activity.IsAllBonusClaimed())
        {
            ChangeState(new ControllerOpenState());
        }
        else
        {
            // Between rounds, the star text and slider read zero.
            lastStars = 0;
            curStars = 0;
            ChangeState(new ControllerCoolingState());
        }

        // 星数
        m_StarText.text = lastStars.ToString();
        m_StarSlider.value = lastStars / totalStars;

        // 宝箱
        RefreshBonusFlag();
    }

    private void RefreshBonusFlag()
    {
        List<int> bonusRule = activity.GetBonusRule();
        for (int i = 0; i < m_BonusRules.Length && i < bonusRule.Count; i++)
        {
            int requireStars = bonusRule[i];
            // Labels show thresholds above lastStars and flags show those reached. With lastStars
            // 8 and {3, 8, 15}, the first two show flags.
            m_BonusRules[i].gameObject.SetActive(lastStars < requireStars);
            m_BonusRuleFlags[i].gameObject.SetActive(lastStars >= requireStars);
        }
    }

    #region State

    private class ControllerState
    {
        public virtual void OnEnter(ActivityBonusLevelController controller) { }

        public virtual void OnExit(ActivityBonusLevelController controller) { }

        public virtual void OnUpdate(ActivityBonusLevelController controller) { }

        public virtual bool IsOpenState() { return false; }
    }

    private void ChangeState(ControllerState state)
    {
        // BonusLevelRefreshedEvent fires on every switch after the first, even between two states
        // of the same kind, since Refresh always creates a new state.
        if (m_State != null)
        {
            m_State.OnExit(this);
            EventManager.Instance.Trigger<BonusLevelRefreshedEvent>().Data().Trigger();
        }

        m_State = state;
        if (m_State != null)
        {
            m_State.OnEnter(this);
        }
    }

    private class ControllerOpenState : ControllerState
    {
        public override void OnEnter(ActivityBonusLevelController controller)
        {
            controller.m_PlayButton.gameObject.SetActive(true);
            controller.m_RefreshButton.gameObject.SetActive(false);
            controller.m_CountdownNode.SetActive(true);
            controller.m_RefreshNode.SetActive(false);

            controller.m_TimeDescText.text = Slots3.L(EnumTextKey.UI_starlevel_endin);
            controller.m_DescText.text = Slots3.L(EnumTextKey.UI_starlevel_title1);

            // 宝箱动画
            for (int i = 0; i < controller.m_BoxAnimators.Length; ++i)
            {
                // Claimed boxes show state 2, the rest 0.
                controller.m_BoxAnimators[i].SetInteger("state", controller.activity.IsBonusBoxClaimed(i) ? 2 : 0);
            }
        }

        public override void OnUpdate(ActivityBonusLevelController controller)
        {
            if (controller.activity != null)
            {
                int countdown = controller.activity.GetEndCountdown();
                controller.m_TimeText.text = Utils.GetTimeString2(countdown);
                // At the end of the round the activity may start the next one. Refresh then picks
                // the cooling state, the open state or closing.
                if (countdown == 0)
                {
                    controller.activity.TryRefreshActivity();
                    controller.Refresh();
                }
            }
        }

        public override bool IsOpenState()
        {
            return true;
        }
    }



    private class ControllerCoolingState : ControllerState
    {
        public override void OnEnter(ActivityBonusLevelController controller)
        {
            controller.m_PlayButton.gameObject.SetActive(false);
            controller.m_RefreshButton.gameObject.SetActive(true);
            controller.m_CountdownNode.SetActive(false);
            controller.m_RefreshNode.SetActive(true);

            controller.m_TimeDescText.text = Slots3.L(EnumTextKey.UI_starlevel_refreshin);
            controller.m_DescText.text = Slots3.L(EnumTextKey.UI_starlevel_title2);

            // 宝箱动画
            for (int i = 0; i < controller.m_BoxAnimators.Length; ++i)
            {
                controller.m_BoxAnimators[i].SetInteger("state", 0);
            }
        }

        public override void OnUpdate(ActivityBonusLevelController controller)
        {
            if (controller.activity != null)
            {
                int countdown = controller.activity.GetRefreshCountdown();
                controller.m_TimeText.text = Utils.GetTimeString2(countdown);
                // A zero countdown means a refresh is due. If TryRefreshActivity starts a round,
                // Refresh switches to the open state.
                if (countdown == 0)
                {
                    controller.activity.TryRefreshActivity();
                    controller.Refresh();
                }
            }
        }
    }
    #endregion

    #region 协程

    private IEnumerator TryOpenBonusBox()
    {
        int idx = 0;
        bool isAnyBoxOpen = false;
        // Play and close stay disabled for the whole coroutine and are re-enabled at its end.
        m_PlayButton.interactable = false;
        BtnClose.interactable = false;

        // Only when Refresh held back a star. The coroutine waits, updates the text, then tweens
        // the slider over m_SliderDuration, with the final frame clamped to the full step.
        if (lastStars != curStars)
        {
            float startValue = m_StarSlider.value;
            float addedValue = (curStars - lastStars) / totalStars;
            lastStars = curStars;

            // 进度条动效
            yield return new WaitForSeconds(m_OpenDuration);
            m_StarText.text = lastStars.ToString();
            yield return new WaitForSeconds(m_StarGapDuration);
            {
                float duration = 0;
                while (duration < m_SliderDuration)
                {
                    yield return null;
                    duration += Time.deltaTime;
                    float percent = 1f;
                    if (duration < m_SliderDuration)
                    {
                        percent = duration / m_SliderDuration;
                    }
                    m_StarSlider.value = startValue + addedValue * percent;
                }
            }

            // 宝箱动画
            yield return new WaitForSeconds(m_StarGapDuration);
            List<int> bonusRule = activity.GetBonusRule();
            for (int i = 0; i < m_BonusRules.Length && i < bonusRule.Count; i++)
            {
                int requireStars = bonusRule[i];
                // Only a threshold equal to the new count gets the reach animation. Thresholds
                // below it were already flagged by RefreshBonusFlag.
                if (requireStars == lastStars)
                {
                    m_BonusRules[i].gameObject.SetActive(false);
                    m_BonusRuleFlags[i].gameObject.SetActive(true);
                    m_BonusRuleFlags[i].SetInteger("state", 1);
                    yield return new WaitForSeconds(m_StarDuration);
                }
            }
        }

        // 开启宝箱
        while (idx < m_BoxAnimators.Length)
        {
            // 查询下一个宝箱是否已经开启了已经开启过
            if (activity.IsBonusBoxClaimed(idx))
            {
                ++idx;
                continue;
            }

            // 不能开启宝箱时直接结束
            if (!activity.CanClaimBonusBox(idx))
            {
                break;
            }

            isAnyBoxOpen = true;
            m_BoxAnimators[idx].SetInteger("state", 1);

            // Wait rubbish box open animation to display prize item
            yield return new WaitForSeconds(m_BoxDuration);

            bool isClaiming = true;
            // The claim callback clears isClaiming after the reward pack, so boxes open one at a
            // time.
            activity.ClaimBonusBox(idx, () => { isClaiming = false; });

            string stage = (idx + 1).ToString();
            string countdown = activity.GetEndCountdown().ToString();
            Singleton<LogMan>.Instance.EventRecord("level", "bonuslevel", "eventReward",
                m_CallBack == null ? "click" : "auto", stage, countdown);

            // Wait until claim reward.
            while (isClaiming)
            {
                yield return null;
            }

            ++idx;
        }

        m_PlayButton.interactable = true;
        BtnClose.interactable = true;
        if (isAnyBoxOpen)
        {
            // Redraws from storage after claims, which may switch the state or close the window.
            Refresh();
        }
    }

    #endregion
}
