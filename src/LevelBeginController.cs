using UnityEngine.UI;

/// <summary>
/// The bonus-stage start window (Level/Prefabs/start_bonus_level): shows the map and the stage it is
/// opened with. Playing the stage belongs to the level scene, which is not part of these scripts.
/// </summary>
public class LevelBeginController : UIPopWindow
{
  public class LevelBeginControllerData
  {
    public TableMap map;
    public TableTimeline timeLine;
  }

  public Text m_Map;
  public Text m_Stage;

  protected override void OnOpened(object arg)
  {
    base.OnOpened(arg);
    LevelBeginControllerData data = (LevelBeginControllerData)arg;
    m_Map.text = "Map " + data.map.id;
    m_Stage.text = "Stage " + data.timeLine.id;
  }
}
