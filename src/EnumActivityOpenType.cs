/// <summary>
/// Values are explicit, so stored numbers stay stable if members are reordered.
/// </summary>
public enum EnumActivityOpenType
{
    /// <summary>
    /// 关闭
    /// </summary>
    Close = 0,

    /// <summary>
    /// 开启
    /// </summary>
    Open = 1,

    /// <summary>
    /// 远程模式
    /// </summary>
    Open_Remote = 2,
}
