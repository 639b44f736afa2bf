///<summary>
///特惠礼包
///</summary>
public enum EnumOfferType
{
    ///<summary>
    ///初始礼包
    ///</summary>
    StarterPack = 1,

    ///<summary>
    ///情人节礼包
    ///</summary>
    ValentinePack = 2,

    ///<summary>
    ///能量Buff
    ///</summary>
    EnergyBuffPack = 3,
}
