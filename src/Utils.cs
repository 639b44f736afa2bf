using System;

public static class Utils
{
  /// <summary>True when two times (seconds since 1970) fall on the same local calendar day.</summary>
  public static bool IsSameDay(long a, long b)
  {
    return DateTimeOffset.FromUnixTimeSeconds(a).LocalDateTime.Date == DateTimeOffset.FromUnixTimeSeconds(b).LocalDateTime.Date;
  }

  /// <summary>
  /// A countdown in minutes and seconds, "05m09s" ("--m--s" is its placeholder).
  /// </summary>
  public static string GetTimeString2(int seconds)
  {
    return string.Format("{0:D2}m{1:D2}s", seconds / 60, seconds % 60);
  }
}
