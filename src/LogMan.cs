using UnityEngine;

/// <summary>
/// Analytics: each event is one log line under GameLog.LogType.LOG_EVENT.
/// </summary>
public class LogMan
{
  public void EventRecord(string category, string name, string action, string label, string value = null, string extra = null)
  {
    string line = string.Join(",", category, name, action, label);
    if (value != null)
    {
      line += "," + value;
    }
    if (extra != null)
    {
      line += "," + extra;
    }
    Debug.Log(string.Format("[{0}] {1}", GameLog.LogType.LOG_EVENT, line));
  }
}
