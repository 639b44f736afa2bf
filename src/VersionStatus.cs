/// <summary>
/// 游戏版本状态
/// </summary>
public enum VersionStatus
{
	/// <summary>
	/// 正式包
	/// </summary>
	RELEASE = 0,
	/// <summary>
	/// 测试包
	/// </summary>
	DEBUG,
	/// <summary>
	/// 本地
	/// </summary>
	LOCAL,
}
