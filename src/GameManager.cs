using CK.Slots;
using UnityEngine;

/// <summary>
/// The boot object: on start it loads the save, the settings and the tables, sets up the
/// activities with their lobby icons and runs their auto pops.
/// </summary>
public class GameManager : MonoBehaviour
{
  public static GameManager Instance { get; private set; }

  public bool TryToQuit { get; set; }

  private void Awake()
  {
    Instance = this;
  }

  private void Start()
  {
    SingletonPersistent<StorageManager>.Instance.GetStorage();
    TableManager.Load();
    _ = Singleton<Globals>.Instance;
    Singleton<ActivityManager>.Instance.Init();
    Singleton<ActivityManager>.Instance.AutoPop();
  }
}
