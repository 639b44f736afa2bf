using System.IO;
using SimpleJSON;
using UnityEngine;

namespace CK.Slots
{
  /// <summary>
  /// Owns the game's save: loads it from the save file (or starts a new one), writes the whole save back to the
  /// file in the frame after it changed, and uploads its changes through HttpManager, at once after
  /// SetUploadImmediately, otherwise UPLOAD_INTERVAL seconds of game time after the first unsent change.
  /// </summary>
  public class StorageManager : SingletonPersistent<StorageManager>
  {
    public const float UPLOAD_INTERVAL = 30f;
    private const string FILE_NAME = "storage.json";

    private Storage m_Storage;
    private bool m_UploadImmediately;
    private float m_UploadTimer;

    private string FilePath
    {
      get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
    }

    private void Awake()
    {
      m_Storage = File.Exists(FilePath) ? Storage.Parse(JSONNode.Parse(File.ReadAllText(FilePath))) : new Storage();
    }

    public Storage GetStorage()
    {
      return m_Storage;
    }

    public void SetUploadImmediately()
    {
      m_UploadImmediately = true;
    }

    private void Update()
    {
      Singleton<HttpManager>.Instance.DispatchResults();

      if (m_Storage.IsAutoDirty)
      {
        File.WriteAllText(FilePath, m_Storage.ToJson());
        m_Storage.IsAutoDirty = false;
      }

      if (!m_Storage.IsDirty())
        return;
      // The interval counts from the first unsent change.
      m_UploadTimer += Time.deltaTime;
      if (m_UploadImmediately || m_UploadTimer >= UPLOAD_INTERVAL)
      {
        bool immediately = m_UploadImmediately;
        m_UploadImmediately = false;
        m_UploadTimer = 0f;
        Singleton<HttpManager>.Instance.UploadStorage(null, immediately);
      }
    }
  }
}
