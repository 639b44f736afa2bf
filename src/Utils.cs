using System;

public static class Utils
{
  /// <summary>True when two times (seconds since 1970) fall on the same local calendar day.</summary>
  public static bool IsSameDay(long a, long b)
  {
    return DateTimeOffset.FromUnixTimeSeconds(a).LocalDateTime.Date == DateTimeOffset.FromUnixTimeSeconds(b).LocalDateTime.Date;
  }

  /// <summary>
  /// A countdown as "05m09s" ("--m--s" is its placeholder), or "02h05m" from an hour up.
  /// </summary>
  public static string GetTimeString2(int seconds)
  {
    if (seconds >= TimeUtil.SECOND_PER_HOUR)
      return string.Format("{0:D2}h{1:D2}m", seconds / TimeUtil.SECOND_PER_HOUR, seconds % TimeUtil.SECOND_PER_HOUR / 60);
    return string.Format("{0:D2}m{1:D2}s", seconds / 60, seconds % 60);
  }
}
