/// <summary>
/// Change marks of one save record or field. isDirty: changed since the last upload began (marking it also
/// marks isAutoDirty: changed since the last local save). CacheAndReset keeps isDirty aside and clears it while
/// an upload is under way; Merge puts the kept mark back when that upload failed.
/// </summary>
public class StorageDirtyFlag
{
  /// <summary>Switch for every record: while false, setters store values without marking them.</summary>
  public static bool isDirtyActive = true;

  private bool m_IsDirty;
  private bool m_Cached;

  public bool isAutoDirty;

  public bool isDirty
  {
    get { return m_IsDirty; }
    set
    {
      m_IsDirty = value;
      if (value)
        isAutoDirty = true;
    }
  }

  public void CacheAndReset()
  {
    m_Cached = m_IsDirty;
    m_IsDirty = false;
  }

  public void Merge()
  {
    if (m_Cached)
      m_IsDirty = true;
    m_Cached = false;
  }
}
