/// <summary>
/// Base of every save record: its own change marks and the instance switch that, with
/// StorageDirtyFlag.isDirtyActive, lets setters mark changes. Records override the members below to cover
/// their field flags and children.
/// </summary>
public class StorageItem
{
  protected StorageDirtyFlag flag = new StorageDirtyFlag();

  /// <summary>This record's own switch (on); see StorageDirtyFlag.isDirtyActive.</summary>
  public bool IsDirtyActive { get; set; } = true;

  public virtual bool IsDirty
  {
    get { return flag.isDirty; }
    set { flag.isDirty = value; }
  }

  public virtual bool IsAutoDirty
  {
    get { return flag.isAutoDirty; }
    set { flag.isAutoDirty = value; }
  }

  public virtual void MergeDirty()
  {
    flag.Merge();
  }

  public virtual void CacheAndResetDirty()
  {
    flag.CacheAndReset();
  }
}
