/// <summary>
/// 新手引导步骤触发类型
/// </summary>
public enum GuideStepTriggerType
{
    /// <summary>
    /// Invalid is -1 so Auto is 0, and the rest count up implicitly to CookerHasInput at 11.
    /// WithFood2 is value 10, not 2. Inserting a member shifts every value after it.
    /// </summary>
    Invalid = -1,
    /// <summary>
    /// 以Trigger时间为触发条件
    /// </summary>
    Auto = 0,
    /// <summary>
    /// 以点击任意地方为触发条件
    /// </summary>
    TouchAny,
    /// <summary>
    /// 以点击mask内为触发条件
    /// </summary>
    TouchMask,
    /// <summary>
    /// 顾客手拿需求食物
    /// </summary>
    WithFood,
    /// <summary>
    /// 顾客不拿需求食物
    /// </summary>
    WithoutFood,
    /// <summary>
    /// 顾客结账
    /// </summary>
    CustomerCheckout,
    /// <summary>
    /// 顾客离开
    /// </summary>
    CustomerLeave,
    /// <summary>
    /// 顾客下单
    /// </summary>
    CustomerOrdered,
    /// <summary>
    /// 有产出食物
    /// </summary>
    CookerHasOutput,
    /// <summary>
    /// 烹饪中
    /// </summary>
    CookerCooking,
    /// <summary>
    /// 新增顾客需要食物
    /// </summary>
    WithFood2,

    /// <summary>
    /// 有放入食物，烹饪器的烹饪进度条有暂停2s后开始加载也算
    /// </summary>
    CookerHasInput,
}
