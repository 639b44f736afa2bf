using System;

/// <summary>
/// The game clock: StableLocalTime is whole seconds since 1970 from the device clock, corrected by the offset
/// that the server's time sets (SetServerTime), so a changed device clock does not move it.
/// </summary>
public static class TimeUtil
{
  public const int SECOND_PER_HOUR = 3600;
  public const int SECOND_PER_DAY = 86400;

  private static int s_Offset;

  private static int DeviceNow
  {
    get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
  }

  public static int StableLocalTime
  {
    get { return DeviceNow + s_Offset; }
  }

  public static void SetServerTime(int serverNow)
  {
    s_Offset = serverNow - DeviceNow;
  }

  /// <summary>Seconds from now (a StableLocalTime) to the next local midnight.</summary>
  public static int GetRemainSecondsOfDay(int now)
  {
    DateTime local = DateTimeOffset.FromUnixTimeSeconds(now).LocalDateTime;
    DateTime midnight = local.Date.AddDays(1);
    return (int)(new DateTimeOffset(midnight).ToUnixTimeSeconds() - now);
  }
}
