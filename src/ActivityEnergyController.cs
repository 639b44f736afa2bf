/*
 * Daily energy page. OnShow binds each item to a 1-based slot of ActivityDailyEnergy and starts a
 * once-a-second poll that redraws an item only when its state changes. OnHide stops the poll.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivityEnergyController : ActivityMainSubController
{
    #region 字段

    public List<ActivityEnergyItemController> items;

    private ActivityDailyEnergy m_EnergyActivity;
    
    /// <summary>
    /// One WaitForSeconds instance reused for every tick.
    /// </summary>
    private readonly WaitForSeconds shortWait = new WaitForSeconds(1f);

    #endregion

    #region 公有接口

    public override void OnShow()
    {
        base.OnShow();

        m_EnergyActivity = Singleton<ActivityManager>.Instance.GetActivity(EnumActivityType.Energy) as ActivityDailyEnergy;

        for (int i = 0; i < items.Count; ++i)
        {
            // Items map to slots 1, 2 and 3 in list order, matching GetState's 1-based index.
            int index = i + 1;
            items[i].Init(index, m_EnergyActivity, this);
        }

        StartCoroutine(LongUpdate());
    }

    public override void OnHide()
    {
        StopAllCoroutines();

        base.OnHide();
    }

    #endregion

    #region 按钮回调
    public void OnHelp()
    {
        // Help opens only while the parent window is not locked.
        if (MainController != null && !MainController.Lock)
        {
            Singleton<UIManager>.Instance.ShowSubPopWindow("Common/Prefabs/common_help", null, "help_activity");
        }
    }
    #endregion

    #region 协程

    /// <summary>
    /// 每秒检测更新状态的更新
    /// </summary>
    /// <returns></returns>
    private IEnumerator LongUpdate()
    {
        while (true)
        {
            yield return shortWait;
            for (int i = 0; i < items.Count; ++i)
            {
                ActivityEnergyItemController item = items[i];
                // Items in the middle of a claim are skipped, so the poll leaves their state alone
                // until the claim finishes.
                if (item.IsClaiming())
                { 
                    continue;
                }
                DailyEnergyState oldState = item.GetState();
                item.RefreshState();
                DailyEnergyState newState = item.GetState();
                if (oldState != newState)
                {
                    item.RefreshUI();
                }
            }
        }
    }

    #endregion
}
