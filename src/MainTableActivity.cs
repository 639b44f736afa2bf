using System;

/// <summary>
/// An activity shown as a page of the event center (UIDef.UIActivityMain); popping it opens the
/// event center on its page.
/// </summary>
public class MainTableActivity : BaseActivity
{
  public MainTableActivity(EnumActivityType type, TableActivity activityData) : base(type, activityData)
  {
  }

  public override void Init()
  {
    base.Init();
    LoadLocalConfig();
  }

  public virtual void LoadLocalConfig()
  {
  }

  public virtual RedPointData GetRedPointData()
  {
    return null;
  }

  public virtual void LoadSubController(Action<ActivityMainSubController> onLoaded)
  {
  }

  public override void AutoPop(Action callBack)
  {
    Singleton<UIManager>.Instance.OpenPopWindow(UIDef.UIActivityMain, null, this, callBack);
  }
}
