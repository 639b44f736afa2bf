/// <summary>
/// 体检引导
/// </summary>
public enum UIGuideStep
{
    /// <summary>
    /// Values are explicit and skip 96 and 100; no member uses them.
    /// </summary>
    Invalid = -1,
    NEEBEE = 90, //NEEBEE引导
    SuperCooker = 91, //神厨Buff
    DoubleCoins = 92, //金币翻倍
    InstanceCook = 93, //即时烹饪
    MagicalShoes = 94, //神奇的鞋子
    Upgrade = 95,//升级引导
    Delivery = 97, // 外卖系统
    KeyGuide = 98, // 钥匙引导
    StartSecondLevel = 99, // 点击开始第二个关卡
    Avatar = 101, // 换装系统
}
