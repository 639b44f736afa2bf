/// <summary>
/// Starts at one; zero matches no popup frequency.
/// </summary>
public enum EnumPopType
{
    Daily = 1,//每日一次
    Ever = 2,//每次都出现
    Login = 3,//每次登录一次
    Once = 4,//仅一次
}
