using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using CK.Slots;
using SimpleJSON;

/// <summary>
/// Talks to the game server (the settings' ServerURLType.LOGIN_SERVER_URL). Storage uploads run one at a
/// time; the request itself runs in the background, while its outcome (MergeDirty on failure, the callback) is
/// applied on the frame loop's thread, when StorageManager.Update calls DispatchResults.
/// </summary>
public class HttpManager : Singleton<HttpManager>
{
  private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

  private readonly ConcurrentQueue<Action> m_Results = new ConcurrentQueue<Action>();
  private readonly Queue<Action> m_Waiting = new Queue<Action>();
  private bool m_Busy;

  /// <summary>
  /// Sends the storage's changes (ToJsonLite) and clears their marks (CacheAndResetDirty); if the server does not
  /// answer {"code":0} the marks are merged back so the changes go out with the next upload. Then
  /// callback(success). While another upload runs, an immediate one waits for it and a timed one is dropped.
  /// </summary>
  public void UploadStorage(Action<bool> callback, bool immediately)
  {
    if (m_Busy)
    {
      if (immediately)
        m_Waiting.Enqueue(() => UploadStorage(callback, true));
      return;
    }
    m_Busy = true;
    Storage storage = SingletonPersistent<StorageManager>.Instance.GetStorage();
    string lite = storage.ToJsonLite();
    storage.CacheAndResetDirty();
    string url = Singleton<Globals>.Instance.V.serverUrls[(int)ServerURLType.LOGIN_SERVER_URL];
    Post(url, lite).ContinueWith(task =>
    {
      bool ok = task.Status == TaskStatus.RanToCompletion && task.Result;
      m_Results.Enqueue(() =>
      {
        if (!ok)
          storage.MergeDirty();
        m_Busy = false;
        if (callback != null)
          callback(ok);
        if (m_Waiting.Count > 0)
          m_Waiting.Dequeue()();
      });
    });
  }

  /// <summary>Applies the outcomes of finished requests; called each frame by StorageManager.</summary>
  public void DispatchResults()
  {
    Action result;
    while (m_Results.TryDequeue(out result))
      result();
  }

  private static async Task<bool> Post(string url, string json)
  {
    using (HttpResponseMessage response = await s_Client.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json")))
    {
      if (!response.IsSuccessStatusCode)
        return false;
      JSONNode answer = JSONNode.Parse(await response.Content.ReadAsStringAsync());
      return answer["code"] != null && answer["code"].AsInt == 0;
    }
  }
}
